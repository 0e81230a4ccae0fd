// Stand-in for the NGUI plug-in, written for this project: a text input field.
using UnityEngine;

public class UIInput : MonoBehaviour
{
    // The on-screen keyboard to show.
    public enum KeyboardType
    {
        Default,
        ASCIICapable,
        NumbersAndPunctuation,
        URL,
        NumberPad,
        PhonePad,
        NamePhonePad,
        EmailAddress
    }

    // The text in the field.
    public string text = string.Empty;

    // The longest text the field takes; 0 for no limit.
    public int maxChars;

    // The keyboard shown for the field.
    public KeyboardType type = KeyboardType.Default;
}
