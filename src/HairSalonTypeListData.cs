/*
 * Loads hair type rows and finds one by id. Create reads five ints per row in file order: id,
 * required quest, item number, item count and price. find searches from the end, so duplicate ids
 * resolve to the last row, and it returns null when the table is unloaded or the id is missing.
 */
using UnityEngine;

public class HairSalonTypeListData : MasterData<HairSalonTypeListElement>
{
	public HairSalonTypeListData()
	{
	}

	public new HairSalonTypeListElement[] elements
	{
		get
		{
			return base.elements;
		}
	}

	protected override void Create(FileDataInputStream dis, short version, int element_count)
	{
		var array = base.elements = new HairSalonTypeListElement[element_count];
		for (int i = 0; i < element_count; i++)
		{
			dis.seekElementAt(i);
			var element = array[i] = new HairSalonTypeListElement();
			element.hair_type_id = dis.readInt();
			element.clear_quest = dis.readInt();
			element.item_no = dis.readInt();
			element.item_cnt = dis.readInt();
			element.price = dis.readInt();
			array[i] = element;
		}
	}

	public HairSalonTypeListElement find(int id)
	{
		var array = base.elements;
		if (array == null)
		{
			return null;
		}
		for (int i = array.Length - 1; i >= 0; i--)
		{
			if (array[i].hair_type_id == id)
			{
				return array[i];
			}
		}
		return null;
	}
}
