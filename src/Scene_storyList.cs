/*
 * Drives the story-list screen for one character. On start it refreshes wealth, reads the current
 * character from PData and unlocks date pages whose earlier pages are open. It then fills the
 * profile panel and the date buttons, and shows any one-shot popup flagged by the static fields.
 * Clicks arrive through OnClick, which dispatches on the clicked object's name. Some buttons only
 * open a popup, and the popup's own button later reads episodeIdx, dateIdx, isEnding or
 * curStylePotionIdx4Date saved by the first click. Story-starting branches set the dialog through
 * DialogManager.SetDialog and then call StartStory.
 */
using System;
using UnityEngine;
using static Enums;
using XMLTable;
using FenbeNia;

using com.adjust.sdk;

public class Scene_storyList : MonoBehaviour
{
  enum State
  { None }

  State state;

  /// <summary>
  /// Character index, overwritten from PData.curBoyIdx in Init. It selects the row in storyState,
  /// PData.boy and the tables, and this character's block of four potions starts at boyIdx * 4.
  /// </summary>
  public int boyIdx = 0;
  /// <summary>
  /// One-shot flags read in InitUI: each triggers its popup or ad once and is reset to false, so it
  /// must be set again before the next load of this scene to repeat.
  /// </summary>
  public static bool episodeEnd = false;
  public static bool midAd = false;
  public static bool review = false;

  /// <summary>
  /// Story page chosen by the last potion4Story click, parsed from the button's parent name. The
  /// buyPotion and drink branches read it later, so those popups depend on that click having come
  /// first.
  /// </summary>
  public int episodeIdx;
  /// <summary>
  /// Date number taken from the name of the last nDate button clicked. The buy and drink date
  /// branches compare it with DateType.nDate1 to choose between StoryPage.nDate1 and
  /// StoryPage.nDate2.
  /// </summary>
  int dateIdx;
  /// <summary>
  /// Static potion index and level chosen for a date before the story loads. The nDate, sDate and
  /// buy branches set them, and drinkDate reads the level of the owned potion at the saved index.
  /// </summary>
  public static int curStylePotionIdx4Date = 0;
  public static int curStylePotionLv4Date = 0;
  /// <summary>
  /// Set to true only by the ending click. The drink branch uses it to play the ending dialog
  /// instead of the saved episode.
  /// </summary>
  bool isEnding = false;
  public UI_Boy boy;
  /// <summary>
  /// Four labels filled by SetProfile in order: name, age, description and favor text.
  /// </summary>
  public UILabel[] profile_lbl;
  public UISprite profile_sp;
  public UISlider profile_slider;
  /// <summary>
  /// Indexed by BuyPotionLabel: the story entry shows the episode price and the date entry shows
  /// the date price.
  /// </summary>
  public UILabel[] puBuyPotion_lblPrice;
  /// <summary>
  /// Date buttons for pages 3, 7 and 11 at indices 0 to 2, and the ending button at index 3,
  /// matching the rows of dateInfo in UpdateDateBtn.
  /// </summary>
  public UIButton[] potion_btn;

  /// <summary>
  /// Character view inside the share panel, set and shown after a dress is bought.
  /// </summary>
  public UI_Boy boySNS;

  // Use this for initialization
  void Start()
  {
    // Init must run before InitUI because it sets boyIdx, which every profile and button lookup
    // uses.
    Init();
    InitUI();
  }

  // Update is called once per frame
  void Update()
  {
  }

  void Init()
  {
    PDataBase.UpdateWealthInfo();

    boyIdx = PData.curBoyIdx;
    boy.SetBoy(boyIdx, false);
    // Runs before any UI is filled, so a page opened here already shows as unlocked when
    // UpdateDateBtn reads storyState.
    UpdateDateState();

    UIManager.AudioPlayMusic("closetpage");
  }

  void InitUI()
  {
    SetProfile();
    UpdateDateBtn();
    if (episodeEnd)
    {
      episodeEnd = false;
      GameObject go = UIManager.OpenPu("Panel_puFavorCheck");
      SetPuMask(go, UIManager.SetEndingLabel(boyIdx, new UILabel()));
      // The slider shows favor as a fraction of the highest ending point. For example, favor 150
      // with endingPoint[2] of "300" gives 0.5.
      go.GetComponentInChildren<UISlider>().value = PData.boy[boyIdx].Favor / float.Parse(Constants.endingPoint[2]);
      UILabel lbl_epiCnt = GameObject.Find("epiCnt").GetComponent<UILabel>();
      // Remaining episodes are 11 minus nextEpisode; for example, nextEpisode 4 puts 7 in place of
      // $1.
      lbl_epiCnt.text = Localization.Get("text142").Replace("$1", (11 - (PData.boy[boyIdx].nextEpisode)).ToString());
    }

    if (!PDataBase.isClearTutorial[0])
    {
      NGUITools.AddChild(this.gameObject, Resources.Load<GameObject>("prefab/Panel_Tutorial"));
    }

    if (midAd)
    {
      BC21ADLib.ReqADMid(BC21ADLib.AniType.none);
      midAd = false;
    }

    if (review)
    {
      UIManager.OpenPu("Panel_puReview").GetComponentInChildren<UI_Cat>().SetMent(XMLTable.StringTable.GetMent(StringTableType.reviewMent, 0));
      review = false;
    }
    UIManager.SetActiveOfferwallBtn();
  }

  /// <summary>
  /// Once the first potion of this character's block of four is owned, opens date pages 3 and 11
  /// after their preceding pages 2 and 10 are open (opened or read), with a toast for each page opened.
  /// </summary>
  void UpdateDateState()
  {
    if (PData.potion[boyIdx * 4].Lv > 0)
    {
      if (PDataBase.storyState[boyIdx, (int)StoryPage.nDate1] == (int)StoryState.closed && (PDataBase.storyState[boyIdx, 2]) != (int)StoryState.closed)
      {
        PDataBase.UpdateStoryState((ChrList)boyIdx, 3, StoryState.opened);
        SetToast("1");
      }
      if (PDataBase.storyState[boyIdx, (int)StoryPage.nDate2] == (int)StoryState.closed && (PDataBase.storyState[boyIdx, 10]) != (int)StoryState.closed)
      {
        PDataBase.UpdateStoryState((ChrList)boyIdx, 11, StoryState.opened);
        SetToast("2");
      }
    }
    // Prompts for the special date whenever page 6 is open (opened or read) and sDate is still closed,
    // so the prompt repeats on every visit until sDate opens.
    if (PDataBase.storyState[boyIdx, (int)StoryPage.sDate] == (int)StoryState.closed && PDataBase.storyState[boyIdx, 6] != (int)StoryState.closed)
    {
      SetPuMask(UIManager.OpenPu("Panel_puSDate"));
      GameObject.Find("puSDate_lbl").GetComponent<UILabel>().text = string.Format(Localization.Get("text9"), FenbeNia.XMLTableManager.constantsTable[(int)ConstantsTableType.fpDateSpecial].Value);
    }
  }

  /// <summary>
  /// Opens a toast and formats the date number, "1" or "2", into the openDate message's format
  /// placeholder.
  /// </summary>
  void SetToast(string dateNo)
  {
    UIManager.OpenPu("Panel_puToast");
    GameObject.Find("puToast_lbl").GetComponent<UILabel>().text = string.Format(XMLTable.StringTable.GetMent(StringTableType.openDate, 0), dateNo);
  }

  void SetProfile()
  {
    BoyTable table = XMLTableManager.boyTable[boyIdx];
    profile_lbl[0].text = Localization.Get("text6") + table.name;
    profile_lbl[1].text = string.Format(Localization.Get("text7"), table.age);
    profile_lbl[2].text = Localization.Get("text8") + table.desc;
    profile_lbl[3].text = Constants.GetFavorKor(boyIdx);
    // Sprite names are 1-based, so boyIdx 0 uses profilebox_p6_1_c1.
    profile_sp.spriteName = "profilebox_p6_1_c" + (boyIdx + 1);
    profile_slider.value = PData.boy[boyIdx].Favor / float.Parse(Constants.endingPoint[2]);
  }

  void UpdateDateBtn()
  {
    // Each row pairs a story page number with the sprite its button takes when unlocked. The loop
    // covers only the first three rows, and the ending row's page field is never read.
    string[,] dateInfo = new string[,] {
			{"3", "btn_p7_6"},
      {"7","btn_p7_7"},
      {"11", "btn_p7_6"},
      {"0", "btn_p7_8ending"}
		};

    // A date button becomes clickable once its preceding page is open (opened or read). The sprite changes only
    // once its own page is past closed, and the title and mark show only once the page is opened.
    for (int i = 0; i < 3; i++)
    {
      // For row 0 this tests page 3 and its preceding page 2; for row 2 it tests page 11 and page
      // 10.
      if (PDataBase.storyState[boyIdx, int.Parse(dateInfo[i, 0])] > (int)StoryState.closed && (PDataBase.storyState[boyIdx, (int.Parse(dateInfo[i, 0]) - 1)] != (int)StoryState.closed))
      {
        potion_btn[i].normalSprite = dateInfo[i, 1];
        potion_btn[i].GetComponent<BoxCollider>().enabled = true;

        if (PDataBase.storyState[boyIdx, (int.Parse(dateInfo[i, 0]))] == (int)StoryState.opened)
        {
          potion_btn[i].GetComponentInChildren<UILabel>().text = XMLTable.StringTable.GetMent((StringTableType)((int)StringTableType.storyTitle0 + boyIdx), int.Parse(dateInfo[i, 0]));
          potion_btn[i].transform.GetChild(1).gameObject.SetActive(true);
        }
      }
      else if ((PDataBase.storyState[boyIdx, (int.Parse(dateInfo[i, 0]) - 1)] != (int)StoryState.closed))
      {
        potion_btn[i].GetComponent<BoxCollider>().enabled = true;
      }
    }

    // The ending button unlocks only while the ending page is in the opened state. Its child 0
    // gets a per-character sprite, for example btn_p7_8ending_c3 for boyIdx 2.
    if (PDataBase.storyState[boyIdx, (int)StoryPage.ending] == (int)StoryState.opened)
    {
      potion_btn[3].normalSprite = dateInfo[3, 1];
      potion_btn[3].transform.GetChild(0).gameObject.SetActive(true);
      potion_btn[3].transform.GetChild(0).GetComponent<UISprite>().spriteName = "btn_p7_8ending_c" + (boyIdx + 1);
      potion_btn[3].GetComponent<BoxCollider>().enabled = true;
    }
  }

  void SetOnetimePotion4Date()
  {
    // nDate1 takes the character's first potion and any other date takes the third, both at rare
    // grade. For example, boyIdx 2 with nDate2 gives index 10.
    curStylePotionIdx4Date = (dateIdx == (int)DateType.nDate1 ? boyIdx * 4 : boyIdx * 4 + 2);
    curStylePotionLv4Date = (int)StyleGrade.rare;
  }

  void StartStory()
  {
    UIManager.LoadLevel(BCSceneManager.ACTION.ACTION_PUSH, UIManager.Scene.story);
  }

  void SetPuMask(GameObject goPu, string s = null)
  {
    // Sets the character on the popup's mask, and sets its message only when s is not null.
    goPu.GetComponentInChildren<UI_Mask4Boy>().SetBoy(boyIdx);
    if (s != null)
    {
      goPu.GetComponentInChildren<UI_Mask4Boy>().SetMent(s);
    }
  }

  void SetEndingDialog()
  {
    // Checks endingPoint from index 0 upward and takes the first threshold that Favor does not
    // exceed as the ending type. For example, favor 120 with points "100", "200" and "300" gives i
    // = 1 and dialog 16. The ending is recorded and NewGame is called before the dialog is set. If
    // Favor is above all three points, no branch runs.
    for (int i = 0; i < 3; i++)
    {
      if (PData.boy[boyIdx].Favor <= int.Parse(Constants.endingPoint[i]))
      {
        PDataBase.OpenEnding((ChrList)boyIdx, (EndingType)i);
        PData.NewGame(boyIdx);
        DialogManager.SetDialog(StoryType.ending, (ChrList)boyIdx, 15 + i);
        break;
      }
    }
  }

  void OnClick(GameObject gui)
  {
    // Clicks are ignored when UIManager.IsTutorialBtn rejects the button name.
    if (!UIManager.IsTutorialBtn(gui.name))
    {
      return;
    }
    if (gui.name == "")
    {
    }
    else if (gui.name == "back")
    {
      UIManager.LoadLevel(BCSceneManager.ACTION.ACTION_POP, UIManager.Scene.none);
    }
    else if (gui.name == "lobby")
    {
      UIManager.LoadLevel(BCSceneManager.ACTION.ACTION_POPFORNAME, UIManager.Scene.lobby);
    }
    else if (gui.name == "potion4Story")
    {
      isEnding = false;
      // The episode number comes from the parent object's name, so that name must be an integer or
      // int.Parse throws.
      episodeIdx = int.Parse(gui.transform.parent.name);
      int parsedPotionIdx = PData.PotionParse(boyIdx, episodeIdx);
      // A closed page opens the buy popup unless the ending is cleared. After a cleared ending,
      // closed pages fall through to the potion check.
      if (PDataBase.storyState[boyIdx, episodeIdx] == (int)StoryState.closed && !PData.boy[boyIdx].isClearEnding)
      {
        UIManager.OpenPu("Panel_puBuyPotion");
        puBuyPotion_lblPrice[(int)BuyPotionLabel.story].text = FenbeNia.XMLTableManager.potionTable[PData.PotionParse(boyIdx, episodeIdx)].priceDisposable;
      }
      else if (PData.CurPotion != parsedPotionIdx || PData.CurPotionLv != (episodeIdx + 1) % 4)
      {
        // Reached when the held potion is not this episode's potion, or its level differs from
        // (episodeIdx + 1) % 4. For example, episode 5 needs level 2.
        UIManager.OpenPu("Panel_puPotionCheck");
      }
      else
      {
        DialogManager.SetDialog(StoryType.normal, (ChrList)boyIdx, episodeIdx);
        StartStory();
      }
    }
    else if (gui.name == "buyPotion")
    {
      // Uses the episodeIdx saved by the last potion4Story click. The disposable price is checked
      // in cash through CheckWealth, and only S_OK unlocks the page.
      if (WealthInfo.CheckWealth(new WealthInfo(WealthInfo.Type.cash, XMLTableManager.potionTable[PData.PotionParse(boyIdx, episodeIdx)].PriceDisposable), true, null) == ErrorCode.S_OK)
      {
        PDataBase.UpdateStoryState((ChrList)boyIdx, episodeIdx, StoryState.opened);
        // This paid path is the only place in this class that advances nextEpisode.
        PData.boy[boyIdx].nextEpisode += 1;
        DialogManager.SetDialog(StoryType.normal, (ChrList)boyIdx, episodeIdx);
        StartStory();

        UIManager.AudioPlay("gulp");

        BecomeOfferwallAds.Instance.SendRetention(((ChrList)boyIdx).ToString() + " 스토리 강제 오픈");
        // Sends an Adjust event using the token looked up for this character's story item.
        AdjustEvent adEvent = new AdjustEvent(AdjustCodeTable.GetValue(AdjustCodeTableType.storyItem, boyIdx));
        Adjust.trackEvent(adEvent);
      }
      else
      {
        // When the cash check fails, a two-button popup offers the charge screen through
        // UIManager.OpenChargePu.
        PrinoToSingletonGameObject<UIFramework>.Instance.OpenPopup(Localization.Get("text34"), null,
          FenbeNia.UIFramework.ButtonType.two, UIManager.OpenChargePu);
      }
    }
    else if (gui.name == "buyPotionDate")
    {
      // Same purchase flow for a date: dateIdx from the last nDate click maps to StoryPage.nDate1
      // or nDate2. A successful buy also fixes the date potion to the rare one-time choice.
      if (WealthInfo.CheckWealth(new WealthInfo(WealthInfo.Type.cash, XMLTableManager.potionTable[PData.PotionParse(boyIdx, (dateIdx == (int)DateType.nDate1 ? (int)StoryPage.nDate1 : (int)StoryPage.nDate2))].PriceDisposable), true, null) == ErrorCode.S_OK)
      {
        PDataBase.UpdateStoryState((ChrList)boyIdx, (dateIdx == (int)DateType.nDate1 ? (int)StoryPage.nDate1 : (int)StoryPage.nDate2), StoryState.opened);
        SetOnetimePotion4Date();
        DialogManager.SetDialog(StoryType.dateN, (ChrList)boyIdx, (dateIdx == (int)DateType.nDate1 ? (int)StoryPage.nDate1 : (int)StoryPage.nDate2));
        StartStory();

        UIManager.AudioPlay("gulp");
      }
      else
      {
        PrinoToSingletonGameObject<UIFramework>.Instance.OpenPopup(Localization.Get("text34"), null,
          FenbeNia.UIFramework.ButtonType.two, UIManager.OpenChargePu);
      }
    }
    else if (gui.name == "drink")
    {
      if (isEnding)
      {
        SetEndingDialog();
      }
      else
      {
        DialogManager.SetDialog(StoryType.normal, (ChrList)boyIdx, episodeIdx);
      }
      StartStory();
      UIManager.AudioPlay("gulp");
    }

    else if (gui.name == "drinkDate")
    {
      // Reads the level of the owned potion chosen by the nDate branch, replacing any earlier
      // value.
      curStylePotionLv4Date = PData.potion[curStylePotionIdx4Date].Lv;
      DialogManager.SetDialog(StoryType.dateN, (ChrList)boyIdx, (dateIdx == (int)DateType.nDate1 ? (int)StoryPage.nDate1 : (int)StoryPage.nDate2));
      StartStory();
      UIManager.AudioPlay("gulp");
    }
    else if (gui.name == "drinkSDate")
    {
      // The special date uses the character's second potion, boyIdx * 4 + 1, at rare grade.
      curStylePotionIdx4Date = boyIdx * 4 + 1;
      curStylePotionLv4Date = (int)StyleGrade.rare;
      DialogManager.SetDialog(StoryType.dateS, (ChrList)boyIdx, (int)StoryPage.sDate);
      StartStory();
      UIManager.AudioPlay("gulp");
    }
    else if (gui.name == "sDate")
    {
      isEnding = false;
      UIManager.ClosePu(0);
      // Checked in order: dressState 0 opens the dress purchase popup, 1 opens the dress check,
      // and a held potion of another style opens its check popup. A null CurPotionData skips the
      // style check and starts the date.
      if (PData.boy[boyIdx].dressState == 0)
      {
        UIManager.OpenPu("Panel_puBuyDress").GetComponent<UI_puBuyDress>().SetInfo(boyIdx);
      }
      else if (PData.boy[boyIdx].dressState == 1)
      {
        UIManager.OpenPu("Panel_puDressCheck");
        GameObject.Find("puDC_sp2d").GetComponent<UI2DSprite>().sprite2D =
          Resources.Load<Sprite>("image/char/boy/s_b" + (boyIdx + 1));
        GameObject.Find("puDC_lbl").GetComponent<UILabel>().text = XMLTableManager.boyTable[boyIdx].dressName;
      }
      else if (PData.CurPotionData != null && PData.CurPotionData.tbl.style != boyIdx)
      {
        UIManager.OpenPu("Panel_puPotionCheckSDate");
      }
      else
      {
        DialogManager.SetDialog(StoryType.dateS, (ChrList)boyIdx, (int)StoryPage.sDate);
        StartStory();
      }
    }
    else if (gui.name == "gift")
    {
      // BuyDress reports whether the purchase succeeded; only on success does the share panel
      // open.
      if (gui.GetComponentInParent<UI_puBuyDress>().BuyDress())
      {
        UIManager.OpenPu("Panel_snsShare", "change_look");

        boySNS.SetBoy(boyIdx, false);
        // The share button stays visible only while this character's dress share flag is false.
        GameObject.Find("shareTW").SetActive(!PDataBase.isSNSShare[(int)SNSShareList.bDress_0 + boyIdx, 0, 0]);
        boySNS.gameObject.SetActive(true);
        GameObject.Find("snsShareMent").GetComponent<UILabel>().text = Localization.Get("text5");

        UIManager.snsShareInfo.idx = (SNSShareList)((int)SNSShareList.bDress_0 + boyIdx);
        UIManager.snsShareInfo.ment =
          string.Format(XMLTable.StringTable.GetMent(StringTableType.snsBDress, 0), ((ChrList)boyIdx).ToString(),
            PData.boy[boyIdx].tbl.dressName);

        UpdateDateBtn();
      }
      else
      {
        PrinoToSingletonGameObject<UIFramework>.Instance.OpenPopup(Localization.Get("text34"), null,
          FenbeNia.UIFramework.ButtonType.two, UIManager.OpenChargePu);
      }
    }
    else if (gui.name == "onBoy")
    {
      PData.boy[boyIdx].SetDress(true);
      UIManager.ClosePu(0);
      // Reuses the sDate branch through a temporary object named "sDate", removed after.
      GameObject sDate = new GameObject("sDate");
      OnClick(sDate);
      Destroy(sDate);
    }
    else if (gui.name == "puEnding")
    {
      SetPuMask(UIManager.OpenPu("Panel_puEnding"));
    }
    else if (gui.name == "ending")
    {
      isEnding = true;
      UIManager.ClosePu(0);
      // Only the potion index is compared here; the level is not checked as it is in potion4Story.
      int idx4Type = PData.PotionParse(boyIdx, (int)StoryPage.ending);

      if (PData.CurPotion != idx4Type)
      {
        UIManager.OpenPu("Panel_puPotionCheck");
      }
      else
      {
        SetEndingDialog();
        StartStory();
      }
    }
    else if (gui.name == "ingame")
    {
      if (!PDataBase.isClearTutorial[0])
      {
        // Calls EndTutorialDel on an uncleared tutorial before the ingame scene is inserted along
        // with main.
        FindObjectOfType<UI_Tutorial>().EndTutorialDel(null);
      }
      UIManager.LoadLevel(BCSceneManager.ACTION.ACTION_INSERT, UIManager.Scene.ingame, UIManager.Scene.main);
    }
    else if (gui.name == "")
    {
    }
    else if (gui.name.Contains("nDate"))
    {
      isEnding = false;
      dateIdx = Lumi.StringRemove0UptoWord(gui.name, "nDate");

      curStylePotionIdx4Date = -1;
      // Scans the character's four potions, and the highest owned index wins. For example, owning
      // potions 8 and 10 for boyIdx 2 leaves 10.
      for (int i = 0; i < 4; i++)
      {
        if (PData.potion[i + (boyIdx * 4)].Lv > 0)
        {
          curStylePotionIdx4Date = i + (boyIdx * 4);
        }
      }
      if (curStylePotionIdx4Date != -1)
      {
        // If any of them is owned, the held potion must match this character's style; otherwise
        // the check popup opens and the click ends.
        if (PData.CurPotionData == null || (PData.CurPotionData.tbl.style != boyIdx))
        {
          UIManager.OpenPu("Panel_puPotionCheckDate");
          GameObject.Find("puPCD_lbl").GetComponent<UILabel>().text = string.Format(Localization.Get("text4"), (StyleTypeKor)boyIdx);
          return;
        }
      }
      if (curStylePotionIdx4Date == -1)
      {
        // With none owned, a closed date page opens the buy popup unless the ending is cleared.
        if (PDataBase.storyState[boyIdx, ((dateIdx == (int)DateType.nDate1 ? ((int)StoryPage.nDate1) : (int)StoryPage.nDate2))] == (int)StoryState.closed && !PData.boy[boyIdx].isClearEnding)
        {
          UIManager.OpenPu("Panel_puBuyPotionDate");
          puBuyPotion_lblPrice[(int)BuyPotionLabel.date].text = FenbeNia.XMLTableManager.potionTable[PData.PotionParse(boyIdx, ((dateIdx == (int)DateType.nDate1 ? ((int)StoryPage.nDate1) : (int)StoryPage.nDate2)))].priceDisposable;
          GameObject.Find("puBPD_lbl").GetComponent<UILabel>().text = string.Format(Localization.Get("text3"), (StyleTypeKor)boyIdx);
          return;
        }
      }
      if (curStylePotionIdx4Date == -1)
      {
        // With none owned and the page open, or the ending cleared, the rare one-time potion is
        // used.
        if (PDataBase.storyState[boyIdx, ((dateIdx == (int)DateType.nDate1 ? ((int)StoryPage.nDate1) : (int)StoryPage.nDate2))] != (int)StoryState.closed || PData.boy[boyIdx].isClearEnding)
        {
          SetOnetimePotion4Date();
        }
      }
      {
        // This block runs for every click that did not return above, so a matching owned potion
        // also arrives here with its own index.
        DialogManager.SetDialog(StoryType.dateN, (ChrList)boyIdx, (dateIdx == (int)DateType.nDate1 ? ((int)StoryPage.nDate1) : (int)StoryPage.nDate2));
        StartStory();
      }
    }
    else if (gui.name.Contains("asdf"))
    {

    }
  }

  void OnDragOver(GameObject gui)
  {
    Debug.Log("gui.name : " + gui.name);
    if (gui.name == "")
    {
    }
  }
}
