using UnityEngine;

/// <summary>
/// Shows the first string-table text of its type on the UILabel of its object.
/// </summary>
public class SetString : MonoBehaviour
{
	Enums.StringTableType _type;

	/// <summary>
	/// Setting it shows the new text at once (a popup may set it right after it is opened).
	/// </summary>
	public Enums.StringTableType type
	{
		get { return _type; }
		set { _type = value; UpdateString(); }
	}

	void OnEnable()
	{
		UpdateString();
	}

	public void UpdateString()
	{
		GetComponent<UILabel>().text = XMLTable.StringTable.GetMent(_type, 0);
	}
}
