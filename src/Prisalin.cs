using UnityEngine;

/// <summary>
/// Small helpers; FenbeNia.Lumi forwards its members of the same names here.
/// </summary>
public static class Prisalin
{
	/// <summary>
	/// One step forward (or back) from idx, wrapping inside [min, max]: 4 forward in 0..4 gives 0.
	/// </summary>
	public static int GetCircularIdx(this int idx, bool forward, int min, int max)
	{
		int count = max - min + 1;
		return min + ((idx - min + (forward ? 1 : -1)) % count + count) % count;
	}

	/// <summary>
	/// The number that follows word: "tab3" with "tab" gives 3.
	/// </summary>
	public static int StringRemove0UptoWord(this string s, string word)
	{
		return int.Parse(s.Substring(s.IndexOf(word) + word.Length));
	}

	/// <summary>
	/// "rrggbb" plus an alpha of 0 to 255.
	/// </summary>
	public static Color HexToColor(string hex, int alpha)
	{
		int rgb = System.Convert.ToInt32(hex, 16);
		return new Color((rgb >> 16 & 0xff) / 255f, (rgb >> 8 & 0xff) / 255f, (rgb & 0xff) / 255f, alpha / 255f);
	}

	/// <summary>
	/// Plays every tween on go again from its start.
	/// </summary>
	public static void TweenResetStart(GameObject go)
	{
		foreach (UITweener tween in go.GetComponents<UITweener>())
		{
			tween.ResetToBeginning();
			tween.PlayForward();
		}
	}
}
