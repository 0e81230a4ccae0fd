/*
 * Loads room type rows through MasterData. For any language type other than 0, it then replaces
 * names and descriptions with localized strings from StringTable. Find looks rows up by
 * myroom_type_id.
 */
using System;

public class MyRoomTypeData : MasterData<MyRoomTypeElement>
{
	/// <summary>
	/// Read-only view of base.elements; Create writes the base member directly.
	/// </summary>
	public new MyRoomTypeElement[] elements
	{
		get
		{
			return base.elements;
		}
	}

	protected override void Create(FileDataInputStream dis, short version, int element_count)
	{
		MyRoomTypeElement[] elems = new MyRoomTypeElement[element_count];
		base.elements = elems;
		for (int i = 0; i < element_count; i++)
		{
			dis.seekElementAt(i);
			MyRoomTypeElement myRoomTypeElement = (elems[i] = new MyRoomTypeElement());
			myRoomTypeElement.myroom_type_id = dis.readInt();
			myRoomTypeElement.type_name = dis.readUtf8Len1();
			myRoomTypeElement.description = dis.readUtf8Len2();
			myRoomTypeElement.field_id = dis.readInt();
			myRoomTypeElement.edit_field_id = dis.readInt();
			myRoomTypeElement.cost_level = dis.readInt();
			myRoomTypeElement.cost_money = dis.readInt();
			// Version 1 appends room_size_id; older data leaves it at 0.
			if (1 <= version)
			{
				myRoomTypeElement.room_size_id = dis.readInt();
			}
		}
		// Language type 0 keeps the strings from the file.
		if ((int)StringTable.languageType == 0)
		{
			return;
		}
		for (int j = 0; j < element_count; j++)
		{
			MyRoomTypeElement myRoomTypeElement = elems[j];
			string value;
			// The key with the id padded to nine digits is tried first, then the unpadded one. For
			// id 12 that is "MyRoomType000000012_1", then "MyRoomType12_1". With no match, the
			// file's text stays.
			if (StringTable.XlsDataDictionary.TryGetValue("MyRoomType" + $"{myRoomTypeElement.myroom_type_id:000000000}" + "_1", out value) || StringTable.XlsDataDictionary.TryGetValue("MyRoomType" + myRoomTypeElement.myroom_type_id + "_1", out value))
			{
				myRoomTypeElement.type_name = value;
			}
			if (StringTable.XlsDataDictionary.TryGetValue("MyRoomType" + $"{myRoomTypeElement.myroom_type_id:000000000}" + "_2", out value) || StringTable.XlsDataDictionary.TryGetValue("MyRoomType" + myRoomTypeElement.myroom_type_id + "_2", out value))
			{
				myRoomTypeElement.description = value;
			}
		}
	}

	public MyRoomTypeElement Find(int id)
	{
		MyRoomTypeElement[] array = base.elements;
		if (array == null)
		{
			return null;
		}
		// Matches on myroom_type_id; the first match wins, and the result is null if there is
		// none.
		int index = Array.FindIndex(array, (MyRoomTypeElement element) => element.myroom_type_id == id);
		if (0 <= index)
		{
			return array[index];
		}
		return null;
	}
}
