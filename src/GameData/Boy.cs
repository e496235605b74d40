/*
 * Holds one character's progress: favor kept as a string, dress state, next episode, hint,
 * ending-clear flag and two date item flags. Each mutating method writes its change and then calls
 * PData.SaveBoy, and the nextEpisode and isClearEnding setters save on every assignment. Favor
 * adds PData.SP for this index to the stored favor and caps the sum at the third ending point. The
 * purchase methods also report to BecomeOfferwallAds and Adjust.
 */
using UnityEngine;
using FenbeNia;
using System.Linq;

namespace GameData
{
	public class Boy
	{
		public virtual int idx { get; set; }
		public virtual int dressState { get; set; }
		public virtual int Favor
		{
			get {
				// Example: favor "30", SP 5 and a cap of 100 give 35; a sum of 120 gives 100.
				return System.Math.Min(int.Parse(Constants.endingPoint[2]),int.Parse(favor) + PData.SP[idx]);
			}
		}
		public string favor = "0";
		public int _nextEpisode = -1;
		public virtual int nextEpisode{
			get {
				return _nextEpisode;
			}
			set {
				_nextEpisode = value;
				PData.SaveBoy();
			}
		}
		public virtual bool hint { get; set; }
		public bool _isClearEnding;
		public virtual bool[] getDateItemFp { get; set; }
		public virtual bool isClearEnding{
			get {
				return _isClearEnding;
			}
			set {
				_isClearEnding = value;
				PData.SaveBoy();
			}
		}
		public virtual string choiceMent
		{
			get
			{
				// Adds one when story slot 14 is opened; the Max keeps an unset nextEpisode of -1
				// at row 0.
				int lineIdx = System.Math.Max(0,nextEpisode+(PDataBase.storyState[this.idx,14] != (int)Enums.StoryState.opened ? 0 : 1));
				// Lines for this boy have string-table type boyChoice0+idx, so each boy's lines must be
				// kept in episode order.
				return XMLTableManager.stringTable.Where(t => t.type == ((int)Enums.StringTableType.boyChoice0+this.idx)).ElementAt(lineIdx).ment;
			}
		}
		public virtual XMLTable.BoyTable tbl {
			get
			{
				return XMLTableManager.boyTable[idx];
			}
		}
		
		public Boy(){}
		/// <summary>
		/// Only this constructor allocates the two date item flags; the parameterless one leaves
		/// getDateItemFp null.
		/// </summary>
		public Boy(int i)
		{
			this.idx = i;
			this.getDateItemFp = new bool[2];
		}

		public void Ending()
		{
			this.getDateItemFp[0] = false;
			this.getDateItemFp[1] = false;
			this.favor = "0";
			// Both setters below save, so Ending writes the boy data twice.
			this.nextEpisode = 0;
			this.isClearEnding = true;
		}
		
		public void BuyDress()
		{
			this.dressState = (int)Enums.ItemState.wearing;
			PData.SaveBoy();
			PDataBase.UpdateStoryState((Enums.ChrList)idx,7,Enums.StoryState.opened);
			BecomeOfferwallAds.Instance.SendRetention(XMLTableManager.boyTable[idx].dressName+"(" + (Enums.ChrList)idx + ")");
			com.adjust.sdk.AdjustEvent adjustEvent = new com.adjust.sdk.AdjustEvent(XMLTable.AdjustCodeTable.GetValue(Enums.AdjustCodeTableType.dressBoy,idx));
			com.adjust.sdk.Adjust.trackEvent(adjustEvent);
		}
		
		public void SetDress(bool dress)
		{
			this.dressState = dress ? (int)Enums.ItemState.wearing : (int)Enums.ItemState.wearable;
			PData.SaveBoy();
		}
		
		public void AddFavor(int value)
		{
			this.favor = (int.Parse(this.favor) + value) + "";
			PData.SaveBoy();
		}

		public void BuyHint()
		{
			this.hint = true;
			PData.SaveBoy();
			BecomeOfferwallAds.Instance.SendRetention((Enums.ChrList)idx + " 돋보기");
			com.adjust.sdk.AdjustEvent adjustEvent = new com.adjust.sdk.AdjustEvent(XMLTable.AdjustCodeTable.GetValue(Enums.AdjustCodeTableType.hint,idx));
			com.adjust.sdk.Adjust.trackEvent(adjustEvent);
		}
		/// <summary>
		/// itemSlot is the date item slot (0 or 1).
		/// </summary>
		public void SetDateItemFp(int itemSlot , int fp)
		{
			AddFavor(fp);
			this.getDateItemFp[itemSlot] = true;
			PData.SaveBoy();
		}
	}
}
