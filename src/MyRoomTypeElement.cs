/// <summary>
/// Plain room type record; room_size_element resolves room_size_id through the global room size
/// table on each read.
/// </summary>
public class MyRoomTypeElement
{
	public int myroom_type_id;

	public string type_name;

	public string description;

	public int field_id;

	public int edit_field_id;

	public int cost_level;

	public int cost_money;

	public int room_size_id;

	public MyRoomTypeElement()
	{
	}

	/// <summary>
	/// Leaves room_size_id at 0, the same value that version-0 data gets.
	/// </summary>
	public MyRoomTypeElement(int myroom_type_id, string type_name, string description, int field_id, int edit_field_id, int cost_level, int cost_money)
	{
		this.myroom_type_id = myroom_type_id;
		this.type_name = type_name;
		this.description = description;
		this.field_id = field_id;
		this.edit_field_id = edit_field_id;
		this.cost_level = cost_level;
		this.cost_money = cost_money;
	}

	public MyRoomSizeElement room_size_element
	{
		get
		{
			// Null when no size row has this id.
			return GlobalResources.GLOBAL_RESOURCES.myRoomSizeData.Find(room_size_id);
		}
	}
}
