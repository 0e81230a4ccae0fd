using System;
using UnityEngine;

/// <summary>
/// The text box of the ui/InputTextBox prefab: a message, an input field and an OK button.
/// CommonApiBase fills it in after creating it; on Start the labels found by name (Title, Message)
/// show it and the prefab's UIInput takes the text. The OK button hands the typed text to action
/// and destroys the box, which ends the task waiting on it.
/// </summary>
public class TextInputControl : MonoBehaviour
{
    public string message;
    public string title;
    public string inputText;
    public Action<string> action;

    void Start()
    {
        UIUtil.SetUiChildStringValue(gameObject, "Title", title);
        UIUtil.SetUiChildStringValue(gameObject, "Message", message);
        UIInput input = GetComponentInChildren<UIInput>();
        if (input != null)
        {
            input.text = inputText;
        }
    }

    public void OnClickOk()
    {
        UIInput input = GetComponentInChildren<UIInput>();
        if (input != null)
        {
            inputText = input.text;
        }
        if (action != null)
        {
            action(inputText);
        }
        Destroy(gameObject);
    }
}
