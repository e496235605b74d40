// Stand-in for NGUI: layout and scrolling (UIGrid, UITable, UIScrollView, SpringPanel, UIEventTrigger)
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;
}

// Lays the active children out side by side by their widget widths, `columns` to a row (0: one row).
public class UITable : MonoBehaviour
{
    public int columns;

    public void Reposition()
    {
        List<Transform> items = new List<Transform>();
        foreach (Transform child in transform)
        {
            if (child.gameObject.activeSelf)
            {
                items.Add(child);
            }
        }
        float x = 0f, y = 0f, rowHeight = 0f;
        for (int i = 0; i < items.Count; i++)
        {
            if (columns > 0 && i > 0 && i % columns == 0)
            {
                x = 0f;
                y -= rowHeight;
                rowHeight = 0f;
            }
            UIWidget w = items[i].GetComponent<UIWidget>();
            items[i].localPosition = new Vector3(x, y, 0f);
            x += w != null ? w.width : 0;
            rowHeight = Mathf.Max(rowHeight, w != null ? w.height : 0);
        }
    }
}

public class UIScrollView : MonoBehaviour
{
}

// While enabled the panel springs toward `target`; here it lands there at the end of the frame and stops.
public class SpringPanel : MonoBehaviour
{
    public Vector3 target;

    protected void LateUpdate()
    {
        transform.localPosition = target;
        enabled = false;
    }
}

public class UIEventTrigger : MonoBehaviour
{
}
