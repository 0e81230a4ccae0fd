// Stand-in for the NGUI plug-in, written for this project: a draggable panel with scroll bars.
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
    public UIScrollBar horizontalScrollBar;
    public UIScrollBar verticalScrollBar;

    // Height and width of the content, from the children's local positions.
    Vector2 m_contentSize;
    bool m_boundsKnown;

    // Recomputes the content size when asked (or never done), then brings the scroll bars back
    // inside their range: with no room to scroll they go back to the start.
    public void UpdateScrollbars(bool recalculateBounds)
    {
        if (recalculateBounds || !m_boundsKnown)
        {
            m_contentSize = MeasureContent();
            m_boundsKnown = true;
        }
        Sync(horizontalScrollBar, m_contentSize.x);
        Sync(verticalScrollBar, m_contentSize.y);
    }

    static void Sync(UIScrollBar bar, float contentLength)
    {
        if (bar == null)
        {
            return;
        }
        bar.scrollValue = contentLength > 0f ? bar.scrollValue : 0f;
    }

    Vector2 MeasureContent()
    {
        if (transform.childCount == 0)
        {
            return Vector2.zero;
        }
        Vector3 first = transform.GetChild(0).localPosition;
        float minX = first.x;
        float maxX = first.x;
        float minY = first.y;
        float maxY = first.y;
        foreach (Transform child in transform)
        {
            Vector3 p = child.localPosition;
            minX = Mathf.Min(minX, p.x);
            maxX = Mathf.Max(maxX, p.x);
            minY = Mathf.Min(minY, p.y);
            maxY = Mathf.Max(maxY, p.y);
        }
        return new Vector2(maxX - minX, maxY - minY);
    }
}
