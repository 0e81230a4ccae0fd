/// <summary>
/// A shortcut slot: slot index, entry kind and target id.
/// </summary>
public interface IShortcutElement
{
    byte index { get; }
    byte kind { get; }
    int id { get; }
}
