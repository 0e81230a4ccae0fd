/*
 * Loads shop item rows through MasterData and looks them up by id, by item and category together,
 * or by category alone.
 */
using System;

public class MyRoomShopItemData : MasterData<MyRoomShopItemElement>
{
	protected override void Create(FileDataInputStream dis, short version, int element_count)
	{
		MyRoomShopItemElement[] elems = new MyRoomShopItemElement[element_count];
		elements = elems;
		for (int i = 0; i < element_count; i++)
		{
			dis.seekElementAt(i);
			MyRoomShopItemElement myRoomShopItemElement = (elems[i] = new MyRoomShopItemElement());
			myRoomShopItemElement.category = dis.readInt();
			myRoomShopItemElement.item_id = dis.readInt();
			myRoomShopItemElement.purchase_price = dis.readInt();
			// Version 0 data has no id field, so every id stays 0 and Find(0) returns the first
			// row.
			if (1 <= version)
			{
				myRoomShopItemElement.id = dis.readInt();
			}
		}
	}

	public MyRoomShopItemElement Find(int id)
	{
		MyRoomShopItemElement[] array = elements;
		if (array == null)
		{
			return null;
		}
		// Linear search; when ids repeat, the first matching row wins.
		int index = Array.FindIndex(array, (MyRoomShopItemElement element) => element.id == id);
		if (0 <= index)
		{
			return array[index];
		}
		return null;
	}

	public MyRoomShopItemElement Find(int item_id, int category_id)
	{
		MyRoomShopItemElement[] array = elements;
		if (array == null)
		{
			return null;
		}
		// Item id and category must both match, so the same item can be listed in several
		// categories.
		int index = Array.FindIndex(array, (MyRoomShopItemElement element) => element.item_id == item_id && element.category == category_id);
		if (0 <= index)
		{
			return array[index];
		}
		return null;
	}

	public MyRoomShopItemElement[] FindAll(int category)
	{
		MyRoomShopItemElement[] array = elements;
		if (array == null)
		{
			// Returns an empty array rather than null when nothing is loaded.
			return new MyRoomShopItemElement[0];
		}
		return Array.FindAll(array, (MyRoomShopItemElement element) => element.category == category);
	}
}
