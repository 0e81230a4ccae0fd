/// <summary>
/// A furniture row, as far as the room sizes use it (MyRoomSizeElement.GetResourcePath and
/// GetPreviewSetting).
/// </summary>
public class FurnitureElement
{
	public string resource_path;

	/// <summary>
	/// Pattern furniture takes its path from the room size (replacement and suffix).
	/// </summary>
	public bool is_pattern;

	public int preview_id;

	/// <summary>
	/// Placement bits: 1 ceiling, 4 wall, 0x20 floor.
	/// </summary>
	public short type_category;
}
