using UnityEngine;
using Xunit;

public class LabelToolTests : GameTest
{
    [Fact]
    public void ChangeFontTypeRefontsEveryLabelAndCountsStaticAndLocalizedOnes()
    {
        GameObject panel = new GameObject("panel");
        ChangeFontType tool = panel.AddComponent<ChangeFontType>();
        UILabel[] labels = new UILabel[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject go = new GameObject("lbl" + i);
            go.transform.parent = panel.transform;
            labels[i] = go.AddComponent<UILabel>();
            labels[i].text = "t" + i;
        }
        labels[1].gameObject.SetActive(false);
        labels[2].gameObject.AddComponent<UILocalize>();
        UIFont font = new GameObject("font").AddComponent<UIFont>();

        tool.OnRevertFontType(font);
        Assert.All(labels, l => Assert.Same(font, l.bitmapFont));
        tool.OnShowStaticLabel();
        Assert.Contains("Log: *** Static Label Count : 2 ***", Debug.Entries);
        Assert.Contains("Log: - LabelName : lbl1, Text : t1", Debug.Entries);
        Debug.Entries.Clear();
        tool.OnShowLocalizeLabel();
        Assert.Equal(new[] { "Log: - LabelName : lbl2, Text : t2", "Log: *** Localize Label Count : 1 ***" }, Debug.Entries);

        tool.OnChangeTextByKey("t2", "text1");
        Assert.Equal(new[] { "t0", "t1", Localization.Get("text1") }, System.Array.ConvertAll(labels, l => l.text));
        Assert.Equal("text1", labels[2].GetComponent<UILocalize>().key);
    }

    [Fact]
    public void PuWealthEventMarksClearedEventsFromTheFourthOnWhenShown()
    {
        GameObject panel = new GameObject("Panel_puWealthEvent");
        panel.SetActive(false);
        PuWealthEvent pu = panel.AddComponent<PuWealthEvent>();
        pu.goClearEvent = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject item = new GameObject("event" + i);
            item.transform.parent = panel.transform;
            pu.goClearEvent[i] = new GameObject("clear");
            pu.goClearEvent[i].transform.parent = item.transform;
            pu.goClearEvent[i].SetActive(false);
            new GameObject("btn").transform.parent = item.transform;
        }
        PDataBase.isClearWealthEvent[2] = true;
        PDataBase.isClearWealthEvent[4] = true;

        panel.SetActive(true);
        Assert.Equal(new[] { false, true, false }, System.Array.ConvertAll(pu.goClearEvent, g => g.activeSelf));
        Assert.Equal(new[] { true, false, true }, System.Array.ConvertAll(pu.goClearEvent, g => g.transform.parent.GetChild(1).gameObject.activeSelf));
    }
}
