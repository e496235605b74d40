/*
 * Builds a panel with three labels, lbl1 inactive and lbl2 localized. It checks that
 * ChangeFontType sets one font on all of them, logs static and localized labels with their counts,
 * and turns a label's text into a localization key.
 */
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

        // lbl1 is inactive, yet it is still refonted and counted among the 2 static labels.
        tool.OnRevertFontType(font);
        Assert.All(labels, l => Assert.Same(font, l.bitmapFont));
        tool.OnShowStaticLabel();
        Assert.Contains("Log: *** Static Label Count : 2 ***", Debug.Entries);
        Assert.Contains("Log: - LabelName : lbl1, Text : t1", Debug.Entries);
        Debug.Entries.Clear();
        tool.OnShowLocalizeLabel();
        Assert.Equal(new[] { "Log: - LabelName : lbl2, Text : t2", "Log: *** Localize Label Count : 1 ***" }, Debug.Entries);

        // Only the label whose text is t2 changes: it takes text1's localized value and its
        // UILocalize key becomes text1.
        tool.OnChangeTextByKey("t2", "text1");
        Assert.Equal(new[] { "t0", "t1", Localization.Get("text1") }, System.Array.ConvertAll(labels, l => l.text));
        Assert.Equal("text1", labels[2].GetComponent<UILocalize>().key);
    }
}
