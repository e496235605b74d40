/*
 * Groups the game's enums as nested types, so other code names them as Enums.X; the class itself
 * holds no state or behavior. Most enums count up from 0 by position. Several are cast to int and
 * used as array indexes or table keys, so inserting or reordering members changes those numbers.
 * Some enums set explicit starting values or gaps. At least one member name is turned into a
 * string key with ToString, so renaming that member changes the stored key.
 */
using UnityEngine;

public class Enums : MonoBehaviour
{
    public enum AdjustCodeTableType
    {
        episode,
        dressPlayer,
        dressBoy,
        dateItem,
        hint,
        specialItem,
        storyItem,
        inapp,
        ending,
        acc,
    }

	public enum GradeType
	{
		흔녀,
		훈녀,
		존예,
		여신,
	}

	public enum ItemState
	{
		buyable,
		wearable,
		wearing,
	}

	/// <summary>
	/// S_OK is the last member, with value 3. Callers compare a result to S_OK, so any other value
	/// counts as failure.
	/// </summary>
	public enum ErrorCode
	{
		E_NoBP,
		E_NoCash,
		E_Max,
		S_OK,
	}

	public enum AudioCategory
	{
		music,
		sound,
		voice,
	}

    public enum RealtyType
    {
        building,
        shop,
    }

    public enum RealtyUpgradeType
    {
        man,
        production,
        time,
        buyBuilding,
    }

    public enum UpgradeMainType
    {
        booster,
        catPaw,
        accessory,
    }

    public enum BoosterSubType
    {
        getBP,
        criProb,
        feverTime,
        feverProb,
        blessProb,
    }

    public enum CatPawSubType
    {
        pawCnt,
        timeSecAuto,
        criProb,
        pawBP,
        maxBP,
    }

    public enum AccessorySubType
    {
        getBP,
        pawBP,
        maxBP,
    }

	public enum IngameTab
	{
		촉진재료,
		냥이손길,
		변신약,
		장신구,
		특별상점,
	}

	public enum SNSType
	{
		twitter,
		facebook,
	}

	public enum StartType
	{
		렌탈샵방문,
		스토리진행,
		앨범,
	}

	public enum StoryType
	{
		none,
		prolog,
		normal,
		dateN,//데이트1
		dateS,//데이트2
		ending,//엔딩
	}

	public enum StoryState
	{
		closed,
		opened,
		read,
	}

	public enum StoryAniType
	{
		none,
		appearL,
		appearR,
		appearC,
		question,
		illust0,
		illust1,
		inapp,
		shake,
		flashback,
        boosterFloating,
		insertcut,
		minicut,
		bracelet,

		rabbit,
		camera,

        girlBasic,
        sign,

		illust0end,
		illust1end,

        girlBeauty,
		signEnd
	}

	public enum RoomBgmType
	{
		angry,
		quiz,
		chat,
		another,
        catcall,
        catbasic
	}

	/// <summary>
	/// A member's int value is matched against the type field of string table rows, as when catMent
	/// rows are selected, so members keep position-based values from player0 = 0 upward.
	/// </summary>
	public enum StringTableType
	{
		player0,
		player1,
		player2,
		player3,
		player4,
		specialItem0,
		specialItem1,
		specialItem2,
		specialItem3,
		boyChoice0,
		boyChoice1,
		boyChoice2,
		boyChoice3,
		lobby0,
		lobby1,
		storyTitle0,
		storyTitle1,
		storyTitle2,
		storyTitle3,
		hint0,
		hint1,
		hint2,
		hint3,

        //프롤로그스트링테이블
		prolog1,
		prolog2,
		prolog3,
		prolog4,
		prolog5,
		catMent,
        twMent,
        reviewMent,
        openDate,
        snsPotion,
        snsPDress,
        snsSDress,
        snsBDress,
		storyStopPu,
		chargePuWing,
        puIntendBuff,
        toastAphrodite,// 비너스 사용 불가 토스트
        twSettingError,
        videoError,

		/// <summary>
		/// none is pinned to 99, away from the counted members.
		/// </summary>
		none = 99,
	}

	public enum StoryTableChrList
	{
		/// <summary>
		/// Counting starts at 4, so cat is 5 and silhouet is 10.
		/// </summary>
		player = 4,
		cat,
		g5_owner,
		g6_KangBitna,
		b5_JungTaehee,
		b6_Kimjungu,
		silhouet,
	}

    public enum ConstantsTableType
    {
        rewardDaily,
        rewardEvent,
        rewardReview,
        rewardSnsImgShare,
        rewardSnsImgShareIllust,
        rewardAlbum,
        priceDisposablePotion,
        priceHint,
        priceStoryItem,
        fpBasic,
        fpBuff,
        timeFadeIO,
        priceDateStory,
        fpDateNormal,
        fpDateSpecial,
        fpDateNormalbuyItem,
        pricePkg0,
        priceSalePkg0,
        pricePkg1,
        priceSalePkg1,
        fpSpecialDress,
        pricePkg2,
        priceSalePkg2,
        pricePkg3,
        priceSalePkg3,
    }

	public enum ChrList
	{
		이도형,
		천양환,
		반재호,
		강신우,
	}

	public enum StyleType
	{
		cute,
		pure,
		sexy,
		smart,
	}

	public enum StyleTypeKor
	{
		귀여운,
		청순한,
		섹시한,
		지적인,
	}

	/// <summary>
	/// Members are cast to int to index the cleared flags. rec_twitter is 3 and the wealth event
	/// popup adds its slot index to it, so slot 0 reads rec_twitter, slot 1 sub_kkoStory, and so on
	/// in this order.
	/// </summary>
	public enum WealthEvent
	{
		rec_kkoTalk,
		rec_kkoStory,
		rec_facebook,
		rec_twitter,
		sub_kkoStory,
		sub_facebook,
		sub_twitter,
		kkoYellow,
	}

	public enum Tutorial
	{
		main,
		upgrade,
		apple,
		room,
		history,
	}

	public enum SNSShareList
	{
		/// <summary>
		/// twitter is -1 so that nDate_0_0 starts the list at 0.
		/// </summary>
		twitter = -1,
		nDate_0_0,
		nDate_0_1,
		nDate_1_0,
		nDate_1_1,
		nDate_2_0,
		nDate_2_1,
		nDate_3_0,
		nDate_3_1,
		sDate_0,
		sDate_1,
		sDate_2,
		sDate_3,
		ending_0_0,
		ending_0_1,
		ending_1_0,
		ending_1_1,
		ending_2_0,
		ending_2_1,
		ending_3_0,
		ending_3_1,
		pDress_0_0,
		pDress_0_1,
		pDress_0_2,
		pDress_0_3,
		pDress_1_0,
		pDress_1_1,
		pDress_1_2,
		pDress_1_3,
		pDress_2_0,
		pDress_2_1,
		pDress_2_2,
		pDress_2_3,
		pDress_3_0,
		pDress_3_1,
		pDress_3_2,
		pDress_3_3,
		bDress_0,
		bDress_1,
		bDress_2,
		bDress_3,
		pDress_special,
		potion0,
		potion1,
		potion2,
		potion3,
		potion4,
		potion5,
		potion6,
		potion7,
		potion8,
		potion9,
		potion10,
		potion11,
		potion12,
		potion13,
		potion14,
		potion15,
	}

	public enum SNSShareState
	{
		show,
		reward,
	}

	public enum EndingType
	{
		normal,
		sad,
		happy
	}

	public enum SKU
	{
		#region // inapp
		//냥이 5500
		rental_gem_5500,

		//냥이 11000
		rental_gem_11000,

		//냥이 33000
		rental_gem_33000,

		//냥이 77000
		rental_gem_77000,

		//냥이 165000
		rental_gem_165000,
		#endregion
		#region // ad video
		/// <summary>
		/// The gem products take 0 to 4 implicitly; this member and the packages below pin explicit
		/// values, leaving gaps (10, 80, 90 to 92).
		/// </summary>
		hero_catfoot3 = 10,
		#endregion
		#region // 패키지 상품
		/// <summary>
		/// The member name itself, via ToString, is the key looked up in the extra package purchase
		/// dictionary.
		/// </summary>
		rental_package_confession = 80,//"죽어라 판타지" 계약 스토리 패키지
		rental_package_witch = 90,
		rental_package_bigcat = 91,
		rental_package_minicat = 92
		#endregion
	}

	public enum StoryPage
	{
		/// <summary>
		/// Explicit, non-consecutive values: 3, 7, 11 and 14.
		/// </summary>
		nDate1 = 3,
		sDate = 7,
		nDate2 = 11,
		ending = 14
	}

	public enum DateType
	{
		nDate1 = 1,
		nDate2
	}

	public enum StyleGrade
	{
		rare = 2
	}

	public enum BuyPotionLabel
	{
		story,
		date
	}
}
