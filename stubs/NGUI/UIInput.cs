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
}
