using System;
using UnityEngine;

/// <summary>
/// Hands the button presses of a general UI panel to one handler (CommonApiBase.CreateGeneralUi).
/// A button tells it with OnButtonClick(its object); the handler gets the panel and the button.
/// </summary>
public class GeneralPanelControl : MonoBehaviour
{
    public Action<GameObject, GameObject> onClickAction;

    public void OnButtonClick(GameObject button)
    {
        if (onClickAction != null)
        {
            onClickAction(gameObject, button);
        }
    }
}
