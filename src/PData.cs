/*
 * Holds the player's saved progress as static state. Most values are kept as string fields, loaded
 * from ES2 storage in Init under hashed keys, and exposed through properties that parse on read
 * and save on write. The static constructor filters the shop upgrade table into booster and
 * accessory rows and then runs Init, so every field is loaded before first use. Derived stats such
 * as GetBP and CriProb look up the table row for the current upgrade level. Purchase methods raise
 * levels or counters, save the arrays they change, and report to BecomeOfferwallAds and Adjust.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

public class PData : PDataBase
{

	#region prolog
	#endregion

	#region Datas
	/// <summary>
	/// Each key is rebuilt through SecurityPlayerPrefs.MakeHash on every access, so the same plain
	/// name must hash the same way for saved data to be found again.
	/// </summary>
	private static string ES2ID_pData_ballBP { get { return SecurityPlayerPrefs.MakeHash("ES2ID_pData_ballBP"); } }

	private static string ES2ID_pData_curPotion { get { return SecurityPlayerPrefs.MakeHash("ES2ID_pData_curPotion"); } }
	private static string ES2ID_pData_curPotionLv { get { return SecurityPlayerPrefs.MakeHash("ES2ID_pData_curPotionLv"); } }
	private static string ES2ID_pData_boosterLv { get { return SecurityPlayerPrefs.MakeHash("ES2ID_pData_boosterLv"); } }
	private static string ES2ID_pData_accLv { get { return SecurityPlayerPrefs.MakeHash("ES2ID_pData_accLv"); } }
	private static string ES2ID_pData_accOn { get { return SecurityPlayerPrefs.MakeHash("ES2ID_pData_accOn"); } }
	private static string ES2ID_pData_specialItemTimer { get { return SecurityPlayerPrefs.MakeHash("ES2ID_pData_specialItemTimer"); } }
	private static string ES2ID_pData_questIdx { get { return SecurityPlayerPrefs.MakeHash("ES2ID_pData_questIdx"); } }
	private static string ES2ID_pData_sp { get { return SecurityPlayerPrefs.MakeHash("ES2ID_pData_sp"); } }
	private static string ES2ID_pData_curDress { get { return SecurityPlayerPrefs.MakeHash("ES2ID_pData_curDress"); } }
	private static string ES2ID_pData_dressLv { get { return SecurityPlayerPrefs.MakeHash("ES2ID_pData_dressLv"); } }
	private static string ES2ID_pData_sDress { get { return SecurityPlayerPrefs.MakeHash("ES2ID_pData_sDress"); } }
	private static string ES2ID_pData_wing { get { return SecurityPlayerPrefs.MakeHash("ES2ID_pData_wing"); } }

	private static string ES2ID_pData_albumReward { get { return SecurityPlayerPrefs.MakeHash("ES2ID_pData_albumReward"); } }

	private static string ES2ID_pData_cat { get { return SecurityPlayerPrefs.MakeHash("ES2ID_pData_cat"); } }
	private static string ES2ID_pData_potion { get { return SecurityPlayerPrefs.MakeHash("ES2ID_pData_potion"); } }
	private static string ES2ID_pData_boy { get { return SecurityPlayerPrefs.MakeHash("ES2ID_pData_boy"); } }
	#endregion

	#region Password 
	#endregion

	public static string FullName { get { return name[0] + name[1]; } }

	#region BallBP
	private static string ballBP;
	/// <summary>
	/// Stored as a decimal string, so each read parses it and each set saves at once; BallBP += i
	/// costs one parse and one save.
	/// </summary>
	public static int BallBP { get { return int.Parse(ballBP); } set { ballBP = value + ""; ES2.Save(ballBP, ES2ID_pData_ballBP); } }
	#endregion
	#region Potion
	private static string curPotion;	
	private static string curPotionLv = "1";
	/// <summary>
	/// -1 means no potion is selected, and it is the default Init uses.
	/// </summary>
	public static int CurPotion { get { return int.Parse(curPotion); } set { curPotion = value + ""; ES2.Save(curPotion, ES2ID_pData_curPotion); } }
	/// <summary>
	/// Uses the selection as an index into the potion array, or returns null for -1.
	/// </summary>
	public static GameData.Potion CurPotionData { get { return CurPotion != -1 ? potion[CurPotion] : null; } }
	public static int CurPotionLv { get { return int.Parse(curPotionLv); } set { curPotionLv = value + ""; ES2.Save(curPotionLv, ES2ID_pData_curPotionLv); } }
	#endregion
	#region Booster
	private static string[] boosterLv;
	/// <summary>
	/// Array.ConvertAll builds a new int array, so changes to it do not reach boosterLv;
	/// UpgradeBooster writes the new value back into the string array itself.
	/// </summary>
	public static int[] BoosterLv { get { return Array.ConvertAll(boosterLv, x => int.Parse(x)); } }

	public static int GetBP { get {
			// Booster rows of one subType are taken in table order, and the level is the position
			// in that sequence, so level 0 reads the first row.
			int val = int.Parse(boosterTable.Where(t => t.subType == (int)Enums.BoosterSubType.getBP).ElementAt(BoosterLv[(int)Enums.BoosterSubType.getBP]).value);

			// Trace: base 10 with an accessory value of 20 gives 10 + (int)(10 * 0.2) = 12; with
			// the wing in any state other than buyable, (int)(12 * 1.5) = 18.
			return (int)(
				(val + (int)(val * (int.Parse(accTable.Where(t => t.subType == (int)Enums.AccessorySubType.getBP).ElementAt(AccLv[(int)Enums.AccessorySubType.getBP]).value) / 100f)))
				* (WingState != Enums.ItemState.buyable ? 1.5f : 1f)
			);
		}
	}

	/// <summary>
	/// The table value is a decimal string parsed with the invariant culture and scaled by 10, so
	/// "2.5" becomes 25.
	/// </summary>
	public static int CriProb { get { return (int)(float.Parse(boosterTable.Where(t => t.subType == (int)Enums.BoosterSubType.criProb).ElementAt(BoosterLv[(int)Enums.BoosterSubType.criProb]).value, CultureInfo.InvariantCulture) * 10); } }
	public static float FeverTime { get { return float.Parse(boosterTable.Where(t => t.subType == (int)Enums.BoosterSubType.feverTime).ElementAt(BoosterLv[(int)Enums.BoosterSubType.feverTime]).value, CultureInfo.InvariantCulture); } }
	/// <summary>
	/// Two entries, fever chance then bless chance, each scaled by 10 the same way as CriProb.
	/// </summary>
	public static int[] EventProb { get { return new int[] { (int)(float.Parse(boosterTable.Where(t => t.subType == (int)Enums.BoosterSubType.feverProb).ElementAt(BoosterLv[(int)Enums.BoosterSubType.feverProb]).value, CultureInfo.InvariantCulture) * 10), (int)(float.Parse(boosterTable.Where(t => t.subType == (int)Enums.BoosterSubType.blessProb).ElementAt(BoosterLv[(int)Enums.BoosterSubType.blessProb]).value, CultureInfo.InvariantCulture) * 10) }; } }
	#endregion
	#region Accessory
	private static string[] accLv;
	/// <summary>
	/// This getter caps each level at 10, while accLv keeps the stored value.
	/// </summary>
	public static int[] AccLv { get { return Array.ConvertAll(accLv, x => int.Parse(x)).Select(x => Math.Min(x, 10)).ToArray(); } }
	/// <summary>
	/// One flag for each of the first two accessories; both start false.
	/// </summary>
	public static bool[] accOn { get; private set; }

	/// <summary>
	/// Built with Where in the static constructor, so the filter over shopUpgradeTable runs again
	/// on each enumeration.
	/// </summary>
	public static IEnumerable<XMLTable.ShopUpgradeTable> boosterTable;
	public static IEnumerable<XMLTable.ShopUpgradeTable> accTable;
	#endregion
	#region SpecialItem
	private static string[] specialItemTimer;
	public static int[] SpecialItemTimer { get { return Array.ConvertAll(specialItemTimer, x => int.Parse(x)); } }
	#endregion
	#region Quest
	private static string questIdx;

	public static int QuestIdx { get { return int.Parse(questIdx); } set { questIdx = value + ""; ES2.Save(questIdx, ES2ID_pData_questIdx); } }
	#endregion

	#region SenseOfPlayerSatisfaction
	private static string[] sp;
	public static int[] SP { get { return Array.ConvertAll(sp, x => int.Parse(x)); } }
	#endregion
	#region Dress
	private static string curDress;
	private static string[] dressLv;
	private static bool sDress;
	/// <summary>
	/// Setting the dress saves it and then calls UIManager.CheckFavorBuff.
	/// </summary>
	public static int CurDress { get { return int.Parse(curDress); } set { curDress = value + ""; ES2.Save(curDress, ES2ID_pData_curDress); UIManager.CheckFavorBuff(); } }
	public static int[] DressLv { get { return Array.ConvertAll(dressLv, x => int.Parse(x)); } }
	public static bool SDress { get { return sDress; } set { sDress = value; ES2.Save(sDress, ES2ID_pData_sDress); } }
	#endregion
	#region Wing
	/// <summary>
	/// Holds the enum name as text. Init replaces it only when a saved value exists, so a new
	/// player starts as buyable.
	/// </summary>
	private static string wingState = Enums.ItemState.buyable.ToString();
	public static Enums.ItemState WingState {
		get { return (Enums.ItemState)Enum.Parse(typeof(Enums.ItemState), wingState); }
		set {
			// The old state is checked before it is overwritten, so the notice shows only when
			// leaving buyable.
			if (wingState == Enums.ItemState.buyable.ToString())
				FenbeNia.PrinoToSingletonGameObject<FenbeNia.UIFramework>.Instance.SetNotice("천사의 날개 획득!\n\n[e6ff59]터치당[-] 획득 [e6ff59]BP[-]가\n[e6ff59]50%[-] 증가하였습니다.");
			wingState = value + "";
			ES2.Save(wingState, ES2ID_pData_wing);

			// Updates the wing on the UI_Player in the scene after the new state is saved.
			SetPlayerWing();
		}
	}
	#endregion

	#region Album
	public static bool[] albumReward { get; private set; }
	#endregion

	public static GameData.Cat cat { get; private set; }
	public static GameData.Potion[] potion { get; private set; }
	public static GameData.Boy[] boy { get; private set; }
	/// <summary>
	/// Has no storage key, so it lasts only for the running session.
	/// </summary>
	public static int curBoyIdx { get; set; }

	static PData()
	{
		boosterTable = FenbeNia.XMLTableManager.shopUpgradeTable.Where(t => t.mainType == (int)Enums.UpgradeMainType.booster);
		accTable = FenbeNia.XMLTableManager.shopUpgradeTable.Where(t => t.mainType == (int)Enums.UpgradeMainType.accessory);

		new PDataBase();
		UnityEngine.Debug.LogWarning("[ PrinoTo F/W Log ] " + System.Reflection.MethodBase.GetCurrentMethod().Name + " " + System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		Init();
	}
	/// <summary>
	/// Each value follows one pattern: load it when its key exists, otherwise use a default of
	/// fixed size. These sizes set the valid indexes for the methods below: five boosters, three
	/// accessory levels, four timers and four dress styles.
	/// </summary>
	public static void Init()
	{
		#region Data
		if (ES2.Exists(ES2ID_pData_ballBP))
			ballBP = ES2.Load<string>(ES2ID_pData_ballBP);
		else
			ballBP = "0";

		if (ES2.Exists(ES2ID_pData_curPotion))
			curPotion = ES2.Load<string>(ES2ID_pData_curPotion);
		else
			curPotion = "-1";

		// There is no else branch, so the field initializer "1" stays as the default; sDress and
		// the wing state below work the same way.
		if(ES2.Exists(ES2ID_pData_curPotionLv))
			curPotionLv = ES2.Load<string>(ES2ID_pData_curPotionLv);
		if (ES2.Exists(ES2ID_pData_boosterLv))
			boosterLv = ES2.LoadArray<string>(ES2ID_pData_boosterLv);
		else
			boosterLv = new string[5] { "0", "0", "0", "0", "0" };

		if (ES2.Exists(ES2ID_pData_accLv))
			accLv = ES2.LoadArray<string>(ES2ID_pData_accLv);
		else
			accLv = new string[3] { "0", "0", "0" };
		if (ES2.Exists(ES2ID_pData_accOn))
			accOn = ES2.LoadArray<bool>(ES2ID_pData_accOn);
		else
			accOn = new bool[2];

		if (ES2.Exists(ES2ID_pData_specialItemTimer))
			specialItemTimer = ES2.LoadArray<string>(ES2ID_pData_specialItemTimer);
		else
			specialItemTimer = new string[4] { "0", "0", "0", "0" };

		if (ES2.Exists(ES2ID_pData_questIdx))
			questIdx = ES2.Load<string>(ES2ID_pData_questIdx);
		else
			questIdx = "-1";

		if (ES2.Exists(ES2ID_pData_sp))
			sp = ES2.LoadArray<string>(ES2ID_pData_sp);
		else
			sp = new string[4] { "0", "0", "0", "0" };
		if (ES2.Exists(ES2ID_pData_curDress))
			curDress = ES2.Load<string>(ES2ID_pData_curDress);
		else
			curDress = "-1";
		if (ES2.Exists(ES2ID_pData_dressLv))
			dressLv = ES2.LoadArray<string>(ES2ID_pData_dressLv);
		else
			dressLv = new string[4] { "0", "0", "0", "0" };
		if (ES2.Exists(ES2ID_pData_sDress))
			sDress = ES2.Load<bool>(ES2ID_pData_sDress);
		if (ES2.Exists(ES2ID_pData_wing))
			wingState = ES2.Load<string>(ES2ID_pData_wing);

		if (ES2.Exists(ES2ID_pData_albumReward))
			albumReward = ES2.LoadArray<bool>(ES2ID_pData_albumReward);
		else
			albumReward = new bool[4] { false, false, false, false };

		if (ES2.Exists(ES2ID_pData_cat))
			cat = ES2.Load<GameData.Cat>(ES2ID_pData_cat);
		else
			cat = new GameData.Cat();
		if (ES2.Exists(ES2ID_pData_potion))
			potion = ES2.LoadArray<GameData.Potion>(ES2ID_pData_potion);
		else {
			// Four potions for each of four boys, each built with its own index; PotionParse maps
			// into this layout.
			potion = new GameData.Potion[4 * 4];
			for (int i = 0; i < potion.Length; i++) { potion[i] = new GameData.Potion(i); }
		}
		if (ES2.Exists(ES2ID_pData_boy))
			boy = ES2.LoadArray<GameData.Boy>(ES2ID_pData_boy);
		else {
			boy = new GameData.Boy[4];
			for (int i = 0; i < boy.Length; i++) { boy[i] = new GameData.Boy(i); }
		}
		#endregion

		#region Data that is not saved but must be.
		// Runs after loading, so the tutorial reset overrides loaded values in memory without
		// saving them.
		InitData4Tutorial();
		ResetTimer();
		#endregion

		Testing();
	}
	#region Save
	public static void SaveCat() { ES2.Save(cat, ES2ID_pData_cat); }
	public static void SavePotion() { ES2.Save(potion, ES2ID_pData_potion); }
	public static void SaveBoy() { ES2.Save(boy, ES2ID_pData_boy); }
	#endregion

	#region Shop
	public static void UpgradeBooster(int idx) {
		// Increments the level read through BoosterLv and stores it back as a string, so "2"
		// becomes "3"; only the booster array is saved.
		boosterLv[idx] = ++BoosterLv[idx] + "";
		ES2.Save(boosterLv, ES2ID_pData_boosterLv);
	}
	public static void UpgradeAccessory(int idx)
	{
		accLv[idx] = ++AccLv[idx] + "";
		ES2.Save(accLv, ES2ID_pData_accLv);

		// Index 2 has no on/off flag, because accOn holds two entries.
		if (idx != 2)
		{
			accOn[idx] = true;
			ES2.Save(accOn, ES2ID_pData_accOn);
		}

		// The retention label uses the new level and the name of the accessory row at that level
		// within subType idx.
		BecomeOfferwallAds.Instance.SendRetention("Lv." + accLv[idx] + " " + accTable.Where(t => t.subType == idx).ElementAt(AccLv[idx]).name);

		// Event index is idx * 10 + newLevel - 1, so accessory 1 reaching level 3 reports 12.
		com.adjust.sdk.AdjustEvent adjustEvent = new com.adjust.sdk.AdjustEvent(XMLTable.AdjustCodeTable.GetValue(Enums.AdjustCodeTableType.acc, idx * 10 + (AccLv[idx] - 1)));
		com.adjust.sdk.Adjust.trackEvent(adjustEvent);
	}
	public static void ToggleAccState(int idx)
	{
		accOn[idx] = !accOn[idx];
		ES2.Save(accOn, ES2ID_pData_accOn);
	}

	public static void BuyDress(int idx)
	{
		dressLv[idx] = ++DressLv[idx] + "";
		// Adds the SP of the row just bought, idx * 4 + newLevel - 1; style 2 reaching level 3
		// reads row 10.
		sp[idx] = (SP[idx] + FenbeNia.XMLTableManager.dressTable[idx * 4 + DressLv[idx] - 1].SP) + "";
		ES2.Save(sp, ES2ID_pData_sp);
		ES2.Save(dressLv, ES2ID_pData_dressLv);

		BecomeOfferwallAds.Instance.SendRetention(((Enums.StyleTypeKor)idx).ToString() + " 의상 Lv." + dressLv[idx]);

		// Single upgrades report idx * 7 + newLevel - 1; style 1 reaching level 2 reports 8.
		com.adjust.sdk.AdjustEvent adjustEvent = new com.adjust.sdk.AdjustEvent(XMLTable.AdjustCodeTable.GetValue(Enums.AdjustCodeTableType.dressPlayer, idx * 7 + (DressLv[idx] - 1)));
		com.adjust.sdk.Adjust.trackEvent(adjustEvent);
	}
	public static void BuyAllDress(int idx)
	{
		// lv is the first level gained in this purchase, kept for the retention label and the
		// event index.
		int lv = DressLv[idx] + 1;

		// Adds SP for each remaining row from the current level up to 4; style 0 at level 1 adds
		// rows 1, 2 and 3.
		for (int i = DressLv[idx]; i < 4; i++)
			sp[idx] = (SP[idx] + FenbeNia.XMLTableManager.dressTable[idx * 4 + i].SP) + "";
		dressLv[idx] = 4 + "";

		ES2.Save(sp, ES2ID_pData_sp);
		ES2.Save(dressLv, ES2ID_pData_dressLv);

		BecomeOfferwallAds.Instance.SendRetention(((Enums.StyleTypeKor)idx).ToString() + " 의상 Lv." + lv + " -> Lv.4 한 번에 레벨업");

		// Buy-all events start at offset 4 within the style's block of seven; style 0 bought from
		// level 1 (lv 2) reports 5.
		com.adjust.sdk.AdjustEvent adjustEvent = new com.adjust.sdk.AdjustEvent(XMLTable.AdjustCodeTable.GetValue(Enums.AdjustCodeTableType.dressPlayer, idx * 7 + 4 + (lv - 1)));
		com.adjust.sdk.Adjust.trackEvent(adjustEvent);
	}

	/// <summary>
	/// Rebuilds the boy's story state, reopens the stories his owned items have already earned,
	/// then calls his Ending.
	/// </summary>
	public static void NewGame(int chrIdx)
	{
		InitStory((Enums.ChrList)chrIdx);
		// Story 0 opens when the boy's first potion is owned. Story 7 opens when his outfit has
		// any state other than buyable.
		if (potion[PotionParse(chrIdx, 0)].Lv > 0)
			UpdateStoryState((Enums.ChrList)chrIdx, 0, Enums.StoryState.opened);
		if (boy[chrIdx].dressState != (int)Enums.ItemState.buyable)
			UpdateStoryState((Enums.ChrList)chrIdx, 7, Enums.StoryState.opened);
		boy[chrIdx].Ending();
	}
	#endregion

	#region Data that is not saved but must be.
	public static void InitData4Tutorial()
	{
		// Applies only while the first tutorial is not cleared: the tutorial's paw level, second
		// booster and first potion are reset in memory, and no potion is selected.
		if (!isClearTutorial[0])
		{
			cat._catPawLv[4] = 0 + "";

			boosterLv[1] = 0 + "";

			potion[0].Lv = 0;
			curPotion = "-1";
		}
	}
	#endregion

	#region etc
	public static void LvUp() { PDataBase.LvUp(); }
	public static bool AddBallBP(int i)
	{
		// The limit is checked before adding, so the total can end above MaxBP by up to i.
		if (BallBP >= cat.MaxBP)
			return false;

		BallBP += i;
		return true;
	}
	public static void ResetBallBP()
	{
		// Moves the collected BP into the BP wealth, then sets the counter to 0, which saves it.
		PDataBase.AddWealth((ulong)BallBP, FenbeNia.WealthInfo.Type.BP);
		BallBP = 0;
	}

	public static void BuySpecialItem(int idx)
	{
		XMLTable.SpecialItemTable data = FenbeNia.XMLTableManager.specialItemTable[idx];

		// Items 1 to 3 go to the cat. Items 4 and 5 extend timer 0, and 6 and 7 extend timer 1;
		// items 5 and 6 also set timers 2 and 3 from value0. Event codes are idx-1, idx-2 or
		// idx-3, so items 4 and 5 both report 3, and items 6 and 7 both report 4.
		switch (idx)
		{
			case 1: case 2: case 3:
				cat.BuySpecialItem(idx - 1);

				com.adjust.sdk.AdjustEvent adjustEvent = new com.adjust.sdk.AdjustEvent(XMLTable.AdjustCodeTable.GetValue(Enums.AdjustCodeTableType.specialItem, idx - 1));
				com.adjust.sdk.Adjust.trackEvent(adjustEvent);
				break;
			case 4:
				// Adds the item's Value[0] to the current timer, so a timer of 30 with a value of
				// 60 becomes 90.
				specialItemTimer[0] = (SpecialItemTimer[0] + data.Value[0]) + "";

				com.adjust.sdk.AdjustEvent adjustEvent1 = new com.adjust.sdk.AdjustEvent(XMLTable.AdjustCodeTable.GetValue(Enums.AdjustCodeTableType.specialItem, idx - 1));
				com.adjust.sdk.Adjust.trackEvent(adjustEvent1);
				break;
			case 5:
				specialItemTimer[0] = (SpecialItemTimer[0] + data.Value[0]) + "";
				specialItemTimer[2] = data.value0;

				com.adjust.sdk.AdjustEvent adjustEvent2 = new com.adjust.sdk.AdjustEvent(XMLTable.AdjustCodeTable.GetValue(Enums.AdjustCodeTableType.specialItem, idx - 2));
				com.adjust.sdk.Adjust.trackEvent(adjustEvent2);
				break;
			case 6:
				specialItemTimer[1] = (SpecialItemTimer[1] + data.Value[0]) + "";
				specialItemTimer[3] = data.value0;

				com.adjust.sdk.AdjustEvent adjustEvent3 = new com.adjust.sdk.AdjustEvent(XMLTable.AdjustCodeTable.GetValue(Enums.AdjustCodeTableType.specialItem, idx - 2));
				com.adjust.sdk.Adjust.trackEvent(adjustEvent3);
				break;
			case 7:
				specialItemTimer[1] = (SpecialItemTimer[1] + data.Value[0]) + "";

				com.adjust.sdk.AdjustEvent adjustEvent4 = new com.adjust.sdk.AdjustEvent(XMLTable.AdjustCodeTable.GetValue(Enums.AdjustCodeTableType.specialItem, idx - 3));
				com.adjust.sdk.Adjust.trackEvent(adjustEvent4);
				break;
		}

		BecomeOfferwallAds.Instance.SendRetention(data.name);

		// Timers are saved after the switch for every idx, including values no case handles.
		ES2.Save(specialItemTimer, ES2ID_pData_specialItemTimer);
	}
	/// <summary>
	/// Overwrites one timer and saves the whole array.
	/// </summary>
	public static void SetSpecialItemTimer(int idx, int value)
	{
		specialItemTimer[idx] = value + "";
		ES2.Save(specialItemTimer, ES2ID_pData_specialItemTimer);
	}

	/// <summary>
	/// 다른 기능들과 같이 쓰면 안 됨. 버튼에 붙어있을 때 용도로 사용.
	/// </summary>
	public static void SetAlbumReward(int idx)
	{
		// Grants the rewardAlbum cash constant, then marks index idx as claimed and saves the
		// flags.
		PDataBase.AddWealth((ulong)FenbeNia.XMLTableManager.constantsTable[(int)Enums.ConstantsTableType.rewardAlbum].Value, FenbeNia.WealthInfo.Type.cash);

		albumReward[idx] = true;

		ES2.Save(albumReward, ES2ID_pData_albumReward);
	}

	public static void BuyInappPackage(int idx)
	{
		// Base bookkeeping runs first, then this package's contents are granted.
		PDataBase.BuyInappPackage(idx);
		
		switch(idx)
		{
			case 0:
				PDataBase.AddWealth(15000, FenbeNia.WealthInfo.Type.cash);
				// Package 0 adds the fpSpecialDress constant to the SP of every style, turns on
				// SDress, and saves sp.
				for(int i = 0; i < SP.Length; i++)
				{
					sp[i] = (SP[i] + FenbeNia.XMLTableManager.constantsTable[(int)Enums.ConstantsTableType.fpSpecialDress].Value) + "";
				}
				SDress = true;
				ES2.Save(sp, ES2ID_pData_sp);
				break;
			case 1:
				PDataBase.AddWealth(10000, FenbeNia.WealthInfo.Type.cash);
				break;
			case 2:
				PDataBase.AddWealth(6000, FenbeNia.WealthInfo.Type.cash);
				break;
			case 3:
				cat.BuySpecialItem(-1);
				break;
		}
	}
	#endregion

	#region Realty
	public static void BuyRealty(int type)
	{

	}
	#endregion

	#region Story
	/// <summary>
	/// Four stories per potion grade, so grade 2 at level 3 gives 2 * 4 + 2 = 10.
	/// </summary>
	public static int StoryParse(int potionGrade, int potionLv)
	{
		return potionGrade * 4 + (potionLv - 1);
	}
	/// <summary>
	/// Each boy owns four potions and each potion covers four stories, so boy 1's story 6 is potion
	/// 1 * 4 + 1 = 5.
	/// </summary>
	public static int PotionParse(int boyIdx, int storyIdx)
	{
		return boyIdx * 4 + (storyIdx / 4);
	}
	#endregion

	public static void ResetTimer()
	{
	}

	#region SetClothesState
	static void SetPlayerWing()
	{
		// Searches the loaded scene for UI_Player; nothing happens when none is found.
		UI_Player playerUI = UnityEngine.Object.FindObjectOfType<UI_Player>();
	
		if (playerUI)
			playerUI.SetWing();
	}
	#endregion

	#region etc
	private static void Testing()
	{
	}

	#endregion

}
