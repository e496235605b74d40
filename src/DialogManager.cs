/*
 * Runs a story dialog as a walk over an array of StoryTable rows. SetDialog stores the character,
 * story index and an optional file path in static fields. StartDialog then resolves and loads the
 * rows, stores the caller's callback and shows row 0. Each later Next moves curTable forward and
 * calls that callback with null, and EndStory runs once the rows run out. Skip fast-forwards to
 * the next question or inapp row. Subclasses supply EndStory and use the protected helpers to draw
 * curTable's scene, name, line, choices and sound.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using XMLTable;
using System.Linq;
using FenbeNia;

public abstract class DialogManager : PrinoToSingletonNewGameObject<DialogManager>
{


    protected abstract void EndStory();

    /// <summary>
    /// All rows of the loaded story, indexed by curDialogIdx.
    /// </summary>
    public StoryTable[] table;
    public StoryTable curTable;

    /// <summary>
    /// These static fields are written by SetDialog and read by StartDialog, so they are shared by
    /// every DialogManager and outlive any one instance.
    /// </summary>
    public static Enums.StoryType storyType;
    public static Enums.ChrList chrIdx;
    public int testStoryStartIdx = 0;
    public static int typeIdx;
    public static string filePath;

    protected int curDialogIdx { get; set; }
    protected bool isSkip { get; set; }

    protected Action<object> act;

    public UILabel lblName;
    public UILabel lblLine;
    public UILabel[] lblChoice;

    public UI2DSprite sp2dScene;
    public GameObject goChr;

    /// <summary>
    /// Index into the current row's Line array to show instead of line0; -1 means none, and
    /// SetNameAndLine resets it after one use.
    /// </summary>
    protected int lastChoiceIdx = -1;


    private void Start()
    {
        Init();
        InitUI();
    }

    private void Update()
    {
    }

    private void Init()
    {
    }

    public static void SetDialog(Enums.StoryType _storyType, Enums.ChrList _chrIdx, int _typeIdx = 0, string _filePath = null)
    {
        DialogManager.storyType = _storyType;
        DialogManager.chrIdx = _chrIdx;
        DialogManager.typeIdx = _typeIdx;
        DialogManager.filePath = _filePath;
    }

    public void StartDialog(Action<object> act, string _filePath = null)
    {
        if (_filePath == null)
        {
            // Takes the typeIdx-th row among those whose chr matches chrIdx, in table order;
            // ElementAt throws if there are fewer matches.
            _filePath = XMLTableManager.storyFilePathTable.Where(t => t.chr == (int)chrIdx).ElementAt(typeIdx).filePath;
        }
        // A path given to SetDialog overrides both the argument and the lookup, and is cleared so
        // it applies to one StartDialog only.
        if (filePath != null)
        {
            _filePath = filePath;
            filePath = null;
        }
        table = XMLTableManager.Load<StoryTable>("story/" + _filePath);
        if (Lumi.IsDebugBuild())
        {
            XMLDownloader.LoadFromWWW<StoryTable>(this.table, _filePath);
        }
        this.act = act;
        // Passing 0 sets the index directly, so a restarted dialog always begins at row 0 whatever
        // row it was on.
        this.Next(0);
    }

    protected IEnumerator EndDialogAni()
    {
        PrinoToSingletonGameObject<FenbeNia.UIFramework>.Instance.AniFadeIn(false, 2.1f);
        yield return new WaitForSeconds(2f);
    }

    /// <summary>
    /// With -1 it advances one row, otherwise it jumps to idx. With 10 rows, Next() at row 9
    /// reaches 10, calls EndStory and returns false while curTable stays on row 9. StartDialog must
    /// have run first so table and act are set.
    /// </summary>
    public bool Next(int idx = -1)
    {
        if (idx == -1)
            this.curDialogIdx++;
        else
            this.curDialogIdx = idx;

        if (Lumi.IsDebugBuild())
        {
            print("curDialogIdx : " + this.curDialogIdx + ", table.Length : " + this.table.Length);
        }
        if (this.curDialogIdx >= this.table.Length)
        {
            this.EndStory();
            return false;
        }
        this.curTable = this.table[this.curDialogIdx];

        this.act(null);

        return true;
    }

    public void Skip()
    {
        while (this.curDialogIdx < this.table.Length)
        {
            this.curTable = this.table[this.curDialogIdx];
            // With ani false the coroutine takes the branch that never yields, so each row's
            // background is set during this call and the last one passed wins.
            StartCoroutine(SetScene(false));

            if (this.curTable.ani[0] == (int)Enums.StoryAniType.question || this.curTable.ani[0] == (int)Enums.StoryAniType.inapp)
            {
                // Shows the row before the stopping row as the question text; the very first row
                // shows itself.
                this.curTable = this.table[Math.Max(this.curDialogIdx - 1, 0)];
                // SetNameAndLine reads curTable, which is why curTable is pointed at the earlier
                // row for this call and set back afterwards.
                this.SetNameAndLine();
                this.curTable = this.table[this.curDialogIdx];
                this.Next(this.curDialogIdx);
                return;
            }
            this.curDialogIdx++;
        }
        this.EndStory();
    }

    private void InitUI()
    {
    }
    private void OnClick(GameObject gui)
    {
        print("gui.name : " + gui.name);
    }

    protected IEnumerator SetScene(bool ani = true)
    {
        if (this.curTable.scene != "-")
        {
            Sprite sp2d = UIManager.LoadAsset<Sprite>("image/story/bg/", this.curTable.scene);
            // The first row, and any call with ani false, swaps the sprite at once without a fade.
            if (this.curDialogIdx > 0 && ani)
            {
                int t = XMLTableManager.constantsTable[(int)Enums.ConstantsTableType.timeFadeIO].Value;
                PrinoToSingletonGameObject<UIFramework>.Instance.AniFadeInOut(t);
                // The swap happens halfway through AniFadeInOut(t); with t = 2 it occurs after 1
                // second.
                yield return new WaitForSeconds(t / 2f);
                this.sp2dScene.sprite2D = sp2d;
                yield return null;
            }
            else
            {
                this.sp2dScene.sprite2D = sp2d;
            }
        }
    }
    /// <summary>
    /// A name of "-" clears the label. The tokens fullName and userName are replaced with the
    /// player's names, and literal backslash-n pairs become line breaks. A question row without a
    /// pending choice leaves the previous line text in place.
    /// </summary>
    protected void SetNameAndLine()
    {
        string fullNameTag = "fullName";
        string userNameTag = "userName";
        if (this.curTable.name != "-")
        {
            this.lblName.text = (this.curTable.name).Replace(fullNameTag, PData.FullName).Replace(userNameTag, PDataBase.name[1]);
        }
        else
        {
            this.lblName.text = string.Empty;
        }

        // lastChoiceIdx must be 0 to 2, because Line holds line0, line1 and line2.
        if (lastChoiceIdx != -1)
        {
            
            this.lblLine.text = this.curTable.Line[this.lastChoiceIdx].Replace(fullNameTag, PData.FullName).Replace(userNameTag, PDataBase.name[1]).Replace(@"\n", "\n");
            this.lastChoiceIdx = -1;
        }
        else if (this.curTable.ani[0] != (int)Enums.StoryAniType.question)
        {
            this.lblLine.text = this.curTable.Line[0].Replace(fullNameTag, PData.FullName).Replace(userNameTag, PDataBase.name[1]).Replace(@"\n", "\n");
        }

        // Each call fades the line label in from alpha 0 to 1 over half a second, even when its
        // text did not change.
        TweenAlpha.Begin(this.lblLine.gameObject, 0.5f, 1f).from = 0f;
        Lumi.TweenResetStart(this.lblLine.gameObject);
    }

    protected void SetChoice()
    {
        // lblChoice needs at least three labels, one for each of line0 to line2.
        this.lblChoice[0].text = this.curTable.line0;
        this.lblChoice[1].text = this.curTable.line1;
        this.lblChoice[2].text = this.curTable.line2;
    }

    protected void PlaySound(float delay = 0)
    {
        // A value of "-" means this row plays no music or sound effect.
        if (this.curTable.bgm != "-")
            FenbeNia.UIManagerBase<UIManager>.AudioPlayMusic(this.curTable.bgm);
        if (this.curTable.sfx != "-")
            FenbeNia.UIManagerBase<UIManager>.AudioPlay(this.curTable.sfx, delay, true);
    }
}
