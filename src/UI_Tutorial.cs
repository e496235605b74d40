/*
 * Steps through the tutorial table row by row. idx (current row) and arrowIdx (last shown arrow
 * child) are static, so they outlast this object and reset only when a Scene_ingame exists at
 * start. Each step hides the previous arrow, advances idx and waits the previous row's delay. By
 * row type it then opens the speech popup, shows the next arrow, or both; some fixed rows also
 * refresh the in-game tutorial UI. Reaching the last row ends the tutorial.
 */
using UnityEngine;
using FenbeNia;
using System.Collections;
using System.Globalization;

public class UI_Tutorial : MonoBehaviour
{
    #region // variable --------------------------------
    enum State
    {
        none,
        open,
        close,
        ment,
        choice,
    }
    State state = State.none;

    public static int idx = -1;
    static int arrowIdx = -1;
    public static bool flag4toggle = false;
    public Sprite[] puTutorial_sp;
    public GameObject puTutorial_go;
    public UI2DSprite puTutorial_sp2d;
    public UILabel puTutorial_lbl;
    public Transform trStepParent;
    #endregion


    #region // func -------------------------------------
    void Start()
    {
        Init();
        InitUI();
    }

    void Init()
    {
        var objIngame = FindObjectOfType<Scene_ingame>();
        if (objIngame)
        {
            idx = -1;
            arrowIdx = -1;
        }
    }

    void InitUI()
    {        
        NextTutorial();
    }

    public void NextTutorial()
    {
        StartCoroutine(_NextTutorial());
    }

    IEnumerator _NextTutorial()
    {
        if (arrowIdx > -1)
        {
            trStepParent.GetChild(arrowIdx).gameObject.SetActive(false);
        }
        ++idx;

        float delay;
        // The previous row's ment_delay acts as a delay only if it parses as an invariant-culture
        // number; otherwise the step starts at once. OpenMentPu shows the same field as text.
        if (idx >= 1 && float.TryParse(XMLTableManager.tutorialTable[idx - 1].ment_delay, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out delay))
        {
            yield return new WaitForSeconds(delay);
        }

        #region --- step별 추가 action
        if (idx == 28)
        {            
            puTutorial_go.SetActive(false);

            var objIngame = FindObjectOfType<Scene_ingame>();
            if (objIngame)
            {
                objIngame.SetTutorialUI();
            }
            yield return new WaitForSeconds(1f);
        }
        else if (idx == (43 + 12))
        {
            yield return new WaitForSeconds(4f);
        }
        #endregion

        if (XMLTableManager.tutorialTable == null)
        {
            yield break;
        }
        // Type 0 shows only the popup, 1 only the next arrow, and 2 both; other values show
        // nothing. In case 2, NextStep runs before OpenMentPu because NextStep hides the popup.
        switch (XMLTableManager.tutorialTable[idx].type)
        {
            case 0:
                OpenMentPu();
                break;
            case 1:
                NextStep();
                break;
            case 2:
                NextStep();
                OpenMentPu();
                break;
        }

        #region --- step별 추가 action
        if (idx == (43 + 23) || idx == (43 + 24) || idx == (43 + 25))
        {
            var objIngame = FindObjectOfType<Scene_ingame>();
            if (objIngame)
            {
                objIngame.SetTutorialUI();
            }
        }
        #endregion
    }

    void NextStep()
    {
        puTutorial_go.SetActive(false);
        // Uses a pre-increment, so arrow children must be ordered like the type 1 and 2 rows, each
        // of which shows the next child.
        trStepParent.GetChild(++arrowIdx).gameObject.SetActive(true);
    }

    void OpenMentPu()
    {
        puTutorial_go.SetActive(true);
        puTutorial_go.transform.GetChild(1).localPosition = new Vector2(20f, XMLTableManager.tutorialTable[idx].posY);
        // chr_btnName holds a number used as an index into puTutorial_sp.
        puTutorial_sp2d.sprite2D = puTutorial_sp[int.Parse(XMLTableManager.tutorialTable[idx].chr_btnName)];
        puTutorial_lbl.text = XMLTableManager.tutorialTable[idx].ment_delay;
        TweenAlpha.Begin(puTutorial_lbl.gameObject, 0.5f, 1).from = 0f;
        Prisalin.TweenResetStart(puTutorial_lbl.gameObject);
    }

    public void PrevTutorial()
    {
        if (arrowIdx > -1)
        {
            trStepParent.GetChild(arrowIdx).gameObject.SetActive(false);
        }
        // Minus two, because NextTutorial adds one back, so this goes back one step. The arrow
        // index drops by one for each arrow step among the one left and the one shown again,
        // since showing an arrow step adds one back.
        idx -= 2;
        // Example: at idx 10 with arrowIdx 5, and rows 10 and 9 both arrow steps, idx becomes 8
        // and arrowIdx 3. NextTutorial then moves to row 9, and NextStep shows arrow 4 again. idx
        // must be at least 1, or row -1 is read.
        arrowIdx -= (XMLTableManager.tutorialTable[idx + 2].type > 0 ? 1 : 0) + (XMLTableManager.tutorialTable[idx + 1].type > 0 ? 1 : 0);
        NextTutorial();
    }

    public void EndTutorialDel(object o)
    {
        trStepParent.gameObject.SetActive(false);

        puTutorial_go.SetActive(false);
        // A temporary object is built only to reach the "clearTutorial" branch, and removed
        // after.
        GameObject clear = new GameObject("clearTutorial");
        OnClick(clear);
        Destroy(clear);
    }

    void OnClick(GameObject gui)
    {
        if (gui.name == string.Empty)
        {

        }
        else if (gui.name == "nextTutorial")
        {
            // Ends instead of advancing when idx already sits on the last row, for example row 69
            // of 70.
            if (idx >= XMLTableManager.tutorialTable.GetLength(0) - 1)
            {
                EndTutorialDel(null);
                return;
            }
            NextTutorial();
        }
        else if (gui.name == "clearTutorial")
        {
            if (PDataBase.isClearTutorial[0] == false)
            {
                PDataBase.ClearTutorial(0);
            }            
            Destroy(gameObject);
        }
        else if (gui.name == "skipTutorial")
        {
            // Skipping re-enables the in-game scroll views and the showhide collider before
            // ending.
            var objIngame = FindObjectOfType<Scene_ingame>();
            if (objIngame)
            {
                foreach (var sv in objIngame.sv)
                {
                    sv.enabled = true;
                }
                GameObject.Find("showhide").GetComponent<BoxCollider>().enabled = true;
            }
            EndTutorialDel(null);
        }
        else if (gui.name == string.Empty)
        {

        }
        else if (gui.name.Contains("asdf"))
        {

        }
    }

    void OnDragOver(GameObject gui)
    {
        print("gui.name : " + gui.name);

        if (gui.name == string.Empty)
        {

        }
    }
    #endregion
}
