// Stand-in for the NGUI plug-in, written for this project: widgets, sprites and labels.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    // The point of the widget that its position refers to.
    public enum Pivot
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight
    }

    Color m_color = Color.white;
    Pivot m_pivot = Pivot.Center;

    public Color color
    {
        get
        {
            return m_color;
        }
        set
        {
            m_color = value;
        }
    }

    public Pivot pivot
    {
        get
        {
            return m_pivot;
        }
        set
        {
            m_pivot = value;
        }
    }
}

public class UISprite : UIWidget
{
    string m_spriteName = string.Empty;

    public string spriteName
    {
        get
        {
            return m_spriteName;
        }
        set
        {
            m_spriteName = value;
        }
    }
}

public class UILabel : UIWidget
{
    string m_text = string.Empty;

    public string text
    {
        get
        {
            return m_text;
        }
        set
        {
            m_text = value;
        }
    }
}
