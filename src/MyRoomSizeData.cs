/*
 * Loads room size rows through MasterData and finds one by id with a linear search that returns
 * null when no row matches.
 */
using UnityEngine;

public class MyRoomSizeData : MasterData<MyRoomSizeElement>
{
	protected override void Create(FileDataInputStream dis, short version, int element_count)
	{
		MyRoomSizeElement[] elems = new MyRoomSizeElement[element_count];
		elements = elems;
		for (int i = 0; i < element_count; i++)
		{
			dis.seekElementAt(i);
			MyRoomSizeElement myRoomSizeElement = (elems[i] = new MyRoomSizeElement());
			myRoomSizeElement.id = dis.readInt();
			myRoomSizeElement.suffix = dis.readUtf8Len1();
			myRoomSizeElement.grid_count_x = dis.readInt();
			myRoomSizeElement.grid_count_y = dis.readInt();
			myRoomSizeElement.grid_size = dis.readFloat();
			// C# evaluates arguments left to right, so the three floats are read as x, y, z in
			// that order.
			myRoomSizeElement.first_grid_position = new Vector3(dis.readFloat(), dis.readFloat(), dis.readFloat());
			// Version 1 appends the path replacement pair and version 2 the three preview ids;
			// older data leaves them null or 0.
			if (1 <= version)
			{
				myRoomSizeElement.replace_target = dis.readUtf8Len1();
				myRoomSizeElement.replace_string = dis.readUtf8Len1();
			}
			if (2 <= version)
			{
				myRoomSizeElement.ceiling_preview_id = dis.readInt();
				myRoomSizeElement.wall_preview_id = dis.readInt();
				myRoomSizeElement.floor_preview_id = dis.readInt();
			}
		}
	}

	public MyRoomSizeElement Find(int id)
	{
		MyRoomSizeElement[] array = elements;
		if (array == null)
		{
			return null;
		}
		// The first row with this id wins.
		int index = System.Array.FindIndex(array, (MyRoomSizeElement element) => element.id == id);
		if (0 <= index)
		{
			return array[index];
		}
		return null;
	}
}
