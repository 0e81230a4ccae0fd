using UnityEngine;

/// <summary>
/// Keeps the object that has the pad or key focus in a window. Selection is told to the objects
/// the NGUI way: OnSelect(false) to the one losing the focus, OnSelect(true) to the one getting it.
/// </summary>
public class UIFocusableComponent : MonoBehaviour
{
    private GameObject m_selected_object;

    public GameObject selectedObject
    {
        get
        {
            return m_selected_object;
        }
    }

    /// <summary>
    /// Gives obj the focus. Without force, selecting the object that has the focus does nothing.
    /// </summary>
    public void SelectObject(GameObject obj, bool force)
    {
        if (!force && obj == m_selected_object)
        {
            return;
        }
        if (m_selected_object != null)
        {
            m_selected_object.SendMessage("OnSelect", false, SendMessageOptions.DontRequireReceiver);
        }
        m_selected_object = obj;
        if (obj != null)
        {
            obj.SendMessage("OnSelect", true, SendMessageOptions.DontRequireReceiver);
        }
    }
}
