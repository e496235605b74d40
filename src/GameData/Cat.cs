/*
 * Keeps five paw upgrade levels as strings and three special item flags. Each stat getter filters
 * catPawTable by subtype, takes the row whose position equals the current level and parses its
 * value; MaxBP and GetBP then add an accessory percentage from PData. catPawTable is built from
 * XMLTableManager.shopUpgradeTable when a Cat is created, so that table must be loaded first.
 */
using UnityEngine;
using System.Collections;
using FenbeNia;
using System.Linq;
using System.Globalization;

namespace GameData
{
	public class Cat
	{
		public string[] _catPawLv;
		public bool[] specialItem;
		public Cat()
		{
			this._catPawLv = new string[]{"0","0","0","0","0"};
			this.specialItem = new bool[3];
		}
		public System.Collections.Generic.IEnumerable<XMLTable.ShopUpgradeTable> catPawTable = XMLTableManager.shopUpgradeTable.Where(t => t.mainType == (int)Enums.UpgradeMainType.catPaw);
		public virtual float PawCnt{
			get{
				return float.Parse(catPawTable.Where(t => t.subType == (int)Enums.CatPawSubType.pawCnt).ElementAt(catPawLv[(int)Enums.CatPawSubType.pawCnt]).value, CultureInfo.InvariantCulture);
			}
		}
		public virtual float TimeSecAuto{
			get{
				return float.Parse(catPawTable.Where(t => t.subType == (int)Enums.CatPawSubType.timeSecAuto).ElementAt(catPawLv[(int)Enums.CatPawSubType.timeSecAuto]).value, CultureInfo.InvariantCulture);
			}
		}
		public virtual int CriProb{
			get{
				// The table value is scaled by ten and truncated, so "2.5" becomes 25.
				return (int)(float.Parse(catPawTable.Where(t => t.subType == (int)Enums.CatPawSubType.criProb).ElementAt(catPawLv[(int)Enums.CatPawSubType.criProb]).value, CultureInfo.InvariantCulture) * 10);
			}
		}
		public virtual int PawBP{
			get{
				return int.Parse(catPawTable.Where(t => t.subType == (int)Enums.CatPawSubType.pawBP).ElementAt(catPawLv[(int)Enums.CatPawSubType.pawBP]).value);
			}
		}
		public virtual int MaxBP{
			get{
				int baseValue = int.Parse(catPawTable.Where(t => t.subType == (int)Enums.CatPawSubType.maxBP).ElementAt(catPawLv[(int)Enums.CatPawSubType.maxBP]).value);
				// Example: base 1000 with an accessory value of "15" gives 1000 + 150 = 1150; the
				// bonus is truncated.
				return baseValue + (int)(baseValue * (int.Parse(PData.accTable.Where(t => t.subType == (int)Enums.AccessorySubType.maxBP).ElementAt(PData.AccLv[(int)Enums.AccessorySubType.maxBP]).value) / 100f));
			}
		}
		public virtual int GetBP{
			get{
				int specialVal = 0;
				for (int i=0; i<specialItem.Length; i++)
				{
					if (specialItem[i])
					{
						specialVal += PawBP * int.Parse(XMLTableManager.specialItemTable[i+1].value0);
					}
				}
				// Example: PawBP 10, PawCnt 1.5 and one owned item whose value0 is "2" give 15 +
				// 20 = 35, and a 10 percent accessory makes 38.
				int baseValue = (int)(PawBP * PawCnt) + specialVal;
				return baseValue + (int)(baseValue * (int.Parse(PData.accTable.Where(t => t.subType == (int)Enums.AccessorySubType.pawBP).ElementAt(PData.AccLv[(int)Enums.AccessorySubType.pawBP]).value) / 100f));
			}
		}
		public virtual int[] catPawLv
		{
			get
			{
				return System.Array.ConvertAll(_catPawLv,x => int.Parse(x));
			}
		}

		public void UpgradeCatPaw(int idx)
		{
			// catPawLv builds a new array on each call, so the increment only touches that copy;
			// the raised level is written back as a string.
			this._catPawLv[idx] = (++this.catPawLv[idx]).ToString();
			PData.SaveCat();
		}

		public bool DidBuySpecialItem()
		{
			return specialItem.Contains(true);
		}

		public void BuySpecialItem(int idx = -1)
		{
			// -1, the default, marks all three items bought.
			if (idx == -1)
			{
				for (int i=0;i<this.specialItem.Length;i++)
				{
					this.specialItem[i] = true;
				}
			}
			else
				this.specialItem[idx] = true;

			PData.SaveCat();
		}
	}
}
