using System.Collections.Generic;

/// <summary>
/// The fixed shortcut changes of one field: each change swaps a slot's target id of a kind for
/// another id.
/// </summary>
public struct FixedShortcutSettingsElement
{
    public struct ChangeData
    {
        public byte kind;
        public int targetId;
        public int originalId;
    }

    public int fieldid;
    public List<ChangeData> changeList;
}
