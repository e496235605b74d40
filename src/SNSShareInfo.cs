using UnityEngine;

/// <summary>
/// What the SNS share button posts: the share entry (its reward), the image and the text.
/// </summary>
public class SNSShareInfo
{
	public Enums.SNSShareList idx;
	public Texture2D tex;
	public string ment;

	public SNSShareInfo()
	{
	}

	public SNSShareInfo(Enums.SNSShareList idx, Texture2D tex, string ment)
	{
		this.idx = idx;
		this.tex = tex;
		this.ment = ment;
	}
}
