// Stand-in for the NGUI plug-in, written for this project: a scroll bar.
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
    float m_scrollValue;

    // 0 at the start of the content, 1 at the end; kept within [0, 1].
    public float scrollValue
    {
        get
        {
            return m_scrollValue;
        }
        set
        {
            m_scrollValue = Mathf.Clamp01(value);
        }
    }
}
