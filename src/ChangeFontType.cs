/*
 * Debug helpers that act on every UILabel under this object, inactive ones included. One method
 * swaps the bitmap font. Three log label names and texts: all labels, labels without a UILocalize,
 * and labels with one. The last replaces any label whose text matches exactly with a localized
 * string. Each method gathers the labels itself, so none depends on another being called first.
 */
using UnityEngine;

public class ChangeFontType : MonoBehaviour
{
	public void OnRevertFontType(UIFont _uiFont)
	{
		// Passing true also returns labels on inactive children, and the search includes this
		// object's own UILabel if it has one.
		UILabel[] componentsInChildren = base.GetComponentsInChildren<UILabel>(true);
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			UnityEngine.Debug.Log("LabelName  " + componentsInChildren[i].name + "ChangeSuccess!!");
			componentsInChildren[i].bitmapFont = _uiFont;
		}
	}

	public void OnShowLabelText()
	{
		UILabel[] componentsInChildren = base.GetComponentsInChildren<UILabel>(true);
		UnityEngine.Debug.Log("**** Label Count : " + componentsInChildren.Length + " ***");
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			UnityEngine.Debug.Log(string.Concat(new object[]
			{
				"- LabelName : ",
				componentsInChildren[i].name,
				", Text : ",
				componentsInChildren[i].text
			}));
		}
	}

	public void OnShowStaticLabel()
	{
		UILabel[] componentsInChildren = base.GetComponentsInChildren<UILabel>(true);
		int labelCount = 0;
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			// A label with no UILocalize component counts as static; its text is logged and
			// counted, and the total is printed after the loop.
			if (componentsInChildren[i].GetComponent<UILocalize>() == null)
			{
				UnityEngine.Debug.Log(string.Concat(new object[]
				{
					"- LabelName : ",
					componentsInChildren[i].name,
					", Text : ",
					componentsInChildren[i].text
				}));
				labelCount++;
			}
		}
		UnityEngine.Debug.Log("*** Static Label Count : " + labelCount + " ***");
	}

	public void OnShowLocalizeLabel()
	{
		UILabel[] componentsInChildren = base.GetComponentsInChildren<UILabel>(true);
		int labelCount = 0;
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			if (componentsInChildren[i].GetComponent<UILocalize>() != null)
			{
				UnityEngine.Debug.Log(string.Concat(new object[]
				{
					"- LabelName : ",
					componentsInChildren[i].name,
					", Text : ",
					componentsInChildren[i].text
				}));
				labelCount++;
			}
		}
		UnityEngine.Debug.Log("*** Localize Label Count : " + labelCount + " ***");
	}

	public void OnChangeTextByKey(string _FindingText, string _Key)
	{
		UnityEngine.Debug.Log(string.Concat(new string[]
		{
			"FindingText : ",
			_FindingText,
			" , Key : ",
			_Key
		}));
		UILabel[] componentsInChildren = base.GetComponentsInChildren<UILabel>(true);
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			// Only an exact, case-sensitive match is replaced, and every matching label changes,
			// so duplicates of the same text all get the new value.
			if (componentsInChildren[i].text == _FindingText)
			{
				componentsInChildren[i].text = Localization.Get(_Key);
				UILocalize component = componentsInChildren[i].GetComponent<UILocalize>();
				// Updating the key keeps a localized label's component in step with the text set
				// just above.
				if (component != null)
				{
					component.key = _Key;
				}
			}
		}
	}
}
