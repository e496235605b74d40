/*
 * Runs the in-game scene: it restores saved player state into the UI, then drives a few endless
 * coroutines (player chatter, the cat's automatic BP income and the special-item buff timers).
 * Every button lands in OnClick, which picks a handler by the clicked GameObject's name: upgrades,
 * potions, quests, shop purchases, tab switches and the fever and Aphrodite events that taps
 * trigger. All BP gains go through AddBallBP, which keeps the ball label, cat and price hints in
 * step. Fields such as curTabMain, lastTabMain, curPotion, curPotionLv, questComplete and
 * openPuPotion carry state from one click to a later one. Start must call Init before InitUI,
 * because InitUI's booster setup reads the goBooster array that Init builds.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System;
using System.Collections.Generic;
using FenbeNia;

public partial class Scene_ingame : MonoBehaviour
{
	private State state;							// Current state

	/// <summary>
	/// Only group-1 tabs with index 3 or less are stored here. CloseSpecial returns to this tab,
	/// and CheckPriceBtnAni uses it to pick which price hints to refresh.
	/// </summary>
	private int lastTabMain;						// Last main tab
	/// <summary>
	/// Decides which handler an "upgrade" click goes to, and which no-BP response ToastNoBP gives.
	/// </summary>
	private int curTabMain;							// Current main tab
	/// <summary>
	/// Style shown in the shelves popup. "puPotion" clicks map a button to potion curTabShelves * 4
	/// + button / 3.
	/// </summary>
	private int curTabShelves;						// Current style about shelves popup

	/// <summary>
	/// Set by "puBuyItem" and read by the later "buyItem" confirm, so the confirm buys the row that
	/// the popup showed.
	/// </summary>
	private int idxSpecialItem;						// Current index of special key
	/// <summary>
	/// Remembered so reopening the shelves popup shows the style tab picked last.
	/// </summary>
	private int idxLastShelves;						// Last index of hidden shelves

	/// <summary>
	/// Counts background taps made while no event is running. The modulo checks in OnClick use it
	/// to schedule events.
	/// </summary>
	private int touchCnt;
	/// <summary>
	/// Shared by FeverAni and AphroditeAni; each new assignment replaces whatever timer the other
	/// one set.
	/// </summary>
	private Timer eventTimer;
	/// <summary>
	/// Four timers built from PData.SpecialItemTimer. Index 0 doubles cat income and index 1
	/// doubles tap income. Indices 2 and 3 are shown beside 0 and 1 in the timer UI.
	/// </summary>
	private Timer[] specialItemTimer;

	/// <summary>
	/// Ball total captured just before a reset, so ResetBallBP can count the label down from it.
	/// </summary>
	private int lastBallBP;
	/// <summary>
	/// Set by a potion upgrade or a shelves pick, and saved to PData only by a "drink" click.
	/// </summary>
	private int curPotion;							// Current index of potion
	private int curPotionLv;						// Current level of potion
	/// <summary>
	/// Set when CheckQuest finds the current target met; "okQuest" then pays the reward and moves
	/// to the next quest.
	/// </summary>
	private bool questComplete;						// Complete quest?
	/// <summary>
	/// Holds back the potion popup while the quest popup is open; "okQuest" opens it once the quest
	/// popup is gone.
	/// </summary>
	private bool openPuPotion;						// Grading up pu after quest
	/// <summary>
	/// Reset to false in Init. It chooses between the text24 and text23 suffixes in the story
	/// popup.
	/// </summary>
	public static bool nonReadPrevStory;			// first index in story pu

	/// <summary>
	/// Built in Init, so index idx here is the same idx used for boosterTable subType and
	/// PData.BoosterLv.
	/// </summary>
	private GameObject[][] goBooster;				// Booster array about goBooster0~4 ( goBooster[subtype][booster] )
	/// <summary>
	/// False until the first buff offer appears; after that the tap handler uses
	/// Constants.buffPuCnt[1] instead of [0].
	/// </summary>
	private bool secondBuffPu;
	/// <summary>
	/// Once true, taps stop offering the buff popup. It becomes true on the second offer, or while
	/// timer 2 or 3 is running. No shown code sets it back to false.
	/// </summary>
	private bool disBuffPu;

	public GameObject go;							// Current popup instance
	public UI_Player player;
	public UI_Player playerSNS;
	public UI_Cat cat;

	public UILabel lblBallBP;						// Current BP
	public GameObject particleTouch;				// Particle instance about click bg
	public GameObject particleDrink;
	public GameObject particleBall;                 // Particle instance about click ball
	public GameObject particleDress;                // Particle instance about drating
	public GameObject puToast;

	// Bg booster
	public GameObject[] goBooster0;
	public GameObject[] goBooster1;
	public GameObject[] goBooster2;
	public GameObject[] goBooster3;
	public GameObject[] goBooster4;

	// Timer
	public UILabel[] lblTimer;
	public UISprite[] spTimer;
    
	// Main tab
	public UILabel[] lblGetBP0;
	public UILabel[] lblGetBP1;
	public UIToggle[] tgTabMain;
	public GameObject[] goAccToggle;

	// Fever
	public GameObject goMenu;
	public GameObject goFeverBanner;
	public GameObject goFeverBg;
	public UILabel lblFeverTime;

	// Aphrodite
	public GameObject goAphrodite;
	public AnimationCurve acAphrodite;
	public Transform trAphroditeEndPos;

	// Catpaw particle
	public GameObject catpawParent;

	// PuPotion
	public GameObject[] potionParent;
	public UILabel[] specialTabName;
	public UILabel[] specialTabDesc;
	public UILabel[] specialTabPrice;
	public UILabel[] specialTabPriceSale;
	public UILabel specialTabTip;
	public UILabel[] specialTablblBtn;

	// SpecialTab1
	public GameObject specialTabGoWing;
	public GameObject specialTabGoGridFree;

	// PuPotion
	public GameObject puPotion_goLv;
	public GameObject puPotion_goUp;
	public UISprite puPotion_goSign;

	public UIButton[] puShelves_btn;
	public GameObject[] puShelves_spLock;
	public UILabel[] puShelves_lblName;

	// PuQuest
	public UILabel[] puQuest_lblInfo;
	public Sprite[] puQuest_sp;
	public UI2DSprite puQuest_sp2d;

	// PuStory
	public UILabel puStory_lbl;

	// Direct
	public GameObject goExclamation;
	public GameObject[] goBtnAni;

    public Transform trCriParent;
    public GameObject criCat;

	// Scroll
	public UIScrollView[] sv;
	public UI_Package[] pkg;

	private void Start()
	{
		// Init must come first: InitUI calls UpdateBgBooster, which indexes the goBooster array
		// that Init creates.
		Init();
		InitUI();
	}

	private void Update()
	{
	}

	private void Init()
	{
		PDataBase.UpdateWealthInfo();

		// All four slots are filled here so later IsTimeOver calls never see a null entry.
		// SpecialItemTimer rebuilds only the slots whose saved seconds are positive.
		specialItemTimer = new Timer[] {
			new Timer( 0, PData.SpecialItemTimer[0] ),
			new Timer( 1, PData.SpecialItemTimer[1] ),
			new Timer( 2, PData.SpecialItemTimer[2] ),
			new Timer( 3, PData.SpecialItemTimer[3] )
		};

		// coroutine
		StartCoroutine( PlayerMent() );
		StartCoroutine( SpecialItemTimer() );
		// The cat's automatic income starts only after tutorial step 0 is cleared; otherwise
		// SetTutorialUI starts it at tutorial index 28.
		if( PDataBase.isClearTutorial[0] ) {
			StartCoroutine( GetCatpawBP() );
		}

		goBooster = new GameObject[5][] { goBooster0, goBooster1, goBooster2, goBooster3, goBooster4 };
		nonReadPrevStory = false;
		// While tutorial step 0 is not cleared, the tutorial table is loaded, every scroll view is
		// disabled and the "showhide" collider is turned off. Scrolling and that toggle stay
		// blocked until the guided steps move on.
		if( PDataBase.isClearTutorial[0] == false ) {
			XMLTableManager.tutorialTable = XMLTableManager.Load<XMLTable.TutorialTable>( null );
			foreach( var e in sv ) {
				e.enabled = false;
			}
			GameObject.Find( "showhide" ).GetComponent<BoxCollider>().enabled = false;
		}

		UIManagerBase<UIManager>.AudioPlayMusic( Constants.ingameBGM );
	}

	IEnumerator GetCatpawBP()
	{
		// Endless loop: each pass pays the cat's BP, flashes the paws, then waits TimeSecAuto
		// seconds.
		int cnt = 0;
		while( true ) {
			cnt++;

			// Range(0, 4) on integers never returns 4, so each of the four voices is equally
			// likely.
			string[] catVoices = new string[] { "cat_angry", "cat_curious", "cat_gloomy", "cat_soft" };
			// A voice plays on passes 1, 6, 11 and so on, since cnt % 5 is 1 only on those passes.
			if( cnt % 5 == 1 ) {
				UIManagerBase<UIManager>.AudioPlay( catVoices[UnityEngine.Random.Range( 0, 4 )], 0, true );
			}

			int getBP = PData.cat.GetBP;
			// Buff 0 doubles every payment and skips the crit roll. Without it, a CriProb roll can
			// double the payment and replay the crit cat effect. Example: GetBP 10 becomes 20 in
			// either case.
			if( specialItemTimer[0].IsTimeOver() == false ) {
				getBP *= 2;
			}
			else if( Lumi.IsRndTrue( PData.cat.CriProb ) ) {
				getBP *= 2;
                criCat.GetComponent<ResetToBeginningComponents>().Reset();
			}
			AddBallBP( getBP );

			// Each step restarts one paw child by turning it off and on again. With a fractional
			// PawCnt such as 2.5, i takes the values 0, 1 and 2, so three children flash, matching
			// Ceiling(2.5).
			for( int i = 0; i < PData.cat.PawCnt; i++ ) {
				UIManagerBase<UIManager>.AudioPlay( "touch_catfoot", 0, true );
				catpawParent.transform.GetChild( i ).gameObject.SetActive( false );
				catpawParent.transform.GetChild( i ).gameObject.SetActive( true );
				yield return new WaitForSeconds( 0.05f );
			}

			// Special-item paws start right after the regular ones: with PawCnt 2.5 the first one
			// is child 3. Owned items fill children 3, 4 and so on in order, each tinted with the
			// color of its item slot. The 0.05 s wait runs for every slot, owned or not.
			int pawCnt = ( int ) Math.Ceiling( PData.cat.PawCnt );
			string[] color = new string[] { "3a8eff", "ffcc04", "ff3232" };
			for( int i = 0, j = 0; i < PData.cat.specialItem.Length; i++ ) {
				if( PData.cat.specialItem[i] ) {
					UIManagerBase<UIManager>.AudioPlay( "touch_catfoot", 0, true );
					catpawParent.transform.GetChild( j + pawCnt ).gameObject.SetActive( false );
					catpawParent.transform.GetChild( j + pawCnt ).gameObject.SetActive( true );
					catpawParent.transform.GetChild( j + pawCnt ).GetComponent<UISprite>().color = Lumi.HexToColor( color[i], 255 );
					j++;
				}
				yield return new WaitForSeconds( 0.05f );
			}

			yield return new WaitForSeconds( PData.cat.TimeSecAuto );
		}
	}
	IEnumerator PlayerMent()
	{
		// One chatter line every 12 seconds: a 7 s wait, SetMent, then a 5 s wait.
		while( true ) {
			yield return new WaitForSeconds( 7f );
			player.SetMent();
			yield return new WaitForSeconds( 5f );
		}
	}

	private void UpgradeShopItem( UI_ShopUpgradeItem sui )
	{
		// Nothing happens unless CheckWealth returns S_OK for the item's price; ToastNoBP is
		// passed as its callback.
		if( WealthInfo.CheckWealth( sui.tbl.PriceInfo, true, ToastNoBP ) == Enums.ErrorCode.S_OK ) {

			// The item index comes from the GameObject name, so the name must be an integer or
			// int.Parse throws.
			int idx = int.Parse( sui.name );
			// "$value" in the popup text is replaced with the table's value before the toast is
			// shown.
			SetToast( sui.tbl.puMent.Replace( "$value", sui.tbl.value ) );

			switch( sui.mainType ) {

				// boosterTable
				case Enums.UpgradeMainType.booster:
					PData.UpgradeBooster( idx );
					// Every booster upgrade refreshes its background sprites. Index 0 also
					// refreshes the BP labels, and index 1 advances the tutorial.
					switch( idx ) {
						case 0:
							UpdateLblGetBP();
							break;
						case 1:
							UIManager.NextTutorial();
							break;
					}
					UpdateBgBooster( idx );
					break;

				// catPawTable
				case Enums.UpgradeMainType.catPaw:
					PData.cat.UpgradeCatPaw( idx );
					cat.UpdateItem();
					// Index 0 refreshes the labels and the last paw sprite. Indices 1 and 3
					// refresh only the labels. Index 4 refreshes the ball label, which shows
					// MaxBP, and advances the tutorial.
					switch( idx ) {
						case 0:
							UpdateLblGetBP();
							SetCatpawSprite();
							break;
						case 1:
						case 3:
							UpdateLblGetBP();
							break;
						case 4:
							UpdateBallBP();
							UIManager.NextTutorial();
							break;
					}
					break;

				// accessoryTable
				default:
					PData.UpgradeAccessory( idx );
					// Accessories 0 and 1 redraw the player's accessory and their own on/off
					// toggle. Accessory 2 refreshes the ball label and the cat shelf image, which
					// is chosen by AccLv[2].
					switch( idx ) {
						case 0:
							UpdateLblGetBP();
							player.SetAccessory();
							UpdateAccToggle( 0 );
							break;
						case 1:
							UpdateLblGetBP();
							player.SetAccessory();
							UpdateAccToggle( 1 );
							break;
						case 2:
							UpdateBallBP();
							UpdateCatShelf();
							break;
					}
					break;
			}
			// After any successful upgrade, the item's row and the price-button hints are
			// refreshed.
			sui.UpdateUpgradeItem();
			UIManagerBase<UIManager>.AudioPlay( "popup_mint", 0, true );
			CheckPriceBtnAni();
		}
	}

	private void SetCatpawSprite()
	{
		// Edits the last regular paw child, at Ceiling(PawCnt) - 1. A value ending in exactly .5
		// (for example 2.5, which gives child 2) gets the pink tint and 0.7 scale. Any other value
		// gets the same color with 0 instead of 255 as the HexToColor second argument, at full
		// scale.
		if( PData.cat.PawCnt % 1 == 0.5 ) {
			catpawParent.transform.GetChild( ( int ) Math.Ceiling( PData.cat.PawCnt ) - 1 ).GetComponent<UISprite>().color = Lumi.HexToColor( "ff78b4", 255 );
			catpawParent.transform.GetChild( ( int ) Math.Ceiling( PData.cat.PawCnt ) - 1 ).localScale = new Vector2( 0.7f, 0.7f );
		}
		else {
			catpawParent.transform.GetChild( ( int ) Math.Ceiling( PData.cat.PawCnt ) - 1 ).GetComponent<UISprite>().color = Lumi.HexToColor( "ff78b4", 0 );
			catpawParent.transform.GetChild( ( int ) Math.Ceiling( PData.cat.PawCnt ) - 1 ).localScale = new Vector2( 1f, 1f );
		}
	}

	// 공통
	private void UpdateLblGetBP()
	{
		// text27 is filled with the cat's interval and BP per pass, and text28 with BP per tap.
		// Every label in each array gets the same text.
		foreach( var lbl in lblGetBP0 ) {
			lbl.text = string.Format( Localization.Get( "text27" ), PData.cat.TimeSecAuto, PData.cat.GetBP );
		}
		foreach( var lbl in lblGetBP1 ) {
			lbl.text = string.Format( Localization.Get( "text28" ), PData.GetBP );
		}
	}

	private void InitBgBooster()
	{
		// Each subtype's six objects are placed at the Coord entries of that subtype's first
		// boosterTable row, so every goBoosterN needs at least six entries.
		for( int i = 0; i < 6; i++ ) {
			goBooster0[i].transform.localPosition = PData.boosterTable.Where( t => t.subType == 0 ).ElementAt( 0 ).Coord[i];
		}
		for( int i = 0; i < 6; i++ ) {
			goBooster1[i].transform.localPosition = PData.boosterTable.Where( t => t.subType == 1 ).ElementAt( 0 ).Coord[i];
		}
		for( int i = 0; i < 6; i++ ) {
			goBooster2[i].transform.localPosition = PData.boosterTable.Where( t => t.subType == 2 ).ElementAt( 0 ).Coord[i];
		}
		for( int i = 0; i < 6; i++ ) {
			goBooster3[i].transform.localPosition = PData.boosterTable.Where( t => t.subType == 3 ).ElementAt( 0 ).Coord[i];
		}
		for( int i = 0; i < 6; i++ ) {
			goBooster4[i].transform.localPosition = PData.boosterTable.Where( t => t.subType == 4 ).ElementAt( 0 ).Coord[i];
		}
		// Only boosters with level 1 or more are shown and given a sprite; the others keep their
		// scene default.
		for( int i = 0; i < 5; i++ ) {
			if( PData.BoosterLv[i] < 1 ) {
				continue;
			}
			UpdateBgBooster( i );
		}
	}

	private void UpdateBgBooster( int idx )
	{
		foreach( var cBooster in goBooster[idx] ) {
			cBooster.SetActive( true );
			
			// The sprite comes from the row whose position among that subtype's rows equals the
			// current level; level 2 takes the third row. The delay staggers the tweens by 0.2 s
			// per subtype, so subtype 3 starts after 0.6 s.
			cBooster.GetComponentInChildren<UISprite>().spriteName = PData.boosterTable.Where( t => t.subType == idx ).ElementAt( PData.BoosterLv[idx] ).nameImg;
			cBooster.GetComponentInChildren<TweenPosition>().delay = idx * 0.2f;
		}
	}

	private void InitUI()
	{
		// Set each items in each tabs 
		InitBgBooster();
		UpdateBallBP();
		UpdateCatShelf();
		SetCatpawSprite();
		UpdateLblGetBP();

		// RUN premiun
		InitSpecialTab();

		// Set name in shelves popup
		SetPuShelvesName( 0 );	

		SetWingBtnLbl();
		StartCoroutine( StartAni() );

		// tutorial
		if( PDataBase.isClearTutorial[0] == false ) {
			NGUITools.AddChild( gameObject, ( GameObject ) Resources.Load( "prefab/Panel_Tutorial" ) );
		}

		DeactPkgAllBtn();

		UpdateAccToggle( 0 );
		UpdateAccToggle( 1 );
	}

	private void SetWingBtnLbl()
	{
		string lbl = string.Empty;
		// The label names the action a click will take: wearable shows "ON", wearing shows "OFF",
		// and buyable shows nothing.
		switch( PData.WingState ) {
			case Enums.ItemState.buyable:
				lbl = string.Empty;
				break;
			case Enums.ItemState.wearable:
				lbl = "ON";
				break;
			case Enums.ItemState.wearing:
				lbl = "OFF";
				break;
		}
		GameObject.Find( "btnWing" ).GetComponentInChildren<UILabel>().text = lbl;

		DeactSpecialTabWing();
	}

	private void DeactSpecialTabWing()
	{
		// Once the wing is no longer buyable its entry is hidden and the table is repositioned so
		// the remaining entries close the gap.
		if( PData.WingState != Enums.ItemState.buyable ) {
			specialTabGoWing.SetActive( false );
			specialTabGoWing.transform.parent.GetComponent<UITable>().Reposition();

		}	
	}

	private void InitSpecialTab()
	{
		specialTabTip.text = XMLTableManager.stringTable.Single( t => t.type == (int)Enums.StringTableType.specialItem0 ).ment;

		// Name and description label i show table row i + 1, but price label i shows row i. A
		// price of "0" shows text25 instead; only row 0 gets a sale price.
		for( int i = 0; i < specialTabName.Length; i++ ) {
			specialTabName[i].text = XMLTableManager.specialItemTable[i + 1].name;
		}
		for( int i = 0; i < specialTabDesc.Length; i++ ) {
			specialTabDesc[i].text = XMLTableManager.specialItemTable[i + 1].desc;
		}
		for( int i = 0; i < specialTabPrice.Length; i++ ) {
			specialTabPrice[i].text = XMLTableManager.specialItemTable[i].price != "0" ? XMLTableManager.specialItemTable[i].price : Localization.Get( "text25" ); //"Watch AD"
		}
		specialTabPriceSale[0].text = XMLTableManager.specialItemTable[0].salePrice;

		UpdateSpecialTab0();
	}

	private void UpdateCatShelf()
	{
		// The shelf image path is built from the accessory 2 level: level 3 loads
		// "image/catshelf/prop_3".
		GameObject.Find( "spCatShelf" ).GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>( "image/catshelf/prop_" + PData.AccLv[2] );
	}

	IEnumerator StartAni()
	{
		// After 1 s the bottom bar slides in; 1 s later the menu animator runs for one more second
		// and is then stopped.
		yield return new WaitForSeconds( 1f );
		GameObject.Find( "bot" ).GetComponent<TweenPosition>().enabled = true;
		yield return new WaitForSeconds( 1f );
		GameObject.Find( "menuParent" ).GetComponent<Animator>().enabled = true;
		yield return new WaitForSeconds( 1f );
		GameObject.Find( "menuParent" ).GetComponent<Animator>().enabled = false;
	}

	private void AddBallBP( int getBP )
	{
		// Every BP gain goes through here, so the label, the cat and the price hints always follow
		// the new total.
		PData.AddBallBP( getBP );
		UpdateBallBP();

		CheckPriceBtnAni();
	}

	public void UpdateBallBP()
	{
		lblBallBP.text = PData.BallBP + " / " + PData.cat.MaxBP;
		cat.UpdateBP();
		// The full-ball particle shows while BallBP is at or above MaxBP.
		particleBall.SetActive( PData.BallBP >= PData.cat.MaxBP );
	}

	public IEnumerator ResetBallBP()
	{
		// Steps the cat's reset coroutine by hand. On each step the label shows lastBallBP scaled
		// by the "_Progress" float of ball[1]: 200 at progress 0.25 shows "50 / Max". Yielding
		// cor.Current keeps the inner coroutine's waits. At the end, UpdateBallBP shows the real
		// total after the reset.
		var cor = cat.ResetBP();
		while( cor.MoveNext() ) {
			lblBallBP.text = ( int ) ( lastBallBP * cat.ball[1].material.GetFloat( "_Progress" ) ) + " / " + PData.cat.MaxBP;
			yield return cor.Current;
		}
		UpdateBallBP();
	}

	private void CheckPriceBtnAni()
	{
		// Tabs 0 and 1 check slots lastTabMain * 5 to lastTabMain * 5 + 4 (slots 5 to 9 for tab
		// 1). A hint shows when the slot has an upgrade item, its second sprite's button is not
		// "btn_p4_7", and the price is at most wallet BP plus ball BP. The potion tab asks each
		// UI_ShopPotionItem to check itself; any other tab is left alone.
		if( lastTabMain <= 1 ) {
			for( int i = lastTabMain * 5; i < 5 + lastTabMain * 5; i++ ) {
				if( goBtnAni[i] == null ) {
					continue;
				}
				if( goBtnAni[i].GetComponentInParent<UI_ShopUpgradeItem>() && goBtnAni[i].GetComponentInParent<UI_ShopUpgradeItem>().sprite[1].GetComponent<UIButton>().normalSprite != "btn_p4_7" && ulong.Parse( goBtnAni[i].GetComponentInParent<UI_ShopUpgradeItem>().tbl.priceValue ) <= ( ulong ) ( ( long ) PDataBase.wealth[(int)WealthInfo.Type.BP].Value + PData.BallBP ) ) {
					goBtnAni[i].SetActive( true );
				}
				else {
					goBtnAni[i].SetActive( false );
				}
			}
		}
		else if( lastTabMain == (int)Enums.IngameTab.변신약 ) {
			foreach( var potionItem in FindObjectsOfType<UI_ShopPotionItem>() ) {
				potionItem.CheckPriceBtnAni();
			}
		}
	}

	// Fever
	public IEnumerator FeverAni()
	{
		// Returns at once if the fever background is already showing, so two fevers never overlap.
		// While it shows, taps pay 5x.
		if( goFeverBg.activeSelf ) {
			yield break;
		}

		UIManagerBase<UIManager>.AudioPlay( "window_knock", 0, true );
		UIManagerBase<UIManager>.AudioPlayMusic( "fever" );
		goFeverBanner.SetActive( true );
		goFeverBg.SetActive( true );
		goFeverBg.GetComponent<TweenAlpha>().Toggle();

		yield return new WaitForSeconds( 3.5f );

		// The timer starts only after the 3.5 s banner, so the full FeverTime is counted down on
		// screen.
		eventTimer = new Timer( 0, PData.FeverTime );
		lblFeverTime.transform.parent.gameObject.SetActive( true );

		while( eventTimer.IsTimeOver() == false ) {
			// The countdown shows seconds and hundredths: 4 s and 370 ms shows "4:37".
			lblFeverTime.text = eventTimer.RemainingTimeDHMSM.Seconds + ":" + ( eventTimer.RemainingTimeDHMSM.Milliseconds / 10 ).ToString( "00" );
			yield return new WaitForSeconds( 0.01f );
		}
		lblFeverTime.transform.parent.gameObject.SetActive( false );

		// The menu tweens are toggled and the background fades out. After 1 s the background is
		// hidden and the normal music comes back.
		goMenu.GetComponent<TweenRotation>().Toggle();
		goMenu.GetComponent<TweenAlpha>().Toggle();
		goFeverBg.GetComponent<TweenAlpha>().Toggle();

		yield return new WaitForSeconds( 1f );
		goFeverBg.SetActive( false );
		UIManagerBase<UIManager>.AudioPlayMusic( Constants.ingameBGM );
	}

	public void AphroditeAni()
	{
		GameObject.Find( "goAphroditeBg" ).GetComponent<TweenAlpha>().Toggle();

		// The first _AphroditeAni runs at once and then repeats every fade duration plus 0.1 s.
		// The scheduled AphroditeBgOff clears the background if the sprite is never tapped.
		eventTimer = new Timer( 0, Constants.aphroditeTimer );
		InvokeRepeating( "_AphroditeAni", 0, goAphrodite.GetComponent<TweenAlpha>().duration + 0.1f );	// alpha_Aphrodite_particle anination 다할 때까지 시간 + 0.1f
		Invoke( "AphroditeBgOff", Constants.aphroditeTimer + goAphrodite.GetComponent<TweenAlpha>().duration );	// alpha_Aphrodite_particle anination 다할 때까지 시간
	}

	private void _AphroditeAni()
	{
		// Each repeat restarts the "light" music and moves the sprite to a random spot, x from
		// -300 to 299 and y from -70 to 499 (integer ranges exclude the top).
		UIManagerBase<UIManager>.AudioPlayMusic( "light" );

		// When the timer runs out the repeats are cancelled and the normal music returns, but this
		// last call still shows and moves the sprite once more.
		if( eventTimer.IsTimeOver() ) {
			CancelInvoke( "_AphroditeAni" );
			UIManagerBase<UIManager>.AudioPlayMusic( Constants.ingameBGM );
		}

		goAphrodite.SetActive( true );
		goAphrodite.transform.localPosition = new Vector2( UnityEngine.Random.Range( -300, 300 ), UnityEngine.Random.Range( -70, 500 ) );

		// Until tutorial 3 is cleared, child 0 is shown on the sprite.
		if( PDataBase.isClearTutorial[3] == false ) {
			goAphrodite.transform.GetChild( 0 ).gameObject.SetActive( true );
		}
	}

	IEnumerator AphroditeAniEnd()
	{
		// Runs when the sprite is tapped. Tutorial 3 is cleared here, so its marker child never
		// appears again.
		if( PDataBase.isClearTutorial[3] == false ) {
			PDataBase.ClearTutorial( 3 );
			goAphrodite.transform.GetChild( 0 ).gameObject.SetActive( false );
		}

		// The fade is stopped and alpha forced to 1 so the sprite stays fully visible while it
		// flies to the end position.
		goAphrodite.GetComponent<TweenAlpha>().enabled = false;
		goAphrodite.GetComponent<UISprite>().alpha = 1;

		TweenScale.Begin( goAphrodite, 2f, new Vector2( 0.5f, 0.5f ) ).animationCurve = acAphrodite;
		TweenPosition tp = goAphrodite.AddComponent<TweenPosition>();
		tp.from = goAphrodite.transform.localPosition;
		// The target y adds the parent's local y to the end marker's own local y.
		tp.to = new Vector2( trAphroditeEndPos.localPosition.x, trAphroditeEndPos.localPosition.y + trAphroditeEndPos.parent.localPosition.y );
		tp.animationCurve = acAphrodite;
		tp.duration = 2f;
		yield return new WaitForSeconds( tp.duration );
		Destroy( tp );

		// The background is cleared now and the scheduled clear is cancelled. The sprite then
		// grows toward 20x and fades out over 2 s.
		AphroditeBgOff();
		CancelInvoke( "AphroditeBgOff" );
		TweenScale ts = goAphrodite.AddComponent<TweenScale>();
		ts.to = new Vector2( 20f, 20f );
		TweenAlpha ta = goAphrodite.AddComponent<TweenAlpha>();
		ta.to = 0;
		ta.animationCurve = acAphrodite;
		ta.duration = 2f;
		yield return new WaitForSeconds( ta.duration );
		Destroy( ts );
		Destroy( ta );
		// The scale is reset and the fade turned back on so the next event starts at normal size
		// and fades again.
		goAphrodite.transform.localScale = new Vector2( 1f, 1f );
		goAphrodite.GetComponent<TweenAlpha>().enabled = true;

		goAphrodite.SetActive( false );
		// The reward is 50 taps' worth of BP: GetBP 12 pays 600.
		int bp = PData.GetBP * 50;
		AddBallBP( bp );
		SetToast( string.Format( XMLTable.StringTable.GetMent( Enums.StringTableType.toastAphrodite ), bp ) );
		UIManagerBase<UIManager>.AudioPlay( "choice_answer", 0, true );
	}

	private void AphroditeBgOff()
	{
		TweenAlpha taBg = GameObject.Find( "goAphroditeBg" ).GetComponent<TweenAlpha>();
		// Toggles only while the background is nearly opaque, so a second call cannot fade it back
		// in.
		if( taBg.value > 0.9f ) {
			taBg.Toggle();
		}
	}

	public void AddShopPotionGridItem( int idx )
	{
		// Fills the grid of potion group idx with four items from the ShopPotionGridItem prefab.
		StartCoroutine( UIManagerBase<UIManager>.AddGridChild( potionParent[idx].GetComponentInChildren<UIGrid>(), ( GameObject ) Resources.Load( "prefab/ShopPotionGridItem" ), 4 ) );
	}

	private void UpgradePotion( UI_ShopPotionItem spi )
	{
		// The price is picked by the potion's current level: a level 0 potion uses the first
		// PriceInfo entry.
		if( WealthInfo.CheckWealth( spi.tbl.PriceInfo[PData.potion[spi.idx].Lv], true, ToastNoBP ) == Enums.ErrorCode.S_OK ) {

			int idx = int.Parse( spi.name );
			curPotion = spi.idx;
			PData.potion[curPotion].Upgrade();
			// curPotionLv keeps the level after the upgrade; "drink" later saves it to PData.
			curPotionLv = PData.potion[curPotion].Lv;
			spi.UpdateUI();
			spi.CheckPriceBtnAni();

			// When a potion of grade below 3 reaches level 3, the sibling at 1 + grade refreshes
			// its upgrade button: a grade 0 potion refreshes sibling 1.
			if( PData.potion[spi.idx].tbl.grade < 3 && PData.potion[spi.idx].Lv >= 3 ) {
				spi.transform.parent.GetChild( 1 + PData.potion[spi.idx].tbl.grade ).GetComponent<UI_ShopPotionItem>().UpdateUpgradeBtn();
			}

			// CheckQuest may open the quest popup. If it does, the potion popup waits for
			// "okQuest" through openPuPotion.
			CheckQuest( false );
			if( UIManager.IsPuName( "Panel_puQuest" ) ) {
				openPuPotion = true;
			}
			else {
				OpenPuPotion();
			}
		}
	}

	private void OpenPuPotion()
	{
		// A level 1 or lower potion opens the share popup instead of the level-up popup. Its
		// sprite is the style name, grade + 1, then "_1", and the share entry is potion0 offset by
		// curPotion.
		if( PData.potion[curPotion].Lv <= 1 ) {

			UIManager.OpenPu( "Panel_puPotionShare", "popup_new" );

			XMLTable.PotionTable t = PData.potion[curPotion].tbl;
			GameObject.Find( "puPotionShare_spPotion" ).GetComponent<UISprite>().spriteName = ( ( Enums.StyleType ) t.style ).ToString() + ( t.grade + 1 ) + "_1";
			GameObject.Find( "puPotionShare_lblDesc" ).GetComponent<UILabel>().text = "[FFFF92]" + t.name + "[-]\n" + t.desc;

			UIManager.snsShareInfo.idx = Enums.SNSShareList.potion0 + curPotion;
			UIManager.snsShareInfo.ment = string.Format( XMLTable.StringTable.GetMent( Enums.StringTableType.snsPotion ), ( ( Enums.StyleTypeKor ) t.style ).ToString(), t.Grade.ToString(), t.name );
		}
		else {
			UIManager.OpenPu( "Panel_puPotion", "popup_levelup" );
			StartCoroutine( PuPotionUpgradeAni( PData.potion[curPotion].Lv ) );
		}
	}

	private IEnumerator PuPotionUpgradeAni( int lv, bool lvup = true )
	{
		// GameObject.Find only returns active objects, so the potion popup must already be open.
		var tbl = PData.potion[curPotion].tbl;
		GameObject.Find( "puPotion_spPotion" ).GetComponent<UISprite>().spriteName = ( ( Enums.StyleType ) tbl.style ).ToString() + ( tbl.grade + 1 ) + "_" + lv;
		GameObject.Find( "puPotion_lblName" ).GetComponent<UILabel>().text = tbl.name;
		GameObject.Find( "puPotion_lblGrade" ).GetComponent<UILabel>().text = ( ( Enums.GradeType ) tbl.grade ).ToString();
		GameObject.Find( "puPotion_lblLv" ).GetComponent<UILabel>().text = "LV." + lv;
		GameObject.Find( "puPotion_lblDesc" ).GetComponent<UILabel>().text = tbl.desc;
		puPotion_goSign.spriteName = "popup_p4_3_txtbox" + ( tbl.grade + 1 );
		// With lvup, the "up" marker shows for 1 s before the level badge "image_lv_" + lv
		// appears. Shelves previews pass false and hide both.
		if( lvup ) {
			puPotion_goLv.SetActive( false );
			puPotion_goUp.SetActive( true );
			yield return new WaitForSeconds( 1f );
			puPotion_goLv.SetActive( true );
			puPotion_goLv.GetComponent<UISprite>().spriteName = "image_lv_" + lv;
		}
		else {
			puPotion_goLv.SetActive( false );
			puPotion_goUp.SetActive( false );
		}
	}

	// Check quest by UI_Potion
	private void CheckQuest( bool isQuestBtn = true )
	{
		// Once QuestIdx is past the end of the table, nothing happens.
		if( PData.QuestIdx >= XMLTableManager.questTable.Length ) {
			return;
		}

		// A negative QuestIdx means quests have not started, so the table index is clamped to 0.
		// Quests start only when potion 0 is exactly level 3; QuestIdx becomes 0 and the intro
		// popup (type 0) opens.
		var t = XMLTableManager.questTable[Math.Max( 0, PData.QuestIdx )];
		if( PData.QuestIdx < 0 && PData.potion[0].Lv == 3 ) {
			PData.QuestIdx = 0;
			OpenPuQuest( 0 );
		}
		else if( PData.potion[t.value1].Lv >= t.value1_detail && PData.QuestIdx >= 0 ) {
			questComplete = true;
			OpenPuQuest( 1 );
		}
		else {
			if( isQuestBtn ) {
				OpenPuQuest( 0 );
			}
		}
	}

	// Popup about quest
	private void OpenPuQuest( int type = 1 )
	{
		// Type 0 shows the current quest with title "popup_p0_2_1"; type 1 shows completion with
		// "popup_p0_2_3". QuestIdx must already be a valid table index.
		go = UIManager.OpenPu( "Panel_puQuest", "popup_blue" );
		XMLTable.QuestTable t = XMLTableManager.questTable[PData.QuestIdx];
		puQuest_lblInfo[0].text = t.Desc[type];
		puQuest_lblInfo[1].text = "x" + t.reward;
		go.GetComponentInChildren<UI_Cat>().SetMent( t.ment );
		puQuest_sp2d.sprite2D = puQuest_sp[type];

		UISprite spTitle = puQuest_sp2d.transform.FindChild( "title" ).GetComponent<UISprite>();
		spTitle.spriteName = type == 0 ? "popup_p0_2_1" : "popup_p0_2_3";
		spTitle.MakePixelPerfect();
	}

	// Set name in shelves popup
	private void SetPuShelvesName( int style )
	{
		curTabShelves = style;

		// Four potions per style, three levels each; button i * 3 + j stands for level j + 1 of
		// potion style * 4 + i. With style 1, i = 2 is potion 6; at Lv 2, levels 1 and 2 unlock
		// and level 3 stays locked.
		for( int i = 0; i < 4; i++ ) {
			puShelves_lblName[i].text = XMLTableManager.potionTable[style * 4 + i].name;
			for( int j = 0; j < 3; j++ ) {
				if( PData.potion[style * 4 + i].Lv > j ) {
					puShelves_spLock[i * 3 + j].SetActive( false );
					puShelves_btn[i * 3 + j].GetComponent<BoxCollider>().enabled = true;
					puShelves_btn[i * 3 + j].SetState( UIButtonColor.State.Normal, true );
				}
				else {
					puShelves_spLock[i * 3 + j].SetActive( true );
					puShelves_btn[i * 3 + j].GetComponent<BoxCollider>().enabled = false;
					puShelves_btn[i * 3 + j].SetState( UIButtonColor.State.Disabled, true );
				}

				// The sprite name is the style name, i + 1, "_", then j + 1.
				puShelves_btn[i * 3 + j].normalSprite = ( ( Enums.StyleType ) style ) + ( i + 1 ).ToString() + "_" + ( j + 1 );
			}
		}
	}

	private void UpdateSpecialTab0()
	{
		// Each owned item's button (i + 1) shows text26 and loses its collider. Button 0 is grayed
		// and disabled as soon as any item is owned.
		for( int i = 0; i < PData.cat.specialItem.Length; i++ ) {
			if( PData.cat.specialItem[i] == true ) {
				specialTablblBtn[i + 1].text = Localization.Get( "text26" ); //"Buy"
				specialTablblBtn[i + 1].transform.parent.GetComponent<BoxCollider>().enabled = false;

				specialTablblBtn[0].text = Localization.Get( "text26" ); //"Buy"
				specialTablblBtn[0].transform.localPosition = new Vector2( 0f, 3f );
				specialTablblBtn[0].transform.parent.GetComponent<BoxCollider>().enabled = false;
				specialTablblBtn[0].transform.parent.GetComponent<UIButton>().SetState( UIButtonColor.State.Disabled, true );
				specialTablblBtn[0].transform.parent.GetChild( 0 ).gameObject.SetActive( false );
			}
		}
	}

	private void CloseSpecial()
	{
		// Returns to lastTabMain, which never holds a tab above 3.
		curTabMain = lastTabMain;
		tgTabMain[curTabMain].value = true;
	}

	private IEnumerator SpecialItemTimer()
	{
		// Rebuilds only the slots with positive saved seconds, keeping the slots set in Init for
		// the rest.
		for( int i = 0; i < 4; i++ ) {
			if( PData.SpecialItemTimer[i] > 0 ) {
				specialItemTimer[i] = new Timer( i, PData.SpecialItemTimer[i] );
			}
		}

		// Returns at once if either buff button's sprite already has its "on" name.
		if( spTimer[0].spriteName == "buff_p4_1_on" || spTimer[1].spriteName == "buff_p4_2_on" ) {
			yield break;
		}

		// Ticks once per second while buff 0 or buff 1 is running.
		while( specialItemTimer[0].IsTimeOver() == false || specialItemTimer[1].IsTimeOver() == false ) {
			if( specialItemTimer[0].IsTimeOver() == false ) {
				TimeSpan remainTime = specialItemTimer[0].RemainingTimeHMS;
				// Saves the remaining time once it has fallen at least 5 s below the saved value:
				// saved 600 and remaining 594 saves 594, together with timer 2's remaining time
				// while it runs.
				if( remainTime.TotalSeconds <= PData.SpecialItemTimer[0] - 5 ) { // dbg : 5s
					PData.SetSpecialItemTimer( 0, ( int ) specialItemTimer[0].RemainingTimeHMS.TotalSeconds );
					if( specialItemTimer[2].IsTimeOver() == false ) {
						PData.SetSpecialItemTimer( 2, ( int ) specialItemTimer[2].RemainingTimeHMS.TotalSeconds );
					}
				}
			}
			if( specialItemTimer[1].IsTimeOver() == false ) {
				TimeSpan remainTime = specialItemTimer[1].RemainingTimeHMS;
				if( remainTime.TotalSeconds <= PData.SpecialItemTimer[1] - 5 ) { // dbg : 5s
					PData.SetSpecialItemTimer( 1, ( int ) specialItemTimer[1].RemainingTimeHMS.TotalSeconds );
					if( specialItemTimer[3].IsTimeOver() == false ) {
						PData.SetSpecialItemTimer( 3, ( int ) specialItemTimer[3].RemainingTimeHMS.TotalSeconds );
					}
				}
			}

			// While buff 0 runs its button shows "on" and its remaining time; timer 2 is drawn
			// locked while it runs and unlocked otherwise. Buff 1 and timer 3 follow the same
			// pattern.
			if( specialItemTimer[0].IsTimeOver() == false ) {
				spTimer[0].GetComponent<UIButton>().normalSprite = "buff_p4_1_on";
				lblTimer[0].text = specialItemTimer[0].RemainingTimeHMS2String;
				if ( specialItemTimer[2].IsTimeOver() == false ) {
					UpdateTimerUI( specialItemTimer[2], spTimer[2], lblTimer[2], true );
					disBuffPu = true;
				}
				else {
					UpdateTimerUI( specialItemTimer[2], spTimer[2], lblTimer[2], false );
				}
			}
			if( specialItemTimer[1].IsTimeOver() == false ) {
				spTimer[1].GetComponent<UIButton>().normalSprite = "buff_p4_2_on";
				lblTimer[1].text = specialItemTimer[1].RemainingTimeHMS2String;
				if( specialItemTimer[3].IsTimeOver() == false ) {
					UpdateTimerUI( specialItemTimer[3], spTimer[3], lblTimer[3], true );
					disBuffPu = true;
				}
				else {
					UpdateTimerUI( specialItemTimer[3], spTimer[3], lblTimer[3], false );
				}
			}

			yield return new WaitForSeconds( 1f );
		}

		// Once a buff has ended its saved time is zeroed, its button goes back to the off sprite
		// and its paired timer is unlocked.
		if( specialItemTimer[0].IsTimeOver() ) {
			PData.SetSpecialItemTimer( 0, 0 );
			spTimer[0].GetComponent<UIButton>().normalSprite = "buff_p4_1";
			UpdateTimerUI( specialItemTimer[2], spTimer[2], lblTimer[2], false );
		}
		if( specialItemTimer[1].IsTimeOver() ) {
			PData.SetSpecialItemTimer( 1, 0 );
			spTimer[1].GetComponent<UIButton>().normalSprite = "buff_p4_2";
			UpdateTimerUI( specialItemTimer[3], spTimer[3], lblTimer[3], false );
		}
	}

	private void UpdateTimerUI( Timer timer, UISprite sp, UILabel lbl, bool on )
	{
		// On: the remaining time is shown, the collider is disabled and the lock sprites are set,
		// with child 2 hidden. Off: text25 is shown, the collider is enabled, the normal sprites
		// are set and child 2 is shown.
		if( on ) {
			lbl.text = timer.RemainingTimeMS;
			sp.GetComponent<BoxCollider>().enabled = false;
			sp.spriteName = "btn_p0_6_lock";
			sp.transform.GetChild( 0 ).GetComponent<UISprite>().spriteName = "btn_p0_6_lock_pricetag";
			sp.transform.GetChild( 2 ).gameObject.SetActive( false );
		}
		else {
			lbl.text = Localization.Get( "text25" );
			sp.GetComponent<BoxCollider>().enabled = true;
			sp.spriteName = "btn_p0_2";
			sp.GetComponent<UIButton>().normalSprite = "btn_p0_2";
			sp.transform.GetChild( 0 ).GetComponent<UISprite>().spriteName = "btn_p0_1_pricetag";
			sp.transform.GetChild( 2 ).gameObject.SetActive( true );
		}
	}

	private void OpenIntendBuffPu()
	{
		// No buff offer during the first tutorial.
		if( PDataBase.isClearTutorial[0] == false ) {
			return;
		}

		GameObject.Find( "Panel_puIntendBuff" ).transform.GetChild( 0 ).gameObject.SetActive( true );
		UIManagerBase<UIManager>.AudioPlay( Constants.mainSFXPu, 0f, true );

		// The first offer sets secondBuffPu and the second sets disBuffPu, so taps offer the popup
		// at most twice per scene.
		if( secondBuffPu == false ) {
			secondBuffPu = true;
		}
		else {
			disBuffPu = true;
		}
	}

	private IEnumerator OpenPuStory()
	{
		// Input is blocked during the 1 s wait. The story popup opens only if the story for the
		// current style and StoryParse(grade, Lv) is not marked read.
		yield return StartCoroutine( AniDrink() );
		if( PDataBase.isClearTutorial[0] && PDataBase.storyState[PData.CurPotionData.tbl.style, PData.StoryParse( PData.CurPotionData.tbl.grade, PData.CurPotionData.Lv )] != (int)Enums.StoryState.read ) {
			UIManagerBase<UIManager>.CameraInput( false );
			yield return new WaitForSeconds( 1f );
			UI_Mask4Boy ui = UIManager.OpenPu( "Panel_puStory", "popup_levelup" ).GetComponentInChildren<UI_Mask4Boy>();
			ui.SetBoy( PData.CurPotionData.tbl.style );
			ui.SetMent( PData.boy[PData.CurPotionData.tbl.style].choiceMent );
			puStory_lbl.text = string.Format( Localization.Get( "text22" ), ( Enums.ChrList ) PData.CurPotionData.tbl.style ) + ( nonReadPrevStory == false ? Localization.Get( "text24" ) : Localization.Get( "text23" ) );
			UIManagerBase<UIManager>.CameraInput( true );
		}
	}

	private IEnumerator AniDrink()
	{
		// Input is off for the 4 s drink particle. Then the white child is shown, the player's
		// parts are set with (-2, 0), and input is turned back on.
		UIManagerBase<UIManager>.CameraInput( false );
		UIManagerBase<UIManager>.AudioPlay( "after_drink", 0, true );
		particleDrink.SetActive( true );
		yield return new WaitForSeconds( 4f );

		GameObject.Find( "goWhite" ).transform.GetChild( 0 ).gameObject.SetActive( true );
		player.SetParts( -2, 0 );
		particleDrink.SetActive( false );
		UIManagerBase<UIManager>.CameraInput( true );
	}

	private void SetToast( string s )
	{
		puToast.SetActive( true );
		puToast.GetComponentInChildren<UILabel>().text = s;
	}

	private void ToastNoBP( System.Object o )
	{
		// Failure callback for CheckWealth. On the 장신구 tab it opens a two-button popup with text34
		// that leads to OpenChargePu; on other tabs it shows the text32 toast.
		if( curTabMain == (int)Enums.IngameTab.장신구 ) {
			PrinoToSingletonGameObject<UIFramework>.Instance.OpenPopup( Localization.Get( "text34" ), null, UIFramework.ButtonType.two, UIManager.OpenChargePu , null, false );
		}
		else {
			SetToast( Localization.Get("text32") );
		}
	}

	public void SetTutorialUI()
	{
		// Step 28 starts the cat income that Init skipped. Steps 66 and 67 switch main tabs, and
		// step 68 selects the group-3 toggle named "tab1".
		switch( UI_Tutorial.idx ) {
			case 28:
				StartCoroutine( GetCatpawBP() );
				break;
			case 66:
				tgTabMain[(int)Enums.IngameTab.장신구].value = true;
				break;
			case 67:
				tgTabMain[(int)Enums.IngameTab.특별상점].value = true;
				UIManager.SetActiveOfferwallBtn();
				break;
			case 68:
				foreach( var tgl in UIToggle.list ) {
					print( tgl );
					if( tgl.group == 3 && tgl.name == "tab1" ) {
						tgl.value = true;
						break;
					}
				}
				break;
		}
	}

	private void OpenSnsShare()
	{
		// The SNS player copy is refreshed before it is shown in the share popup.
		playerSNS.UpdateDress();
		playerSNS.gameObject.SetActive( true );

		UIManager.OpenPu( "Panel_snsShare", "change_look" );

		GameObject.Find( "snsShareMent" ).GetComponent<UILabel>().text = Localization.Get( "text5" ); // "When you buy a Special dress, you >get<... ";

		UIManager.snsShareInfo.idx = Enums.SNSShareList.pDress_special;
		UIManager.snsShareInfo.ment = XMLTable.StringTable.GetMent( Enums.StringTableType.snsSDress );
	}

	public void BuyPkg( int idx )
	{
		// Gem rentals show the toast from specialItemTable row idx + 8. Every purchase ends by
		// refreshing the wing button label and the special tab's wing entry.
		switch( idx ) {
			case (int)Enums.SKU.rental_gem_5500:
			case (int)Enums.SKU.rental_gem_11000:
			case (int)Enums.SKU.rental_gem_33000:
			case (int)Enums.SKU.rental_gem_77000:
			case (int)Enums.SKU.rental_gem_165000:
				SetToast( XMLTableManager.specialItemTable[idx + 8].puMent );
				break;
			case (int)Enums.SKU.hero_catfoot3:
				UpdateSpecialTab0();
				UpdateLblGetBP();
				SetToast( XMLTableManager.specialItemTable[0].puMent );
				break;
			case (int)Enums.SKU.rental_package_witch:
				// The witch package sets dress 16, refreshes its package panel, opens the share
				// popup and hides the all-package button.
				PData.CurDress = 16;
				player.UpdateDress();
				pkg[0].CheckPkg();
				OpenSnsShare();
                DeactPkgAllBtn();

				break;
			case (int)Enums.SKU.rental_package_bigcat:
				pkg[1].CheckPkg();
				break;
			case (int)Enums.SKU.rental_package_minicat:
				pkg[2].CheckPkg();
				break;
			case (int)Enums.SKU.rental_package_confession:
				pkg[3].CheckPkg();
				break;
		}
		SetWingBtnLbl();
	}

	private static void DeactPkgAllBtn()
	{
		// GameObject.Find needs "puPkgAll" to be active to find it, so this works only while it is
		// still shown.
		if( PDataBase.buyPkg[0] ) {
			GameObject.Find( "puPkgAll" ).SetActive( false );
		}
	}



	public void VideoAd( int idx )
	{
		// Restarts SpecialItemTimer so a newly granted timer gets picked up.
		SetToast( XMLTableManager.specialItemTable[idx].puMent );
		StartCoroutine( SpecialItemTimer() );
	}

	private void UpdateAccToggle( int idx )
	{
		// The sprite names the action: "btn_p4_on" while the accessory is off, "btn_p4_off" while
		// it is on. The toggle shows only once the accessory's level is above 0.
		goAccToggle[idx].GetComponent<UIButton>().normalSprite = "btn_p4_" + ( PData.accOn[idx] == false ? "on" : "off" );
		goAccToggle[idx].SetActive( PData.AccLv[idx] > 0 );
	}

	public void OnClick( GameObject gui )
	{
		// Clicks the tutorial does not allow are dropped first. Exact names are matched before the
		// "tab", "timer" and "accToggle" substring checks at the end.
		if( UIManager.IsTutorialBtn( gui.name ) == false ) {
			return;
		}

		if( gui.name == "back" ) {
			// On the 특별상점 tab, back returns to the last main tab instead of leaving the scene.
			if( curTabMain == (int)Enums.IngameTab.특별상점 ) {
				CloseSpecial();
				return;
			}
			UIManager.LoadLevel( BCSceneManager.ACTION.ACTION_POP );
		}
		else if( gui.name == "touch" ) {
			// Every tap adds a particle child to this object, and taps are ignored while it holds
			// 14 or more children.
			if( gui.transform.childCount >= 14 ) {	// 4_HelpMe
				return;
			}

			// Event ani
			if( goFeverBg.activeSelf == false && goAphrodite.activeSelf == false ) {
				touchCnt++;
				if( PDataBase.isClearTutorial[1] == false && touchCnt % 10 == 0 ) {
					PDataBase.ClearTutorial( 1 );
					StartCoroutine( FeverAni() );
				}
				else if( PDataBase.isClearTutorial[2] == false && touchCnt % 100 == 0 ) {
					PDataBase.ClearTutorial( 2 );
					AphroditeAni();
				}

				// Only the first matching multiple counts, in this order: ad popup, then Aphrodite
				// (EventProb[1]), then fever (EventProb[0]), then the buff offer. A count that is
				// a multiple of both ADRegenCnt and eventCnt[0] gives only the ad popup.
				if( touchCnt % Constants.ADRegenCnt == 0 ) {
					if( Constants.VideoAD ) {
						UIManager.OpenPu( "Panel_feverAD" );
					}
				}
				else if( touchCnt % Constants.eventCnt[0] == 0 ) {
					if( Lumi.IsRndTrue( PData.EventProb[1] ) ) {
							AphroditeAni();
					}
				}
				else if( touchCnt % Constants.eventCnt[1] == 0 ) {
					if( Lumi.IsRndTrue( PData.EventProb[0] ) ) {
							StartCoroutine( FeverAni() );
					}
				}
				else if( disBuffPu == false ) {
						if( touchCnt % Constants.buffPuCnt[( secondBuffPu == false ? 0 : 1 )] == 0 ) { 
							OpenIntendBuffPu();
						}
				}
			}

			// Multipliers never stack: fever pays 5x, otherwise buff 1 pays 2x, otherwise a crit
			// roll pays 2x. GetBP 8 during fever pays 40.
			int getBP = PData.GetBP;
			if( goFeverBg.activeSelf ) {
				getBP *= 5;
			}
			else if( specialItemTimer[1].IsTimeOver() == false ) {
				getBP *= 2;
            }
			else if (Lumi.IsRndTrue(PData.CriProb)) {
				getBP *= 2;
                trCriParent.GetChild(0).GetComponent<ResetToBeginningComponents>().Reset();
			}
			AddBallBP( getBP );

			if( PData.BallBP >= PData.cat.MaxBP ) {
				cat.SetFace( "cat_face1" );
			}
			else {
				cat.SetFace( "cat_face0" );
			}

           	// Restarts the scale tween on every booster object, hidden ones included.
           	foreach( var boosterGroup in goBooster ) {
				foreach( var booster in boosterGroup ) {
					booster.GetComponentInChildren<TweenScale>().enabled = true;
				}
			}

			player.GetComponent<Animator>().PlayInFixedTime( "girlAnimation" );

			GameObject goParticle = NGUITools.AddChild( gui, particleTouch );
			// The particle lands at a random spot inside the touch widget. The lower y bound is
			// raised by 300 while "bot" sits at y -348 or higher: a height of 1000 gives y from
			// -200 to 500 instead of -500 to 500.
			goParticle.transform.localPosition = new Vector2( UnityEngine.Random.Range( gui.GetComponent<UIWidget>().localSize.x / -2f, gui.GetComponent<UIWidget>().localSize.x / 2f ), UnityEngine.Random.Range( gui.GetComponent<UIWidget>().localSize.y / -2f + ( GameObject.Find( "bot" ).transform.localPosition.y >= -348f ? 300 : 0 ), gui.GetComponent<UIWidget>().localSize.y / 2f ) );
			

			UIManagerBase<UIManager>.AudioPlay( "touch_hand", 0, true );
			UIManager.NextTutorial();
		}
		else if( gui.name == "ball" ) {
			// The total is captured before PData resets it, so the label can count down from it.
			lastBallBP = PData.BallBP;
			PData.ResetBallBP();
			StartCoroutine( ResetBallBP() );
			cat.SetFace( "cat_face0" );

			UIManagerBase<UIManager>.AudioPlay( "touch_bead", 0, true );
			UIManager.NextTutorial();
		}
		else if( gui.name == "lobby" ) {
			UIManager.LoadLevel( BCSceneManager.ACTION.ACTION_REPLACE, UIManager.Scene.lobby );
		}
		else if( gui.name == "lobbyDirect" ) {
			UIManager.ClosePu();
			UIManager.LoadLevel( BCSceneManager.ACTION.ACTION_REPLACE, UIManager.Scene.lobby );
			// directIdx is a static that the lobby scene reads; here it is the current potion's
			// style.
			Scene_lobby.directIdx = PData.CurPotionData.tbl.style;
		}
		else if( gui.name == "shelves" ) {
			UIManager.OpenPu( "Panel_puShelves", "popup_glass" );
			SetPuShelvesName( idxLastShelves );
		}
		else if( gui.name == "album" ) {
			UIManager.LoadLevel( BCSceneManager.ACTION.ACTION_PUSH, UIManager.Scene.album );
		}

		// Upgrade item
		else if( gui.name == "upgrade" ) {
			// Tabs 0 and 1 and the 장신구 tab upgrade shop items; the 변신약 tab upgrades potions.
			if( curTabMain <= 1 || curTabMain == (int)Enums.IngameTab.장신구 ) {
				UpgradeShopItem( gui.GetComponentInParent<UI_ShopUpgradeItem>() );
			}
			else if( curTabMain == (int)Enums.IngameTab.변신약 ) {
				UpgradePotion( gui.GetComponentInParent<UI_ShopPotionItem>() );
				UIManager.NextTutorial();
			}

		}

		// Fever
		else if( gui.name == "aphrodite" ) {
			// Taps are ignored once the repeats have stopped, either because time ran out or
			// because the sprite was already tapped.
			if( IsInvoking( "_AphroditeAni" ) == false ) {
				return;
			}

			CancelInvoke( "_AphroditeAni" );
			UIManagerBase<UIManager>.AudioPlayMusic( Constants.ingameBGM );
			StartCoroutine( AphroditeAniEnd() );
		}

		// Main set
		else if( gui.name == "drink" ) {

			// The chosen potion and level are saved first. If the shelves popup is still open
			// under it, both popups close and only the drink animation plays; otherwise the drink
			// may lead to a story.
			PData.CurPotion = curPotion;
			PData.CurPotionLv = curPotionLv;
			UI_Top.UpdateInfo();
			UIManager.ClosePu();

			if( UIManager.IsPuName( "Panel_puShelves" ) ) {
				UIManager.ClosePu();
				StartCoroutine( AniDrink() );
			}
			else{
			    StartCoroutine( OpenPuStory() );
			}

			UIManager.NextTutorial();
		}

		// Buy item
		else if( gui.name == "puBuyItem" ) {
			// The parent's name is the table row. Type 0 shows icon "item_p_" + idx, type 1
			// "item_s_" + (idx - 3), and type 3 "image_bp_" + (idx - 12); the third argument is
			// false only for row 13.
			idxSpecialItem = int.Parse( gui.transform.parent.name );
			var t = XMLTableManager.specialItemTable[idxSpecialItem];
			if( WealthInfo.CheckWealth( new WealthInfo( WealthInfo.Type.cash, t.Price ), false, null ) == Enums.ErrorCode.S_OK ) {
				var puGo = UIManager.OpenPu( "Panel_puBuyItem" );
				if( t.type == 0 ) {
					puGo.GetComponent<UI_PuBuyItem>().SetInfo( "item_p_" + t.idx, t.name );
				}
				else if( t.type == 1 ) {
					puGo.GetComponent<UI_PuBuyItem>().SetInfo( "item_s_" + ( t.idx - 3 ), t.name );
				}
				else if( t.type == 3 ) {
					puGo.GetComponent<UI_PuBuyItem>().SetInfo( "image_bp_" + ( t.idx - 12 ), t.name, ( t.idx == 13 ? false : true ) );
				}

			}
			else {
				PrinoToSingletonGameObject<UIFramework>.Instance.OpenPopup( Localization.Get( "text34" ), null, UIFramework.ButtonType.two, UIManager.OpenChargePu, null, false );
			}
		}
		else if( gui.name == "buyItem" ) {
			// Works on the row picked by the earlier "puBuyItem". Type 0 refreshes the special tab
			// and labels, type 1 restarts the timer coroutine, and type 3 adds Value[0] BP.
			WealthInfo.CheckWealth( new WealthInfo( WealthInfo.Type.cash, XMLTableManager.specialItemTable[idxSpecialItem].Price ), true, null );
			PData.BuySpecialItem( idxSpecialItem );

			var t = XMLTableManager.specialItemTable[idxSpecialItem];
			switch( t.type ) {
				case 0:
					UpdateSpecialTab0();
					UpdateLblGetBP();
					SetToast( t.puMent );
					break;
				case 1:
					StartCoroutine( SpecialItemTimer() );
					SetToast( t.puMent );
					break;
				case 3:
					PDataBase.AddWealth( ( ulong ) t.Value[0], WealthInfo.Type.BP );
					SetToast( t.puMent );
					break;
			}
			UIManager.ClosePu();
		}
		else if( gui.name == "closeSpecial" ) {
			CloseSpecial();
			UIManager.NextTutorial();
		}

		// quest
		else if( gui.name == "quest" ) {
			CheckQuest();
		}
		else if( gui.name == "okQuest" ) {
			UIManager.ClosePu();

			// After a completion, the cash reward is paid and QuestIdx advances. Past the last
			// quest, the cat's quest marker is refreshed and the method returns; otherwise the
			// next quest opens as type 0.
			if( questComplete == true ) {
				PDataBase.AddWealth( ( ulong ) XMLTableManager.questTable[PData.QuestIdx].Reward, WealthInfo.Type.cash );
				PData.QuestIdx++;
				if( PData.QuestIdx >= XMLTableManager.questTable.Length ) {
					cat.SetActiveQuest();
					return;
				}
				OpenPuQuest( 0 );
				questComplete = false;
			}
			else {
				// Rechecks the quest, which may reopen the popup as a completion. A held-back
				// potion popup opens only if no quest popup came back.
				CheckQuest( false );
				if( openPuPotion == true && UIManager.IsPuName( "Panel_puQuest" ) == false ) {
					openPuPotion = false;
					OpenPuPotion();
				}
			}

			cat.SetActiveQuest();
		}

		else if( gui.name == "puPotion" ) {
			// Button k = i * 3 + j maps to potion curTabShelves * 4 + k / 3 at level k % 3 + 1:
			// style 1, k = 7 gives potion 6 at level 2. The popup shows this as a preview, without
			// the level-up animation.
			curPotion = curTabShelves * 4 + int.Parse( gui.transform.parent.name ) / 3;
			curPotionLv = ( int.Parse( gui.transform.parent.name ) % 3 ) + 1;
			UIManager.OpenPu( "Panel_puPotion" );
			StartCoroutine( PuPotionUpgradeAni( ( int.Parse( gui.transform.parent.name ) % 3 ) + 1, false ) );
		}

		// Direct
		else if( gui.name == "closeDirect" ) {
			UIManager.ClosePu();
			goExclamation.SetActive( true );
		}

		// Special
		else if( gui.name == "btnWing" ) {
			// Buyable opens the purchase popup; otherwise each click switches between wearing and
			// wearable, and only putting the wing on plays the dress effect.
			switch( PData.WingState ) {
				case Enums.ItemState.buyable:
					UIManager.OpenPu( "Panel_puWing" );
					break;

				case Enums.ItemState.wearable:
					PData.WingState = Enums.ItemState.wearing;
					player.SetWing();
					gui.GetComponentInChildren<UILabel>().text = "OFF";
					UIManager.PlayDressSoundParticle( particleDress );
					break;

				case Enums.ItemState.wearing:
					PData.WingState = Enums.ItemState.wearable;
					player.SetWing();
					gui.GetComponentInChildren<UILabel>().text = "ON";
					break;
			}
		}

		// Pkg
		else if( gui.name == "puPkgAll" ) {
			// Opens the 특별상점 tab and selects its group-3 toggle named "tab0".
			tgTabMain[(int)Enums.IngameTab.특별상점].value = true;
			foreach( var tgl in UIToggle.list ) {
				if( tgl.group == 3 && tgl.name == "tab0" ) {
					tgl.value = true;
					break;
				}
			}
			UIManager.SetActiveOfferwallBtn();
		}

		// Go BuffPu
		else if( gui.name == "goBuffTab" ) {
			tgTabMain[(int)Enums.IngameTab.특별상점].value = true;
			foreach( var tgl in UIToggle.list ) {
				if( tgl.group == 3 && tgl.name == "tab1" ) {
					tgl.value = true;
					break;
				}
			}
			UIManager.SetActiveOfferwallBtn();
		}

		else if( gui.name.Contains( "tab" ) ) {
			// During tutorial steps 43 to 46 and 52, any toggle outside group 2 is ignored. The
			// not-cleared check binds only to step 43, because && binds tighter than ||.
			if( PDataBase.isClearTutorial[0] == false && UI_Tutorial.idx == 43 && gui.GetComponent<UIToggle>().group != 2 ||
				UI_Tutorial.idx == 44 && gui.GetComponent<UIToggle>().group != 2 ||
				UI_Tutorial.idx == 45 && gui.GetComponent<UIToggle>().group != 2 ||
				UI_Tutorial.idx == 46 && gui.GetComponent<UIToggle>().group != 2 ||
				UI_Tutorial.idx == 52 && gui.GetComponent<UIToggle>().group != 2 ) {
				return;
			}

			// group
			if( gui.GetComponent<UIToggle>().group == 1 ) {
				// Group 1 holds the main tabs. The index is whatever Lumi.StringRemove0UptoWord
				// returns for the name. Tabs above 3 change curTabMain but not lastTabMain, and
				// the 변신약 tab fills potion grid 0.
				int idx = Lumi.StringRemove0UptoWord( gui.name, "tab" );
				if( idx <= 3 ) {	// dbg : remove tab 4, 5
					lastTabMain = idx;
				}
				curTabMain = idx;
				if( curTabMain == (int)Enums.IngameTab.변신약 ) {
					AddShopPotionGridItem( 0 );
				}
			}
			else if( gui.GetComponent<UIToggle>().group == 2 ) {
				// Group 2 fills the potion grid for the sub-tab with that index.
				AddShopPotionGridItem( Lumi.StringRemove0UptoWord( gui.name, "tab" ) );
			}
			else if( gui.GetComponent<UIToggle>().group == 3 ) {
				// Group 3 switches special sub-tabs; the tip comes from string type specialItem0 +
				// idx, and Single throws unless exactly one row matches.
				int idx = Lumi.StringRemove0UptoWord( gui.name, "tab" );
				switch( idx ) {
					case 0:
						UpdateSpecialTab0();
						break;
				}
				specialTabTip.text = XMLTableManager.stringTable.Single( t => t.type == (int)Enums.StringTableType.specialItem0 + idx ).ment;
			}
			else if( gui.GetComponent<UIToggle>().group == 4 ) {
				// Group 4 switches the shelves style and replays the sign animation.
				idxLastShelves = Lumi.StringRemove0UptoWord( gui.name, "tab" );
				SetPuShelvesName( idxLastShelves );
				GameObject.Find( "Grid sign" ).GetComponent<Animator>().PlayInFixedTime( "shelvesAnimation" );
			}
			UIManager.NextTutorial();
			// Set after any toggle that got past the tutorial filter.
			UI_Tutorial.flag4toggle = true;
		}
		else if( gui.name.Contains( "timer" ) ) {
			int idx = Lumi.StringRemove0UptoWord( gui.name, "timer" );
			// Shows the label panel of the clicked timer.
			lblTimer[idx].transform.parent.gameObject.SetActive( true );
		}
		else if( gui.name.Contains( "accToggle" ) ) {
			int idx = Lumi.StringRemove0UptoWord( gui.name, "accToggle" );
			// Only owned accessories switch. The dress sound and particle play only when the
			// accessory turns on.
			if( PData.AccLv[idx] > 0 ) {
				PData.ToggleAccState( idx );
				player.SetAccessory();
				UpdateAccToggle( idx );
                if (PData.accOn[idx]) {
					UIManager.PlayDressSoundParticle( particleDress );
				}
			}
		}
	}

	private void OnDragOver( GameObject gui )
	{
		// Logs the name of each object dragged over.
		Debug.Log( "gui.name : " + gui.name );
	}
}
