using System;
using UnityEngine;

/// <summary>
/// The message dialog of the ui/YesNoDialog prefab, with one (OK) or two (Yes and No) buttons.
/// CommonApiBase fills it in after creating it. The prefab's labels are found by name (Title,
/// Message, YesLabel, NoLabel), as are its MessageBg sprite and its YesButton and NoButton.
/// A button press answers through action and destroys the dialog, which ends the task waiting on it.
/// </summary>
public class YesNoDialogControl : MonoBehaviour
{
    public int buttonCount = 2;
    public string message;
    public string title;
    public bool isModal;
    public bool isCenteringOnStart;
    public bool BackKeyEnable;
    /// <summary>
    /// The answer that the back key gives when it is enabled.
    /// </summary>
    public bool BackKeyAction = true;
    public float messageBgHeight;
    /// <summary>
    /// When set, the text of the first button on Start.
    /// </summary>
    public string okButtonTextOnStart;
    public UIWidget.Pivot? msgPivot;
    public Action<bool> action;

    void Start()
    {
        UIUtil.SetUiChildStringValue(gameObject, "Title", title);
        UIUtil.SetUiChildStringValue(gameObject, "Message", message);
        if (okButtonTextOnStart != null)
        {
            UIUtil.SetUiChildStringValue(gameObject, "YesLabel", okButtonTextOnStart);
        }
        if (msgPivot.HasValue)
        {
            foreach (UILabel label in UIUtil.GetUiChildList(gameObject))
            {
                if (label.name == "Message")
                {
                    label.pivot = msgPivot.Value;
                }
            }
        }
        // NGUI sizes a sprite by its local scale.
        Transform messageBg = transform.Find("MessageBg");
        if (messageBg != null && messageBgHeight > 0f)
        {
            messageBg.localScale = new Vector3(messageBg.localScale.x, messageBgHeight, messageBg.localScale.z);
        }
        if (isCenteringOnStart)
        {
            transform.localPosition = new Vector3(0f, 0f, transform.localPosition.z);
        }
        UpdateButtonPosition();
    }

    public void SetButtonText(string yesLabel, string noLabel)
    {
        UIUtil.SetUiChildStringValue(gameObject, "YesLabel", yesLabel);
        UIUtil.SetUiChildStringValue(gameObject, "NoLabel", noLabel);
    }

    /// <summary>
    /// With one button the No button is hidden and the Yes button centred; with two both show.
    /// </summary>
    public void UpdateButtonPosition()
    {
        Transform yesButton = transform.Find("YesButton");
        Transform noButton = transform.Find("NoButton");
        if (noButton != null)
        {
            noButton.gameObject.SetActive(buttonCount > 1);
        }
        if (yesButton != null && buttonCount == 1)
        {
            yesButton.localPosition = new Vector3(0f, yesButton.localPosition.y, yesButton.localPosition.z);
        }
    }

    public void OnClickYes()
    {
        Answer(true);
    }

    public void OnClickNo()
    {
        Answer(false);
    }

    public void OnBackKey()
    {
        if (BackKeyEnable)
        {
            Answer(BackKeyAction);
        }
    }

    void Answer(bool value)
    {
        if (action != null)
        {
            action(value);
        }
        Destroy(gameObject);
    }
}
