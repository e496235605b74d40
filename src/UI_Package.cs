/*
 * Greys out a package button once bought. The index comes from the object name via
 * Prisalin.StringRemove0UptoWord and "pkg". Index 3 is checked by the confession SKU name in the
 * extra dictionary; any other index is checked in the buyPkg array.
 */
using UnityEngine;
using FenbeNia;

public class UI_Package : MonoBehaviour
{
    #region // variable ------------------
    int idx = 0;
    #endregion

    #region // func ---------
    void OnEnable()
    {
        idx = Prisalin.StringRemove0UptoWord(gameObject.name, "pkg");

        CheckPkg();
    }

    void Start()
    {

    }

    void Update()
    {

    }

    public void CheckPkg()
    {
        if (idx == 3)
        {
            if (PDataBase.buyPkgExtra.ContainsKey(Enums.SKU.rental_package_confession.ToString()))
            {
                UpdateBtn();
            }
        }
        else if (PDataBase.buyPkg[idx])
        {
            UpdateBtn();
        }
    }
    private void UpdateBtn()
    {
        // Hides the first two grandchildren and shows the third, then turns off the collider and
        // button so the button can't be pressed.
        this.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
        this.transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
        this.transform.GetChild(0).GetChild(2).gameObject.SetActive(true);
        this.transform.GetChild(0).GetComponent<BoxCollider>().enabled = false;
        this.transform.GetChild(0).GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);
    }
    #endregion
}
