using System;
using UnityEngine;

/// <summary>
/// The dialog of the ui/InputDialog prefab: a title, a message, an input field and OK and Cancel
/// buttons. CommonApiBase fills it in after creating it; on Start the labels found by name (Title,
/// Message, OkLabel, CancelLabel) and the MessageBg sprite show it and the prefab's UIInput takes
/// the text, length and keyboard. A button press answers through action with the typed text and
/// destroys the dialog, which ends the task waiting on it.
/// </summary>
public class InputDialogControl : MonoBehaviour
{
    public string title;
    public string message;
    public float messageBgHeight;
    public int inputMaxChars;
    public string inputText;
    public UIInput.KeyboardType inputKeyboardType;
    public Action<bool, string> action;

    void Start()
    {
        UIUtil.SetUiChildStringValue(gameObject, "Title", title);
        UIUtil.SetUiChildStringValue(gameObject, "Message", message);
        // NGUI sizes a sprite by its local scale.
        Transform messageBg = transform.Find("MessageBg");
        if (messageBg != null && messageBgHeight > 0f)
        {
            messageBg.localScale = new Vector3(messageBg.localScale.x, messageBgHeight, messageBg.localScale.z);
        }
        UIInput input = GetComponentInChildren<UIInput>();
        if (input != null)
        {
            input.text = inputText;
            input.maxChars = inputMaxChars;
            input.type = inputKeyboardType;
        }
    }

    public void SetButtonText(string okLabel, string cancelLabel)
    {
        UIUtil.SetUiChildStringValue(gameObject, "OkLabel", okLabel);
        UIUtil.SetUiChildStringValue(gameObject, "CancelLabel", cancelLabel);
    }

    public void OnClickOk()
    {
        Answer(true);
    }

    public void OnClickCancel()
    {
        Answer(false);
    }

    void Answer(bool value)
    {
        UIInput input = GetComponentInChildren<UIInput>();
        if (input != null)
        {
            inputText = input.text;
        }
        if (action != null)
        {
            action(value, inputText);
        }
        Destroy(gameObject);
    }
}
