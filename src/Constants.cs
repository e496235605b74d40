/*
 * Holds the game's fixed settings as static members: store and service addresses, purchase
 * identifiers, prices, rewards, timers, sound names, layout tables and a list of asset bundles.
 * Several numbers are stored as strings and become numbers only through read-only properties,
 * which parse them on each read. The asset bundle table feeds two helpers that build matching
 * arrays of download addresses and versions, so index i in both refers to the same bundle.
 */
using System;
using UnityEngine;

public class Constants
{
	/// <summary>
	/// Because this is const, its value is compiled into any code that reads it.
	/// </summary>
	public const string fwLog = "[ PrinoTo F/W Log ] ";

	public static string[] storeURL = new string[]
	{
		"http://goo.gl/gkm3ra",
		"https://play.google.com/store/apps/details?id=com.midebex.bjlove"
	};

	public static string[] skus = new string[]
	{
		"gem_1000",
		"gem_5000",
		"gem_10000"
	};

	private const string tutorialReward = "20";

	public const string urlTimer = "http://billing.adnetwork.example/GetServerTimer";

	public const string URL_ASSETBUNDLE = "http://assets.gamehost.example/FaceRentalShop/Android/";

	public const int AssetBundleVersion = 1;

	private const string endingPrice = "3";

	private const string goldEventReward = "50";

	private const string shootingHeartPrice = "1000";

	/// <summary>
	/// Read through CpnReward, which parses it; each entry must be a valid unsigned number or the
	/// property throws.
	/// </summary>
	private static string[] cpnReward = new string[]
	{
		"3000",
		"3000"
	};

	public static float videoADTimeInterval = 60f;

	public static int ADRegenCnt = 90;

	public static string mainBGM = "main";

	public static string mainSFXBtn = "button";

	public static string mainSFXPu = "popup_white";

	public static string mainSFXPuMint = "popup_mint";

	public static string[] mainSFXWealth = new string[]
	{
		"00_coin",
		"popup_mint",
		"02_gem"
	};

	public static string ingameBGM = "gamepage";

	public static string urlIcon = "http://www.adnetwork.example/adnetwork/Story.php?BoardKey=2MoT02";

	public static string[] urlSNSIcon = new string[]
	{
		"https://www.adnetwork.example/adnetwork/ImgServer/ImgServer2/thumbnail/2016-03-24/150-jpgDoxlLy.jpg",
		"https://www.adnetwork.example/adnetwork/ImgServer/ImgServer2/thumbnail/2016-03-29/150-jpg1TxWsA.jpg"
	};

	public static string urlCouponGenUser = "http://coupon.gamehost.example/couponService/init/excuteGenerateUser.ctv";

	public static string urlCouponChkCoupon = "http://coupon.gamehost.example/couponService/couponUs/excuteChkCoupon.ctv";

	public static string urlCouponUseCoupon = "http://coupon.gamehost.example/couponService/couponUs/excuteUseCoupon.ctv";

	public static string urlCouponUseCouponConf = "http://coupon.gamehost.example/couponService/couponUs/excuteUseCouponConf.ctv";

	public static int storyCnt = 15;

	public static int endingCnt = 3;

	public static string[] colorPreset = new string[]
	{
		"[7f7f7f]",
		"[000000]"
	};

	public static int aphroditeTimer = 10;

	public static string[] endingPoint = new string[]
	{
		"215",
		"279",
		"380"
	};

	public static int[] eventCnt = new int[]
	{
		60,
		80
	};

	public static int[] buffPuCnt = new int[]
	{
		599,
		1999
	};

	public static int[] timeBuffPu = new int[]
	{
		180,
		600
	};

	public static int goldEventSpeed = 10;

	public static float goldEventBoost = 0.7f;

	public static int bjIngamePushSeconds = 120;

	public static int bjAloneMentTimeInterval = 60;

	public static int buildingEMPTimer = 600;

	public static int[] viewerRange = new int[]
	{
		300,
		100000
	};

	public static int[] heartImgRange = new int[]
	{
		1000,
		15000,
		100000
	};

	public static string[] roomBG = new string[]
	{
		"32",
		"25",
		"08",
		"31",
		"26"
	};

	public static string[] endingFavor = new string[]
	{
		"10",
		"40",
		"60",
		"80"
	};

	public static int[] contestSPMin = new int[]
	{
		50,
		100
	};

	public static int[] contestSPWin = new int[]
	{
		200,
		250
	};

	public static string[] contestPrize = new string[]
	{
		"400",
		"300",
		"200"
	};

	public static string[] SDImgName = new string[]
	{
		"sd2",
		"sd3",
		"sd4",
		"sd5",
		"sd6_1"
	};

	/// <summary>
	/// Indexed as [4, 7, 2]: four groups of seven pairs of integers.
	/// </summary>
	public static int[,,] boyPartsPosTable = new int[,,]
	{
		{
			{
				-186,
				557
			},
			{
				102,
				-100
			},
			{
				113,
				-154
			},
			{
				62,
				-39
			},
			{
				102,
				-107
			},
			{
				56,
				0
			},
			{
				0,
				0
			}
		},
		{
			{
				-285,
				570
			},
			{
				208,
				-77
			},
			{
				242,
				-132
			},
			{
				174,
				0
			},
			{
				243,
				-125
			},
			{
				0,
				0
			},
			{
				195,
				-252
			}
		},
		{
			{
				-186,
				540
			},
			{
				97,
				-86
			},
			{
				118,
				-123
			},
			{
				65,
				0
			},
			{
				115,
				-102
			},
			{
				0,
				0
			},
			{
				0,
				0
			}
		},
		{
			{
				-186,
				535
			},
			{
				102,
				-70
			},
			{
				115,
				-112
			},
			{
				69,
				0
			},
			{
				110,
				-101
			},
			{
				0,
				0
			},
			{
				103,
				-204
			}
		}
	};

	/// <summary>
	/// Four rows of two integers each, matching the outer size of boyPartsPosTable.
	/// </summary>
	public static int[,] extraPartsPosTable = new int[,]
	{
		{
			101,
			922
		},
		{
			118,
			911
		},
		{
			137,
			943
		},
		{
			113,
			1060
		}
	};

	/// <summary>
	/// Seventeen rows of name and version text. GetABUrls reads column 0 and GetABVersion parses
	/// column 1, so a new bundle needs both columns and a version that parses as an int.
	/// </summary>
	public static string[,] AssetBundleInfo = new string[,]
	{
		{
			"boy0",
			"1"
		},
		{
			"boy1",
			"1"
		},
		{
			"boy2",
			"1"
		},
		{
			"boy3",
			"1"
		},
		{
			"player0",
			"1"
		},
		{
			"player1",
			"1"
		},
		{
			"player2",
			"1"
		},
		{
			"player3",
			"1"
		},
		{
			"extra",
			"1"
		},
		{
			"playerAcc",
			"1"
		},
		{
			"playerBody",
			"1"
		},
		{
			"album",
			"1"
		},
		{
			"illustMini",
			"1"
		},
		{
			"shareTW",
			"1"
		},
		{
			"cut",
			"1"
		},
		{
			"bg",
			"1"
		},
		{
			"illust",
			"1"
		}
	};

	public static uint[] CpnReward
	{
		get
		{
			// Builds a new uint array on every read, so callers may change it without touching the
			// string source; the current table gives {3000, 3000}.
			return Array.ConvertAll<string, uint>(Constants.cpnReward, (string x) => uint.Parse(x));
		}
	}

	public static bool VideoAD
	{
		get
		{
			// Random.Range with int bounds excludes the upper bound, so it yields 0 to 999, and
			// 100 of those 1000 values pass. That is about a 10% chance per read, and each read
			// rolls again.
			return UnityEngine.Random.Range(0, 1000) < 100;
		}
	}

	public static uint TutorialReward
	{
		get
		{
			// Parses the stored text each time, so "20" gives 20.
			return uint.Parse(tutorialReward);
		}
	}

	public static int EndingPrice
	{
		get
		{
			return int.Parse(endingPrice);
		}
	}

	public static uint GoldEventReward
	{
		get
		{
			return uint.Parse(goldEventReward);
		}
	}

	public static int ShootingHeartPrice
	{
		get
		{
			return int.Parse(shootingHeartPrice);
		}
	}

	public static string[] GetABUrls()
	{
		// The result has one slot per row of AssetBundleInfo, in the same order.
		string[] array = new string[Constants.AssetBundleInfo.GetLength(0)];
		for (int i = 0; i < Constants.AssetBundleInfo.GetLength(0); i++)
		{
			// Joins the base address, the bundle name and the suffix; row "boy0" becomes the base
			// address followed by "boy0.assetBundle".
			array[i] = string.Format("{0}{1}.assetBundle", Constants.URL_ASSETBUNDLE, Constants.AssetBundleInfo[i, 0]);
		}
		return array;
	}

	public static int[] GetABVersion()
	{
		int[] array = new int[Constants.AssetBundleInfo.GetLength(0)];
		for (int i = 0; i < Constants.AssetBundleInfo.GetLength(0); i++)
		{
			// Every row currently holds "1", so the array is seventeen 1s; text that is not an
			// integer makes int.Parse throw.
			array[i] = int.Parse(Constants.AssetBundleInfo[i, 1]);
		}
		return array;
	}

	public static string GetFavorKor(int idx)
	{
		// The strings are looked up on every call, so the result follows the current language; idx
		// must be 0 to 3 or the index throws IndexOutOfRangeException.
		string[] array = new string[]
		{
			Localization.Get("text53"),
			Localization.Get("text54"),
			Localization.Get("text55"),
			Localization.Get("text56")
		};
		return array[idx];
	}
}
