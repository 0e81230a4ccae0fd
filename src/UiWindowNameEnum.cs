/// <summary>
/// The client's windows, by the UI id the content-invite table keys on.
/// </summary>
public enum UiWindowNameEnum : short
{
    None = 0,
    HelpBook,
    Emotion,
    Recipe,
    MyRoom,
    Pet,
    Guild,
    WvW,
}
