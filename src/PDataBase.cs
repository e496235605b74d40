using System;
using System.Collections.Generic;
using System.Linq;
using FenbeNia;

/// <summary>
/// The player's base data. Each new PDataBase() loads it from the ES2 saves (defaults when absent);
/// every change saves at once.
/// </summary>
public class PDataBase
{
	#region Datas
	private static string ES2ID_pDataBase_lv { get { return SecurityPlayerPrefs.MakeHash("ES2ID_pDataBase_lv"); } }
	private static string ES2ID_pDataBase_wealth { get { return SecurityPlayerPrefs.MakeHash("ES2ID_pDataBase_wealth"); } }
	private static string ES2ID_pDataBase_name { get { return SecurityPlayerPrefs.MakeHash("ES2ID_pDataBase_name"); } }
	private static string ES2ID_pDataBase_userID { get { return SecurityPlayerPrefs.MakeHash("ES2ID_pDataBase_userID"); } }
	private static string ES2ID_pDataBase_clearProlog { get { return SecurityPlayerPrefs.MakeHash("ES2ID_pDataBase_clearProlog"); } }
	private static string ES2ID_pDataBase_clearReview { get { return SecurityPlayerPrefs.MakeHash("ES2ID_pDataBase_clearReview"); } }
	private static string ES2ID_pDataBase_clearTutorial { get { return SecurityPlayerPrefs.MakeHash("ES2ID_pDataBase_clearTutorial"); } }
	private static string ES2ID_pDataBase_dailyReward { get { return SecurityPlayerPrefs.MakeHash("ES2ID_pDataBase_dailyReward"); } }
	private static string ES2ID_pDataBase_dailyPackage { get { return SecurityPlayerPrefs.MakeHash("ES2ID_pDataBase_dailyPackage"); } }
	private static string ES2ID_pDataBase_buyPkg { get { return SecurityPlayerPrefs.MakeHash("ES2ID_pDataBase_buyPkg"); } }
	private static string ES2ID_pDataBase_buyPkgExtra { get { return SecurityPlayerPrefs.MakeHash("ES2ID_pDataBase_buyPkgExtra"); } }
	private static string ES2ID_pDataBase_storyState { get { return SecurityPlayerPrefs.MakeHash("ES2ID_pDataBase_storyState"); } }
	private static string ES2ID_pDataBase_openEnding { get { return SecurityPlayerPrefs.MakeHash("ES2ID_pDataBase_openEnding"); } }
	private static string ES2ID_pDataBase_snsShare { get { return SecurityPlayerPrefs.MakeHash("ES2ID_pDataBase_snsShare"); } }
	#endregion

	#region Lv
	private static int lv;
	/// <summary>
	/// Raises the player's level by one.
	/// </summary>
	public static void LvUp() { ES2.Save(++lv, ES2ID_pDataBase_lv); }
	#endregion
	#region Wealth
	/// <summary>
	/// Balances by (int)WealthInfo.Type: [0] BP, [1] cash.
	/// </summary>
	public static WealthInfo[] wealth { get; private set; }
	public static void AddWealth(WealthInfo info) { AddWealth(info.Value, info.type); }
	public static void AddWealth(ulong value, WealthInfo.Type type)
	{
		wealth[(int)type].Value += value;
		SaveWealth();
	}
	internal static void SaveWealth()
	{
		ES2.Save(Array.ConvertAll(wealth, w => w.Value), ES2ID_pDataBase_wealth);
		UpdateWealthInfo();
	}
	/// <summary>
	/// Writes the balances into every active label named "lblWealth" + (int)WealthInfo.Type.
	/// </summary>
	public static void UpdateWealthInfo()
	{
		foreach (UILabel lbl in UnityEngine.Object.FindObjectsOfType<UILabel>())
			for (int i = 0; i < wealth.Length; i++)
				if (lbl.name == "lblWealth" + i)
					lbl.text = wealth[i].Value.ToString("n0");
	}
	#endregion
	#region Name
	/// <summary>
	/// [0] family name, [1] given name; empty strings until set.
	/// </summary>
	public static string[] name { get; private set; }
	public static void SetName(string familyName, string givenName)
	{
		name = new string[] { familyName, givenName };
		ES2.Save(name, ES2ID_pDataBase_name);
	}
	#endregion
	#region Flags
	private static string userID;
	private static bool isClearProlog;
	private static bool isClearReview;
	/// <summary>
	/// The coupon server's id for this player; null until it gives one.
	/// </summary>
	public static string UserID { get { return userID; } set { userID = value; ES2.Save(userID, ES2ID_pDataBase_userID); } }
	public static bool IsClearProlog { get { return isClearProlog; } set { isClearProlog = value; ES2.Save(isClearProlog, ES2ID_pDataBase_clearProlog); } }
	public static bool IsClearReview { get { return isClearReview; } set { isClearReview = value; ES2.Save(isClearReview, ES2ID_pDataBase_clearReview); } }

	/// <summary>
	/// By Enums.Tutorial.
	/// </summary>
	public static bool[] isClearTutorial { get; private set; }
	public static void ClearTutorial(int idx)
	{
		isClearTutorial[idx] = true;
		ES2.Save(isClearTutorial, ES2ID_pDataBase_clearTutorial);
	}
	/// <summary>
	/// By Enums.WealthEvent.
	/// </summary>
	public static bool[] isClearWealthEvent { get; private set; }
	#endregion
	#region Daily
	private static string dailyReward;
	private static string dailyPackage;
	private static string Today { get { return DateTime.Now.ToString("yyyyMMdd"); } }
	/// <summary>
	/// True on the first read of each day, which also pays the rewardDaily constant in cash.
	/// </summary>
	public static bool IsDailyReward
	{
		get {
			if (dailyReward == Today)
				return false;
			dailyReward = Today;
			ES2.Save(dailyReward, ES2ID_pDataBase_dailyReward);
			AddWealth((ulong)XMLTableManager.constantsTable[(int)Enums.ConstantsTableType.rewardDaily].Value, WealthInfo.Type.cash);
			return true;
		}
	}
	/// <summary>
	/// False for the rest of the day once SetDailyPackage is called.
	/// </summary>
	public static bool activeDailyPackage { get { return dailyPackage != Today; } }
	public static void SetDailyPackage()
	{
		dailyPackage = Today;
		ES2.Save(dailyPackage, ES2ID_pDataBase_dailyPackage);
	}
	#endregion
	#region Package
	/// <summary>
	/// In-app packages 0 to 3.
	/// </summary>
	public static bool[] buyPkg { get; private set; }
	/// <summary>
	/// Other packages bought, by Enums.SKU name.
	/// </summary>
	public static Dictionary<string, bool> buyPkgExtra { get; private set; }
	/// <summary>
	/// Marks package idx bought; an Enums.SKU value past buyPkg goes to buyPkgExtra. PData grants the contents.
	/// </summary>
	public static void BuyInappPackage(int idx)
	{
		if (idx < buyPkg.Length)
		{
			buyPkg[idx] = true;
			ES2.Save(buyPkg, ES2ID_pDataBase_buyPkg);
		}
		else
		{
			buyPkgExtra[((Enums.SKU)idx).ToString()] = true;
			ES2.Save(buyPkgExtra.Keys.ToArray(), ES2ID_pDataBase_buyPkgExtra);
		}
	}
	#endregion
	#region Story
	/// <summary>
	/// [boy, story slot 0..17] as (int)Enums.StoryState.
	/// </summary>
	public static int[,] storyState { get; private set; }
	/// <summary>
	/// [boy, (int)Enums.EndingType]
	/// </summary>
	public static bool[,] isOpenEnding { get; private set; }
	/// <summary>
	/// [(int)Enums.SNSShareList, (int)Enums.SNSType, (int)Enums.SNSShareState]
	/// </summary>
	public static bool[,,] isSNSShare { get; private set; }

	public static void UpdateStoryState(Enums.ChrList chr, int storyIdx, Enums.StoryState state)
	{
		storyState[(int)chr, storyIdx] = (int)state;
		SaveStoryState();
	}
	/// <summary>
	/// Closes every story of chr.
	/// </summary>
	public static void InitStory(Enums.ChrList chr)
	{
		for (int i = 0; i < storyState.GetLength(1); i++)
			storyState[(int)chr, i] = (int)Enums.StoryState.closed;
		SaveStoryState();
	}
	static void SaveStoryState() { ES2.Save(storyState, ES2ID_pDataBase_storyState); }

	public static void OpenEnding(Enums.ChrList chr, Enums.EndingType type)
	{
		isOpenEnding[(int)chr, (int)type] = true;
		ES2.Save(isOpenEnding, ES2ID_pDataBase_openEnding);
	}
	/// <summary>
	/// Sets the flag only; the share reward is paid by the caller.
	/// </summary>
	public static void ShareSNS(Enums.SNSShareList idx, Enums.SNSType sns, Enums.SNSShareState state)
	{
		isSNSShare[(int)idx, (int)sns, (int)state] = true;
		ES2.Save(isSNSShare, ES2ID_pDataBase_snsShare);
	}
	#endregion

	/// <summary>
	/// Loads on the first use of any member, which may come before PData's static constructor makes one.
	/// </summary>
	static PDataBase() { new PDataBase(); }
	public PDataBase()
	{
		lv = Load(ES2ID_pDataBase_lv, 1);
		ulong[] w = LoadArray(ES2ID_pDataBase_wealth, new ulong[2]);
		wealth = new WealthInfo[] { new WealthInfo((int)WealthInfo.Type.BP, (long)w[0]), new WealthInfo((int)WealthInfo.Type.cash, (long)w[1]) };
		name = LoadArray(ES2ID_pDataBase_name, new string[] { string.Empty, string.Empty });
		userID = Load<string>(ES2ID_pDataBase_userID, null);
		isClearProlog = Load(ES2ID_pDataBase_clearProlog, false);
		isClearReview = Load(ES2ID_pDataBase_clearReview, false);
		isClearTutorial = LoadArray(ES2ID_pDataBase_clearTutorial, new bool[Enum.GetNames(typeof(Enums.Tutorial)).Length]);
		isClearWealthEvent = new bool[Enum.GetNames(typeof(Enums.WealthEvent)).Length];
		dailyReward = Load<string>(ES2ID_pDataBase_dailyReward, null);
		dailyPackage = Load<string>(ES2ID_pDataBase_dailyPackage, null);
		buyPkg = LoadArray(ES2ID_pDataBase_buyPkg, new bool[4]);
		buyPkgExtra = LoadArray(ES2ID_pDataBase_buyPkgExtra, new string[0]).ToDictionary(k => k, k => true);

		storyState = ES2.Exists(ES2ID_pDataBase_storyState) ? ES2.Load2DArray<int>(ES2ID_pDataBase_storyState) : new int[Enum.GetNames(typeof(Enums.ChrList)).Length, 18];
		isOpenEnding = ES2.Exists(ES2ID_pDataBase_openEnding) ? ES2.Load2DArray<bool>(ES2ID_pDataBase_openEnding) : new bool[storyState.GetLength(0), Enum.GetNames(typeof(Enums.EndingType)).Length];
		isSNSShare = ES2.Exists(ES2ID_pDataBase_snsShare) ? ES2.Load3DArray<bool>(ES2ID_pDataBase_snsShare)
			: new bool[Enum.GetValues(typeof(Enums.SNSShareList)).Cast<int>().Max() + 1, Enum.GetNames(typeof(Enums.SNSType)).Length, Enum.GetNames(typeof(Enums.SNSShareState)).Length];
	}
	static T Load<T>(string key, T def) { return ES2.Exists(key) ? ES2.Load<T>(key) : def; }
	static T[] LoadArray<T>(string key, T[] def) { return ES2.Exists(key) ? ES2.LoadArray<T>(key) : def; }
}
