/// <summary>
/// One fixed shortcut slot: slot index, entry kind and target id.
/// </summary>
public struct FixedShortcutElement
{
    public byte index;
    public byte kind;
    public int id;
}
