/*
 * Runs one story scene: it dresses the player and boy for the chosen character and page, builds
 * the cover, then plays dialog rows one at a time, applying each row's speaker, position and
 * animation effects. Start runs Init and InitUI; dialog then begins either at once for prologs or
 * after the "closeCover" click, and each row runs SetDialog, _SetDialog, DialogAni, character
 * setup and DialogAniAfter in that order. Player input arrives through OnClick, which advances
 * rows, scores choices into the shared favor field, sells hints and date items, and leaves the
 * scene. EndStory chooses the closing route by storyType and favor: a favor popup, an illustration
 * popup with a share payload, or a scene change.
 */
using System;
using System.Collections;
using System.Linq;
using GameData;
using UnityEngine;
using com.adjust.sdk;
using XMLTable;
using FenbeNia;

public class Scene_story : DialogManager
{
    private State state;
    /// <summary>
    /// Index 0 to 2 of the current question's option whose LineDetail entry is "10"; set in
    /// DialogAni and read by SetChoiceBtn to highlight that option. Starts at -1.
    /// </summary>
    private int answer = -1;

    int _idx = 0;
    /// <summary>
    /// Favor points earned in this scene. Choice clicks are ignored once it is above zero, and
    /// EndStory opens the favor popup instead of leaving when it is positive.
    /// </summary>
    int favor = 0;
    /// <summary>
    /// Number parsed from a "closeItem" button name; 0 takes the item path that leads to EndNDate
    /// and the item favor bonus, any other value skips them.
    /// </summary>
    int dateChoiceIdx = 0;

    public UI_Player player;
    public UI_Boy boy;
    public UI_Cat cat;
    /// <summary>
    /// Slot 0 shows an extra character's body sprite and slot 1 the face overlay placed from
    /// Constants.extraPartsPosTable.
    /// </summary>
    public UI2DSprite[] sp2dExtra;
    public Animator aniChoice;
    /// <summary>
    /// Objects of the item-purchase popup; CatAni swaps 2 and 3 for six seconds, then hides 0 and
    /// shows 1, which SetInappPu hides beforehand.
    /// </summary>
    public GameObject[] IABPu_go;
	/// <summary>
	/// Easing curve shared by the appearL, appearR and appearC tweens in DialogAniAfter.
	/// </summary>
	public AnimationCurve ac4AppearAni;
    /// <summary>
    /// Slot 0 is shown as soon as EndNDate starts its fade and slot 1 two seconds later.
    /// </summary>
    public GameObject[] illustMini_go;
    /// <summary>
    /// Shown only while boy "0" speaks with face "4"; hidden on every other boy row.
    /// </summary>
    public GameObject particleWolf;

    // Use this for initialization
    void Start ()
    {
        // Init only sets the character visuals; InitUI then decides the skip button and cover, and
        // starts the dialog itself only for prologs.
        Init();
        
        InitUI();
    }
    
    // Update is called once per frame
    void Update ()
    {
    }

    void Init()
    {
        // Chooses the player's outfit from storyType and typeIdx before any row is shown.
        ResetPlayer();
        boy.SetBoy( (int)chrIdx, false );
    }

    /// <summary>
    /// Sets skip-button visibility, the cover art and labels for the page, then the favor buff.
    /// </summary>
    void InitUI()
    {
        // skip 감추기
        if (storyType == Enums.StoryType.prolog)
        {
            // Prologs have no cover, so the skip button and cover panel are hidden and the dialog
            // starts without waiting for "closeCover".
            GameObject.Find("skip").SetActive(false);
            GameObject.Find("Panel_cover").SetActive(false);

            StartDialog(SetDialog);
            return;
        }
        else if (storyType == Enums.StoryType.normal || storyType == Enums.StoryType.dateN || storyType == Enums.StoryType.dateS)
        {
            // In non-debug builds, normal and date stories can be skipped only when the page is
            // already read or the character's ending is cleared.
            if (!Lumi.IsDebugBuild() && PDataBase.storyState[(int)chrIdx, typeIdx] != (int)Enums.StoryState.read && !PData.boy[(int)chrIdx].isClearEnding)
            {
                GameObject.Find("skip").SetActive(false);
            }
        }
        else if( storyType == Enums.StoryType.ending )
        {
            // In non-debug builds an ending opened while the storyList scene is in the stack
            // cannot be skipped.
            if (!Lumi.IsDebugBuild() && BCSceneManager.Instance.IsContainsScene("storyList"))
            {
                GameObject.Find("skip").SetActive(false);
            }
        }
        
        // Cover 변경
        if( typeIdx == (int)Enums.StoryPage.nDate1 || typeIdx == (int)Enums.StoryPage.nDate2 )
        {
            // Cover branches by page: the two normal dates, the special date, pages 15 and up as
            // endings, and every other page as an episode.
            GameObject.Find("sp2dCover").GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>( "image/story/bg_p8_date" );
            GameObject.Find("lblTitle").GetComponent<UILabel>().text = "DATE\n" + chrIdx;
            GameObject.Find("sp2dRibbon").GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("image/story/bg_p8_ribbon2");
            // The subtitle is the typeIdx-th string table row whose type is 15 plus the character
            // index; for character 1 on page 4 this is the fifth row with type 16.
            GameObject.Find("lblSubtitle").GetComponent<UILabel>().text = XMLTableManager.stringTable.Where(t => t.type == 15 + (int)chrIdx).ElementAt(typeIdx).ment;
        }

        else if (typeIdx == (int)Enums.StoryPage.sDate)   // 특수 데이트
        {
            GameObject.Find("sp2dCover").GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("image/story/bg_p8_special");
            GameObject.Find("lblTitle").GetComponent<UILabel>().text = "S.DATE\n" + chrIdx;
            GameObject.Find("sp2dRibbon").GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("image/story/bg_p8_ribbon2");
            GameObject.Find("lblSubtitle").GetComponent<UILabel>().text = XMLTableManager.stringTable.Where(t => t.type == 15 + (int)chrIdx).ElementAt(typeIdx).ment;
        }
        else if (typeIdx >= 15)  // 엔딩
        {
                // Ending covers come from a per-character asset whose file suffix is the index
                // plus one, so character 0 loads bg_p8_ending_c1 under the "boy0" name.
                GameObject.Find("sp2dCover").GetComponent<UI2DSprite>().sprite2D = UIManager.LoadAsset<Sprite>("image/char/boy/", "bg_p8_ending_c" + ((int)chrIdx + 1), true, "boy" + (int)chrIdx);
                GameObject.Find("lblTitle").GetComponent<UILabel>().text = string.Empty;
                GameObject.Find("sp2dRibbon").GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("image/story/bg_p8_ribbon2");
                // Characters 0 and 1 get the text16 suffix, all others text17.
                GameObject.Find("lblSubtitle").GetComponent<UILabel>().text = chrIdx + ((int)chrIdx < 2 ? Localization.Get("text16") : Localization.Get("text17"));
        }
        else // ep
        {
            // Episodes come four to a chapter: typeIdx / 4 + 1 is the chapter and typeIdx % 4
            // picks the part label, so page 6 shows chapter 2 with text14 and loads bg_p8_chaper2.
            string[] arSt = { Localization.Get("text12"), Localization.Get("text13"), Localization.Get("text14"), Localization.Get("text15") };
            GameObject.Find("sp2dCover").GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("image/story/bg_p8_chaper" + ((typeIdx / 4) + 1));
            GameObject.Find("lblTitle").GetComponent<UILabel>().text = string.Format(Localization.Get("text11"), (typeIdx / 4) + 1, arSt[typeIdx % 4]);
            GameObject.Find("sp2dRibbon").GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>("image/story/bg_p8_ribbon1");
            GameObject.Find("lblSubtitle").GetComponent<UILabel>().text = XMLTableManager.stringTable.Where(t => t.type == 15 + (int)chrIdx).ElementAt(typeIdx).ment;
        }
        
        // favorBuff 초기화
        UIManager.CheckFavorBuff( (int)chrIdx );
    }

    /// <summary>
    /// Fades, waits two seconds, hides the cover panel and fades back before starting the dialog
    /// with SetDialog as the per-row callback.
    /// </summary>
    IEnumerator CloseCover()
    {
        FenbeNia.PrinoToSingletonGameObject<FenbeNia.UIFramework>.Instance.AniFadeIn( false );
        yield return new WaitForSeconds( 2f );
        GameObject.Find("Panel_cover").SetActive( false );
        FenbeNia.PrinoToSingletonGameObject<FenbeNia.UIFramework>.Instance.AniFadeIn( true );
        
        StartDialog(SetDialog);
    }

    /// <summary>
    /// Date scenes use style -2 when the current potion's style matches this character, otherwise
    /// the style and level picked in the story list.
    /// </summary>
    void ResetPlayer()
    {
        if( storyType == Enums.StoryType.dateN || storyType == Enums.StoryType.dateS )
        {
            if( PData.CurPotionData != null && PData.CurPotionData.tbl.style == (int)chrIdx )
            {
                player.SetParts( -2, 0 );
            }
            else
            {
                player.SetParts( Scene_storyList.curStylePotionIdx4Date, Scene_storyList.curStylePotionLv4Date );
            }
        }
        else if( storyType == Enums.StoryType.ending )
        {
            // Endings use the character's last outfit slot at level 3; character 2 gives
            // SetParts(11, 3).
            player.SetParts( ((int)chrIdx * 4 ) + 3, 3 );
        }
        else
        {
            // Episodes use one outfit per chapter with level (page % 4) + 1 capped at 3; character
            // 1 on page 7 gives SetParts(5, 3). DialogAni calls this again on girlBeauty to undo
            // girlBasic's SetParts(-1, 0).
            player.SetParts( ((int)chrIdx * 4) + typeIdx/4, Math.Min( (typeIdx % 4) + 1, 3 ) );
        }
    }

    //## 스토리
    public void SetDialog(object o)
    {
		// Callback handed to StartDialog; the argument is ignored and the row display runs as a
		// coroutine.
		StartCoroutine(_SetDialog());
    }

    IEnumerator _SetDialog()
    {
        // The SetScene iterator is stepped by hand so its yields pass through this coroutine, and
        // it completes before the row is animated or drawn.
        IEnumerator scene = SetScene(true);
        while (scene.MoveNext())
        {
            yield return scene.Current;
        }
        
        // Camera input is disabled around both animation passes and restored after each.
        UIManager.CameraInput( false );
        yield return StartCoroutine(DialogAni());
        UIManager.CameraInput( true );
        
        SetNameAndLine();
        // In-app rows clear name and line because the purchase popup opened by DialogAni carries
        // the text.
        if( curTable.ani[0] == (int)Enums.StoryAniType.inapp )
        {
            lblLine.text = string.Empty;
            lblName.text = string.Empty;
        }

        // No speaker is shown for "-" or empty chr, or when either animation slot is sign or
        // signEnd.
        if( curTable.chr == "-" || curTable.chr == string.Empty || curTable.ani[0] == (int)Enums.StoryAniType.sign || curTable.ani[1] == (int)Enums.StoryAniType.sign
            || curTable.ani[0] == (int)Enums.StoryAniType.signEnd || curTable.ani[1] == (int)Enums.StoryAniType.signEnd )
        {
            goChr.SetActive( false );
        }
        else
        {
            switch( curTable.chr )
            {
                case "player" :
                    player.SetFace( int.Parse( curTable.face ) );
                    if( goChr != player.gameObject )
                    {
                        goChr.SetActive( false );
                        goChr = player.gameObject;
                    }
                    break;
                
                case "0" :
                case "1" :
                case "2" :
                case "3" :
                    // Chr "0" to "3" are boy indices, so the single boy object is re-dressed for
                    // whichever boy speaks.
                    boy.SetBoy(int.Parse(curTable.chr), false);
                    boy.SetFace( int.Parse( curTable.face ) );

                    if (goChr != boy.gameObject )
                    {
                        goChr.SetActive( false );
                        goChr = boy.gameObject;
                    }

                    // Wolf particles belong only to boy "0" with face "4".
                    if(curTable.chr == "0" && curTable.face == "4")
                    {
                        particleWolf.SetActive(true);
                    }
                    else
                    {
                        particleWolf.SetActive(false);
                    }

                    break;
                   
                case "cat" :
                    cat.SetFace( curTable.face );
                    if( goChr != cat.gameObject )
                    {
                        goChr.SetActive( false );
                        goChr = cat.gameObject;
                    }
                    break;
                
                default:
                    // The extra body sprite is reloaded only on the first row or when the speaker
                    // differs from the previous row.
                    if( curDialogIdx == 0 || curTable.chr != table[ curDialogIdx-1 ].chr )
                    {
                        sp2dExtra[0].sprite2D = UIManager.LoadAsset<Sprite>( "image/char/extra/", curTable.chr );
                        sp2dExtra[0].MakePixelPerfect();
                    }
                    
                    // The "silhouet" extra has no face overlay; others get the face sprite from
                    // the face column, placed at the extraPartsPosTable row matching the name's
                    // position in ar.
                    if( curTable.chr != "silhouet" )
                    {
                        string[] ar = { "g5_owner", "g6_KangBitna", "b5_JungTaehee", "b6_Kimjungu" };
                        int idx = System.Array.IndexOf( ar, curTable.chr );
                        sp2dExtra[1].transform.localPosition = new Vector2( Constants.extraPartsPosTable[idx, 0], Constants.extraPartsPosTable[idx, 1] );
                        sp2dExtra[1].sprite2D = UIManager.LoadAsset<Sprite>( "image/char/extra/", curTable.face );
                        sp2dExtra[1].MakePixelPerfect();
                    }
                
                    if( goChr != sp2dExtra[0].gameObject )
                    {
                        goChr.SetActive( false );
                        goChr = sp2dExtra[0].gameObject;
                    }
                    break;
            }
            
            goChr.SetActive( true );
        }
        
        // Pos
        int[] arPos = new int[] { -150, 0, 150 };
        goChr.transform.parent.localPosition = new Vector2( arPos[curTable.Pos], goChr.transform.parent.localPosition.y );

        PlaySound(0f);
        
        UIManager.CameraInput( false );
        yield return StartCoroutine(DialogAniAfter());
        UIManager.CameraInput( true );
        yield return null;
    }

    /// <summary>
    /// First clears effects left by the previous row (flashback, booster, cut image, boy
    /// accessory), then applies the row's two animation slots in order.
    /// </summary>
    IEnumerator DialogAni()
    {
        if(Lumi.IsDebugBuild()) print("DialogAni() - curDialogIdx : " + curDialogIdx);
        if( GameObject.Find( "flashback" ).transform.GetChild(0).gameObject.activeSelf )
        {
            GameObject.Find( "flashback" ).transform.GetChild(0).gameObject.SetActive( false );
        }
        
        if ( GameObject.Find("goBooster").transform.GetChild(0).gameObject.activeSelf )
        {
            GameObject.Find("goBooster").transform.GetChild(0).gameObject.SetActive(false);
        }
        
        // The cut image stays up on sign and signEnd rows so the sign can be drawn over it.
        if( curTable.ani[0] != (int)Enums.StoryAniType.sign && curTable.ani[1] != (int)Enums.StoryAniType.sign && curTable.ani[0] != (int)Enums.StoryAniType.signEnd && curTable.ani[1] != (int)Enums.StoryAniType.signEnd
            && GameObject.Find( "bgCut" ).transform.GetChild(0).gameObject.activeSelf )
        {
            GameObject.Find( "bgCut" ).transform.GetChild(0).gameObject.SetActive( false );
        }
        
        if( boy.sp2d[6].gameObject.activeSelf )
        {
            boy.SetAcc(false);
        }
        
        // Each row has two animation slots that are handled independently; a none slot does
        // nothing.
        for( int i=0; i<2; i++ )
        {
            if( curTable.ani[i] == (int)Enums.StoryAniType.none )
            {
                continue;
            }

            switch( (Enums.StoryAniType)curTable.ani[i] )
            {
                // Question rows play the choice animation, fill the options and record the scoring
                // option; if the hint is already owned, the answer is highlighted at once.
                case Enums.StoryAniType.question :
                    aniChoice.Play("storyQuestionAnimation");
                    SetChoice();
                    for (int j = 0; j < 3; j++)
                    {

                        // With LineDetail "3", "10", "5" the loop stops at index 1, so answer
                        // becomes 1.
                        if (curTable.LineDetail[j] == "10")
                        {
                            answer = j;
                            break;
                        }
                    }
                    if (PData.boy[(int)chrIdx].hint)
                    {
                        SetChoiceBtn();
                    }
                    break;

                case Enums.StoryAniType.illust0 : // 선택지 나타날 시  출력되는 이미지
                    SetIllust0();
                    break;
                    
                case Enums.StoryAniType.illust1: // 일러스트 일러스트
                    SetIllust1();
                    break;
                
                case Enums.StoryAniType.inapp :
                    SetInappPu();
                    break;

                case Enums.StoryAniType.shake :
                    UIManager.CameraShake("Camera");
                    break;

                case Enums.StoryAniType.camera:
                    GameObject.Find("camera").transform.GetChild(0).gameObject.SetActive(true);
                    break;

                case Enums.StoryAniType.flashback :
                    GameObject.Find( "flashback" ).transform.GetChild(0).gameObject.SetActive( true );
                    break;

                case Enums.StoryAniType.boosterFloating:
                    GameObject.Find("goBooster").transform.GetChild(0).gameObject.SetActive(true);
                    break;
                
                case Enums.StoryAniType.bracelet:
                    boy.SetAcc(true);
                    break;
				
				case Enums.StoryAniType.rabbit:
                    boy.SetAcc(true);
                    break;
                
                case Enums.StoryAniType.girlBasic:
                    player.SetParts( -1, 0 );
                    break;
                
                case Enums.StoryAniType.sign :
                    // Sign turns on the child of the cut image, so it appears over the current
                    // cut.
                    GameObject.Find( "bgCut" ).transform.GetChild(0).GetChild(0).gameObject.SetActive( true );
                    break;
						
                case Enums.StoryAniType.illust0end:
                    // Undoes SetIllust0: hides the mini backdrop and closes popup 0, the mini
                    // illustration panel.
                    GameObject.Find("bgIllustMini").transform.GetChild(0).gameObject.SetActive( false );
                    UIManager.ClosePu( 0 );
                    break;
                    
                case Enums.StoryAniType.illust1end: // 일러스트
                    GameObject.Find("bgIllustFull").transform.GetChild(0).gameObject.SetActive( false );
                    break;
                case Enums.StoryAniType.girlBeauty:
                    // Restores the page outfit after a girlBasic row.
                    ResetPlayer();
                    break;
            }
        }
        
        yield return null;
    }
    
    /// <summary>
    /// Runs after the speaker is chosen and placed, so the appear tweens act on the new goChr's
    /// parent and override the x set from Pos.
    /// </summary>
    IEnumerator DialogAniAfter()
    {
        Debug.Log("DialogAni() - curDialogIdx : " + curDialogIdx);

        for (int i = 0; i<2; i++)
        {
            if (curTable.ani[i] == (int)Enums.StoryAniType.none)
            {
                continue;
            }

            switch ((Enums.StoryAniType)curTable.ani[i])
            {
                case Enums.StoryAniType.appearL:
                    Transform tr = goChr.transform.parent;
                    // Slides in from x -600 to -150 over one second; from is set explicitly
                    // because the tween is started from the already moved position.
                    tr.localPosition = new Vector2(-600f, tr.localPosition.y);
                    TweenPosition tp = TweenPosition.Begin(tr.gameObject, 1f, new Vector2(-150f, tr.localPosition.y));
                    tp.from = tr.localPosition;
                    tp.animationCurve = ac4AppearAni;
                    break;

                case Enums.StoryAniType.appearR:
                    tr = goChr.transform.parent;
                    tr.localPosition = new Vector2(600f, tr.localPosition.y);
                    tp = TweenPosition.Begin(tr.gameObject, 1f, new Vector2(150f, tr.localPosition.y));
                    tp.from = tr.localPosition;
                    tp.animationCurve = ac4AppearAni;
                    break;

                case Enums.StoryAniType.appearC:
                    tr = goChr.transform.parent;
                    // Centres the speaker and scales from 0.9 to 1 over one second.
                    tr.localPosition = new Vector2(0f, tr.localPosition.y);
                    TweenScale ts = TweenScale.Begin(tr.gameObject, 1f, new Vector2(1f, 1f));
                    ts.from = new Vector2(0.9f, 0.9f);
                    ts.animationCurve = ac4AppearAni;
                    break;

                case Enums.StoryAniType.insertcut:
                case Enums.StoryAniType.minicut:
                    GameObject go = GameObject.Find("bgCut").transform.GetChild(0).gameObject;
                    go.SetActive(true);
                    go.GetComponent<UI2DSprite>().sprite2D = UIManager.LoadAsset<Sprite>("image/story/cut/", curTable.img);
                    go.GetComponent<UI2DSprite>().MakePixelPerfect();
                    // The coroutine waits the cut's TweenAlpha duration, so camera input stays off
                    // until the fade-in ends.
                    yield return new WaitForSeconds(go.GetComponent<TweenAlpha>().duration);
                    break;
            }
        }
    }
    
    /// <summary>
    /// Opens the mini illustration popup for the date; the number is index * 2 plus 0 for nDate1 or
    /// 1 otherwise, plus 1, so character 2 on the second date loads illust_mini_6.
    /// </summary>
    void SetIllust0() // 일러스트, 미니컷
    {
        GameObject.Find( "bgIllustMini" ).transform.GetChild(0).gameObject.SetActive( true );
        GameObject go = UIManager.OpenPu( "Panel_illustMini", "-" );
        UI2DSprite sp = go.transform.GetChild(0).FindChild("illustMini").GetComponent<UI2DSprite>();
		string path = "image/story/illust&mini/";
		string file = "illust_mini_";
        int illustIdx = (int)chrIdx * 2 + ( typeIdx == (int)Enums.StoryPage.nDate1 ? 0 : 1 ) + 1;
        sp.sprite2D = UIManager.LoadAsset<Sprite>(path, file + illustIdx);
        print(illustIdx);
        print(sp.sprite2D);
    }
    /// <summary>
    /// Shows the full-screen illustration named in the row's img column; an illust1end row hides
    /// it.
    /// </summary>
    void SetIllust1()
    {
        GameObject go = GameObject.Find( "bgIllustFull" ).transform.GetChild(0).gameObject;
        go.SetActive( true );

        go.GetComponent<UI2DSprite>().sprite2D = UIManager.LoadAsset<Sprite>("image/story/illust&mini/", curTable.img);
    }
    /// <summary>
    /// Fills the purchase popup from the current row: Line[0] is the cat's line, name picks the
    /// item image, Line[1] and Line[2] the item and message, LineDetail[0] and [1] the two option
    /// labels.
    /// </summary>
    void SetInappPu()
    {
        UI_Cat cat = UIManager.OpenPu( "Panel_IAB" ).GetComponentInChildren<UI_Cat>();
        cat.SetMent( curTable.Line[0] );
        
        GameObject.Find( "puIAB_sp2dItem" ).GetComponent<UI2DSprite>().sprite2D = Resources.Load<Sprite>( "image/story/item/" + curTable.name );
        GameObject.Find( "puIAB_lblItem" ).GetComponent<UILabel>().text = curTable.Line[1];
        GameObject.Find( "puIAB_lblMent" ).GetComponent<UILabel>().text = curTable.Line[2];
        GameObject.Find( "puIAB_lblC0" ).GetComponent<UILabel>().text = curTable.LineDetail[0];
        GameObject.Find( "puIAB_lblC1" ).GetComponent<UILabel>().text = curTable.LineDetail[1];
        
        if( GameObject.Find( "puIAB_price" ) )
        {
            // The price label is hidden when this date's isSNSShare entry is set, the same entry
            // buyItem checks; the slot is index * 2 plus 0 for nDate1 or 1, so character 1's
            // second date uses slot 3.
            if( PDataBase.isSNSShare[( typeIdx == (int)Enums.StoryPage.nDate1 ? 0 : 1 ) + (int)chrIdx * 2, 0, 0] ) 
            {
                GameObject.Find("puIAB_price").SetActive( false );
            }
        }
        
        IABPu_go[1].SetActive( false );
    }
    
    /// <summary>
    /// Hides the hint button and marks the scoring option with btn_p9_2 at full alpha, the others
    /// with btn_p9_1 at 0.8.
    /// </summary>
    void SetChoiceBtn()
    {
        GameObject.Find( "pageBuyHint" ).SetActive( false );

        for( int i=0; i<3; i++ )
        {
            if( answer == i )
            {
                lblChoice[i].GetComponentInParent<UIButton>().normalSprite = "btn_p9_2";
                lblChoice[i].GetComponentInParent<AnimatedAlpha>().alpha = 1f;
            }
            else
            {
                lblChoice[i].GetComponentInParent<UIButton>().normalSprite = "btn_p9_1";
                lblChoice[i].GetComponentInParent<AnimatedAlpha>().alpha = 0.8f;
            }
        }
    }
    
    /// <summary>
    /// When favor was earned, shows it beside the chosen option, lowered 100 units per option
    /// index, and then the buff icon if the buff is active.
    /// </summary>
    IEnumerator ChoiceAni()
    {
        int idx = lastChoiceIdx;
        
        if( favor > 0 )
        {
            Transform tr = GameObject.Find( "ContainerChoiceFavor" ).transform;
            tr.localPosition = new Vector2( 270f, tr.localPosition.y - (100*idx) );
            tr.GetChild(0).gameObject.SetActive( true );
            // The shown number leaves out the buff, which gets its own icon; with 5 option points
            // and a buff of 2, favor is 7 but the label reads 5.
            tr.GetChild(0).GetChild(0).GetComponent<UILabel>().text = ( GameObject.Find( "favorBuff" ).transform.GetChild(0).gameObject.activeSelf ? favor - XMLTableManager.constantsTable[(int)Enums.ConstantsTableType.fpBuff].Value : favor ).ToString();
            yield return new WaitForSeconds( 0.8f );
            
            if( GameObject.Find( "favorBuff" ).transform.GetChild(0).gameObject.activeSelf )
            {
                tr = GameObject.Find( "ContainerChoiceBuff" ).transform;
                tr.localPosition = new Vector2( 250, tr.localPosition.y - (100*idx) );
                tr.GetChild(0).GetComponent<UISprite>().spriteName = "buff_p9_c" + ((int)chrIdx + 1);
                tr.GetChild(0).gameObject.SetActive( true );
                yield return new WaitForSeconds( 0.5f );
            }
        }
        
        // Plays the reverse of the question animation whether or not favor was shown.
        aniChoice.Play( "storyQuestionAnimation-1" );
    }
    
    /// <summary>
    /// Clears the text box and shows the cat's six-second animation, then restores the popup with
    /// its follow-up line.
    /// </summary>
    IEnumerator CatAni()
    {
        lblLine.text = string.Empty;
        lblName.text = string.Empty;
        
        IABPu_go[2].SetActive( false );
        IABPu_go[3].SetActive( true );
        yield return new WaitForSeconds( 6f );
        
        IABPu_go[2].SetActive( true );
        IABPu_go[3].SetActive( false );
        IABPu_go[0].SetActive( false );
        IABPu_go[1].SetActive( true );
        // The follow-up line is LineDetail[2] of the current row, or of the previous row when
        // fewer than two rows follow; with 10 rows and index 8 it reads row 7.
        IABPu_go[2].GetComponentInChildren<UI_Cat>().SetMent( table[curDialogIdx - (curDialogIdx + 2 >= table.Length ? 1 : 0)].LineDetail[2] );
        
        UIManager.AudioPlay( Constants.mainSFXPu );
    }

    /// <summary>
    /// Called when the rows run out. Normal dates show the illustration only when item path 0 was
    /// taken and otherwise settle favor at once; special dates show the full illustration; other
    /// stories show the favor popup if favor was earned, else leave.
    /// </summary>
    protected override void EndStory()
    {
        if( storyType == Enums.StoryType.dateN )
        {
            if( dateChoiceIdx == 0 )
            {
                StartCoroutine(EndNDate());
            }
            else
            {
                CheckDateFavor();
            }
            Scene_storyList.midAd = true;
        }
        else if( storyType == Enums.StoryType.dateS )
        {
            StartCoroutine( OpenIllustFull() );
        }
        else if( favor > 0 )
        {
            OpenFavorPu();
        }
        else
        {
            StartCoroutine(_EndStory());
        }
    }
    
    #region SNS
    /// <summary>
    /// Uses the first row whose img contains "illust_full_", leaving img empty if none does, hides
    /// the banner, fades in and after two seconds stores the share payload for the closeIllust
    /// click.
    /// </summary>
    IEnumerator OpenIllustFull()
    {
        string img = string.Empty;
            foreach( StoryTable tbl in table )
            {
                if( tbl.img.Contains( "illust_full_" ) )
                {
                    img = tbl.img;
                    break;
                }
            }

        GameObject go = UIManager.OpenPu( "Panel_illustFull" );
        go.GetComponentInChildren<UI2DSprite>().sprite2D = UIManager.LoadAsset<Sprite>("image/story/illust&mini/", img);

        PrinoToSingletonGameObject<UIFramework>.Instance.SetActiveBanner(false);

        PrinoToSingletonGameObject<UIFramework>.Instance.AniFadeIn( true, 2.1f );
        yield return new WaitForSeconds( 2f );
        switch( storyType )
        {
            case Enums.StoryType.dateS :
                UIManager.snsShareInfo = new SNSShareInfo( Enums.SNSShareList.sDate_0 + (int)chrIdx, UIManager.LoadAsset<Texture2D>( string.Empty, StoryFilePathTable.GetTable(chrIdx, typeIdx).SNSimg, true ), StoryFilePathTable.GetTable(chrIdx, typeIdx).SNSment );
                break;
                
            case Enums.StoryType.ending :
                // Endings use two share ids per character, the first for page 16; character 1 on
                // page 17 gives ending_0_0 + 3.
                UIManager.snsShareInfo = new SNSShareInfo( Enums.SNSShareList.ending_0_0 + ( (int)chrIdx * 2) + ( typeIdx == 16 ? 0 : 1 ), UIManager.LoadAsset<Texture2D>( string.Empty, StoryFilePathTable.GetTable(chrIdx, typeIdx).SNSimg, true ), StoryFilePathTable.GetTable(chrIdx, typeIdx).SNSment );
                break;
        }
    }
    #endregion
	
	/// <summary>
	/// Reuses SetIllust0 for the popup but hides the mini backdrop and the bottom bar, then reveals
	/// illustMini_go 0 and 1 around a two-second fade.
	/// </summary>
	IEnumerator EndNDate()	// sp2dIllustMini
	{
        yield return StartCoroutine(EndDialogAni());
        
        GameObject.Find( "bot" ).SetActive( false );

        SetIllust0();
        GameObject.Find( "bgIllustMini" ).transform.GetChild(0).gameObject.SetActive( false );
        illustMini_go[0].SetActive( true );
        PrinoToSingletonGameObject<UIFramework>.Instance.AniFadeIn( true, 2.1f );
        yield return new WaitForSeconds( 2f );
        illustMini_go[1].SetActive( true );
        // The share id is cast straight from index * 2 plus the date slot, the same slot formula
        // used by buyItem.
        UIManager.snsShareInfo = new SNSShareInfo( (Enums.SNSShareList)(2 * (int)chrIdx + ( typeIdx == (int)Enums.StoryPage.nDate1 ? 0 : 1 )), UIManager.LoadAsset<Texture2D>( string.Empty, StoryFilePathTable.GetTable(chrIdx, typeIdx).SNSimg, true ), StoryFilePathTable.GetTable(chrIdx, typeIdx).SNSment );
	}
	
	/// <summary>
	/// Shows the scene's favor total twice: inside the text10 format and as "+favor". Closing it
	/// via "closePuFavor" runs _EndStory.
	/// </summary>
	void OpenFavorPu()
	{
		GameObject go = UIManager.OpenPu( "Panel_puFavor" );
		go.GetComponentInChildren<UI_Mask4Boy>().SetBoy( (int)chrIdx );
        GameObject.Find( "puFavor_lbl0" ).GetComponent<UILabel>().text = string.Format( Localization.Get("text10"), favor );
		GameObject.Find( "puFavor_lbl1" ).GetComponent<UILabel>().text = "+" + favor;		
	}
	
	/// <summary>
	/// Picks how to leave the scene once the story and any popup are done; the none type does
	/// nothing.
	/// </summary>
	IEnumerator _EndStory()
	{
        if( storyType == Enums.StoryType.none )
        {
            
        }
        else if( storyType == Enums.StoryType.prolog )
        {
            UIManager.LoadLevel( BCSceneManager.ACTION.ACTION_POP );
        }
        else if( storyType == Enums.StoryType.normal )
        {
            // After pages 2, 6 and 10, the story list is put in place when it is not already in
            // the stack; otherwise this scene is popped.
            if( typeIdx == 2 || typeIdx == 6 || typeIdx == 10 )
            {
                if( !BCSceneManager.Instance.IsContainsScene( UIManager.Scene.storyList.ToString() ) )
                {
                    UIManager.LoadLevel( BCSceneManager.ACTION.ACTION_REPLACE, UIManager.Scene.storyList );
                }
                else
                {
                    UIManager.LoadLevel( BCSceneManager.ACTION.ACTION_POP );
                }
            }
            else
            {
                UIManager.LoadLevel( BCSceneManager.ACTION.ACTION_POP );
            }
            
            if( typeIdx == 5 || typeIdx == 9 || typeIdx == 13 )
            {
                // Pages 5, 9 and 13 set the episode-end flag read by the story list.
                Scene_storyList.episodeEnd = true;
            }

            // 스토리 튜토리얼
            if (typeIdx == 1 && !PDataBase.IsClearReview)
            {
                // Page 1 flags the review tutorial until it is cleared.
                Scene_storyList.review = true;
            }
        }
        else if( storyType == Enums.StoryType.dateN || storyType == Enums.StoryType.dateS )
        {
            UIManager.LoadLevel( BCSceneManager.ACTION.ACTION_POP );
        }
		else if( storyType == Enums.StoryType.ending )
		{
            // Endings from page 16 on play the closing animation and then the full illustration;
            // earlier ending pages go straight to the main scene.
            if (typeIdx >= 16)
            {
                yield return StartCoroutine( EndDialogAni() );
                StartCoroutine( OpenIllustFull() );
            }
            else
            {
                EndEnding();
            }
		}
	}
    
    /// <summary>
    /// First read adds fpDateNormal; with item path 0, a bought item and its favor not yet
    /// collected, it adds fpDateNormalbuyItem and hands the whole total to SetDateItemFp instead of
    /// AddFavor. So a first read with the item passes fpDateNormal + fpDateNormalbuyItem there.
    /// </summary>
    void CheckDateFavor()
    {
        if( PDataBase.storyState[(int)chrIdx, typeIdx] != (int)Enums.StoryState.read )
        {
            favor += XMLTableManager.constantsTable[(int)Enums.ConstantsTableType.fpDateNormal].Value;
            if( dateChoiceIdx == 0 )
            {
                if( PDataBase.isSNSShare[( typeIdx == (int)Enums.StoryPage.nDate1 ? 0 : 1 ) + (int)chrIdx * 2, 0, 0] && !PData.boy[(int)chrIdx].getDateItemFp[ typeIdx == (int)Enums.StoryPage.nDate1 ? 0 : 1 ] )
                {
                    favor += XMLTableManager.constantsTable[(int)Enums.ConstantsTableType.fpDateNormalbuyItem].Value;
                    PData.boy[(int)chrIdx].SetDateItemFp( (typeIdx == (int)Enums.StoryPage.nDate1 ? 0 : 1), favor );
                }
                else
                {
                    PData.boy[(int)chrIdx].AddFavor( favor );
                }
            }
            else
            {
                PData.boy[(int)chrIdx].AddFavor( favor );
            }
            // Marking the page read makes later visits take the else branch, where only the item
            // bonus can still be collected.
            PDataBase.UpdateStoryState( chrIdx, typeIdx, Enums.StoryState.read );
            OpenFavorPu();
        }
        else
        {
            // 친밀도 전달용
            if( dateChoiceIdx == 0 )
            {
                if( PDataBase.isSNSShare[( typeIdx == (int)Enums.StoryPage.nDate1 ? 0 : 1 ) + (int)chrIdx * 2, 0, 0] && !PData.boy[(int)chrIdx].getDateItemFp[ typeIdx == (int)Enums.StoryPage.nDate1 ? 0 : 1 ] )
                {
                    favor += XMLTableManager.constantsTable[(int)Enums.ConstantsTableType.fpDateNormalbuyItem].Value;
                    PData.boy[(int)chrIdx].SetDateItemFp( (typeIdx == (int)Enums.StoryPage.nDate1 ? 0 : 1), favor );
                    OpenFavorPu();
                }
                else
                {
                    // Nothing left to grant on a re-read, so the scene is popped without the
                    // popup.
                    UIManager.LoadLevel( BCSceneManager.ACTION.ACTION_POP );
                }
            }
            else
            {
                UIManager.LoadLevel( BCSceneManager.ACTION.ACTION_POP );
            }
        }
    }
    
    
    /// <summary>
    /// Before the prolog is cleared, back returns straight to main; otherwise a two-button confirm
    /// popup runs EndEnding for endings or StoryStop for the rest.
    /// </summary>
    public void OpenStoryStopPu()
    {
        if( !PDataBase.IsClearProlog )
        {
            UIManager.LoadLevel(BCSceneManager.ACTION.ACTION_POPFORNAME, UIManager.Scene.main);
        }
        else
        {
            if( storyType == Enums.StoryType.ending )
            {
                PrinoToSingletonGameObject<UIFramework>.Instance.OpenPopup( StringTable.GetMent(Enums.StringTableType.storyStopPu, 0), "알림", UIFramework.ButtonType.two, EndEnding );
            }
            else
            {
                PrinoToSingletonGameObject<UIFramework>.Instance.OpenPopup( StringTable.GetMent(Enums.StringTableType.storyStopPu, 1), "알림", UIFramework.ButtonType.two, StoryStop );
            }
        }
    }

    void StoryStop( object o )
    {
        UIManager.LoadLevel( BCSceneManager.ACTION.ACTION_POP );
    }
    
    /// <summary>
    /// Static with an ignored argument so it can be passed as a popup callback as well as called
    /// directly.
    /// </summary>
    private static void EndEnding(object o = null)
    {
        UIManager.LoadLevel(BCSceneManager.ACTION.ACTION_POPFORNAME, UIManager.Scene.main);
    }

    /// <summary>
    /// Dispatches by the clicked object's name; the "choice" and "closeItem" tests are substring
    /// matches, checked after the exact names.
    /// </summary>
    public void OnClick(GameObject gui)
    {
        if( gui.name == string.Empty )
        {
            
        }
        else if( gui.name == "back" )
        {
            this.OpenStoryStopPu();
        }
        else if( gui.name == "closeCover" )
        {
            this.StartCoroutine(this.CloseCover());
        }
        else if( gui.name == "next" )
        {
            // Next is blocked on question rows so the story only moves on through a choice.
            if( curTable.ani[0] == (int)Enums.StoryAniType.question || curTable.ani[1] == (int)Enums.StoryAniType.question )
                return;
            
            Next( -1 );
        }
        else if( gui.name == "pageBuyHint" )	// 힌트 버튼
        {
            GameObject go = UIManager.OpenPu( "Panel_buyHint" );
            // The hint popup shows this boy and the hint text type offset by the character index
            // from hint0.
            go.GetComponentInChildren<UI_Boy>().SetBoy( (int)chrIdx, false);
            go.GetComponentInChildren<SetString>().type = (Enums.StringTableType)( (int)Enums.StringTableType.hint0 + (int)chrIdx );
            PDataBase.UpdateWealthInfo();
        }
        else if( gui.name == "buyHint" )		// 팝업 툴팁 버튼
        {
            // The hint costs the priceHint constant in cash; when short, the charge popup
            // is offered.
            if( FenbeNia.WealthInfo.CheckWealth( new FenbeNia.WealthInfo(FenbeNia.WealthInfo.Type.cash, Enums.ConstantsTableType.priceHint) ) == Enums.ErrorCode.S_OK )
            {
                PData.boy[(int)chrIdx].BuyHint();
                UIManager.ClosePu(0);
                SetChoiceBtn();
                UIManager.AudioPlay( "choice_answer" );
            }
            else
            {
                FenbeNia.PrinoToSingletonGameObject<FenbeNia.UIFramework>.Instance.OpenPopup( Localization.Get("text34"), null, FenbeNia.UIFramework.ButtonType.two, UIManager.OpenChargePu );
            }
        }
        else if( gui.name == "closePuFavor" )
        {
            UIManager.ClosePu(0);
            // Closing the favor popup continues to the normal scene exit.
            StartCoroutine(_EndStory());
        }
        else if( gui.name == "buyItem" )
        {
            // Charges for the date item only when this date's share entry is not yet set; with too
            // little cash the charge popup opens and nothing else happens.
            if( !PDataBase.isSNSShare[( typeIdx == (int)Enums.StoryPage.nDate1 ? 0 : 1 ) + (int)chrIdx * 2, 0, 0] )
            {
                if( FenbeNia.WealthInfo.CheckWealth( new FenbeNia.WealthInfo(FenbeNia.WealthInfo.Type.cash, Enums.ConstantsTableType.priceStoryItem) ) != Enums.ErrorCode.S_OK )
                {
                    FenbeNia.PrinoToSingletonGameObject<FenbeNia.UIFramework>.Instance.OpenPopup( Localization.Get("text34"), null, FenbeNia.UIFramework.ButtonType.two, UIManager.OpenChargePu );
                    return;
                }

                PDataBase.ShareSNS( (Enums.SNSShareList)((typeIdx == (int)Enums.StoryPage.nDate1 ? 0 : 1) + (int)chrIdx * 2), Enums.SNSType.twitter, Enums.SNSShareState.show );
                
                // After recording the share state the cat animation plays; a retention string and
                // an analytics event named by character and date slot are then sent.
                StartCoroutine(CatAni());
				
				string ment = chrIdx.ToString() + " 노멀데이트" + ( typeIdx != (int)Enums.StoryPage.nDate1 ? 2 : 1 ) + " 과금";
				BecomeOfferwallAds.Instance.SendRetention( ment );
				
				AdjustEvent adEvent = new AdjustEvent(AdjustCodeTable.GetValue(Enums.AdjustCodeTableType.dateItem, (int)chrIdx * 2 + (typeIdx == (int)Enums.StoryPage.nDate1 ? 0 : 1 )));
				Adjust.trackEvent( adEvent );
            }
            else
            {
                // An item already bought only replays the cat animation.
                StartCoroutine(CatAni());
            }
        }
        else if( gui.name == "closeIllust" )
        {
            switch( storyType )
            {
                // Closing a normal date's illustration settles its favor.
                case Enums.StoryType.dateN :
                    CheckDateFavor();
                    break;
                    
                case Enums.StoryType.dateS :
                    PDataBase.ShareSNS( Enums.SNSShareList.sDate_0 + (int)chrIdx, Enums.SNSType.twitter, Enums.SNSShareState.show );
                
                    // Special dates always use page 7's state; only the first read adds
                    // fpDateSpecial and shows the favor popup, later ones pop the scene.
                    if( PDataBase.storyState[(int)chrIdx, 7] != (int)Enums.StoryState.read )
                    {
                        favor += XMLTableManager.constantsTable[(int)Enums.ConstantsTableType.fpDateSpecial].Value;
                        PData.boy[(int)chrIdx].AddFavor( favor );
                        PDataBase.UpdateStoryState( chrIdx, 7, Enums.StoryState.read );
                        OpenFavorPu();
                    }
                    else
                    {
                        UIManager.LoadLevel( BCSceneManager.ACTION.ACTION_POP );
                    }

                    PrinoToSingletonGameObject<UIFramework>.Instance.SetActiveBanner(true);
                    
                    break;
                    
                case Enums.StoryType.ending :
                    // An ending opened from the story list returns to main; otherwise the scene is
                    // popped.
                    if( BCSceneManager.Instance.IsContainsScene( "storyList" ) )
                    {
                        EndEnding();
                    }
                    else
                    {
                        UIManager.LoadLevel( BCSceneManager.ACTION.ACTION_POP );
                    }
                    PrinoToSingletonGameObject<UIFramework>.Instance.SetActiveBanner(true);
                    break;
            }
        }
        else if( gui.name == "skip" )
        {
            Skip();
        }
        else if( gui.name.Contains( "choice" ) )
        {
            // Choices are ignored until the question animation has played once and after favor was
            // earned, so a scene scores at most one choice.
            if (this.aniChoice.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f || favor > 0)
            {
                return;
            }

            // The option index is parsed from the button name after "choice".
            this.lastChoiceIdx = Lumi.StringRemove0UptoWord(gui.name, "choice");
            
            if( PDataBase.storyState[(int)chrIdx, typeIdx] != (int)Enums.StoryState.read )
            {
                // Favor comes only on the first read: the option's LineDetail number plus the buff
                // constant when active, so "10" with a buff of 2 gives 12.
                favor += int.Parse(curTable.LineDetail[lastChoiceIdx]);
                if( GameObject.Find( "favorBuff" ).transform.GetChild(0).gameObject.activeSelf )
                {
                    favor += XMLTableManager.constantsTable[(int)Enums.ConstantsTableType.fpBuff].Value;
                }
                PData.boy[(int)chrIdx].AddFavor( favor );
                PDataBase.UpdateStoryState( chrIdx, typeIdx, Enums.StoryState.read );
                
                // May unlock the next page: when page typeIdx+1 is closed (pages up to 13) or is
                // the special date.
                int idx = PData.PotionParse( (int)chrIdx, typeIdx );
                if( ( typeIdx <= 13 && PDataBase.storyState[ (int)chrIdx, typeIdx+1 ] == (int)Enums.StoryState.closed )
                    || typeIdx + 1 == (int)Enums.StoryPage.sDate )
                {
                    // A next page that is not a date opens when the potion's level exceeds
                    // (typeIdx+1) % 4 or the ending is cleared; page 4 with potion level 2 opens
                    // page 5 since 2 > 1.
                    if( ( typeIdx + 1 != (int)Enums.StoryPage.nDate1 && typeIdx + 1 != (int)Enums.StoryPage.sDate && typeIdx + 1 != (int)Enums.StoryPage.nDate2 )
                        && ( PData.potion[idx].Lv > ((typeIdx + 1) % 4) || PData.boy[(int)chrIdx].isClearEnding ) )
                    {
                        PDataBase.UpdateStoryState( chrIdx, typeIdx+1, Enums.StoryState.opened );
                        PData.boy[(int)chrIdx].nextEpisode++;
                    }
                    else if( ( ( typeIdx + 1 == (int)Enums.StoryPage.nDate1 || typeIdx + 1 == (int)Enums.StoryPage.sDate || typeIdx + 1 == (int)Enums.StoryPage.nDate2 ) && PData.potion[idx + 1].Lv > ((typeIdx + 2) % 4) )
                        || PData.boy[(int)chrIdx].isClearEnding )
                    {
                        PDataBase.UpdateStoryState( chrIdx, typeIdx+2, Enums.StoryState.opened );
                        PData.boy[(int)chrIdx].nextEpisode++;
                    }
                }
            }
            // ChoiceAni runs alongside Next, which moves to the next row at once.
            StartCoroutine(ChoiceAni());
            Next( -1 );
            UIManager.AudioPlay( "choice_answer" );
        }
        else if( gui.name != string.Empty && gui.name.Contains( "closeItem" ) )
        {
            // Closes the item popup and reads the chosen option from the name after "closeItem".
            UIManager.ClosePu();
            dateChoiceIdx = Lumi.StringRemove0UptoWord( gui.name, "closeItem" );

            // With at least two rows left, option 0 restarts the dialog from LineDetail[0] of the
            // row two ahead, and any other option moves one row on and shows its purchase popup.
            if( curDialogIdx + 2 < table.Length )
            {
                if( dateChoiceIdx == 0 )
                {
                    StartDialog(SetDialog, table[curDialogIdx+2].LineDetail[dateChoiceIdx] );
                }
                else
                {
                    curTable = table[ ++curDialogIdx ];
                    SetInappPu();
                }
            }
            else
            {
                // Near the end of the table the next row's LineDetail entry for the option is
                // passed to StartDialog.
                StartDialog(SetDialog, table[curDialogIdx+1].LineDetail[dateChoiceIdx] );
            }
        }
    }

    /// <summary>
    /// Only logs the dragged-over object's name.
    /// </summary>
    void OnDragOver(GameObject gui)
    {
        Debug.Log("gui.name : " + gui.name);
    }
}
