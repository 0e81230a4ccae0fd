/*
 * Loads hair color rows from a binary master file and finds one by id. Each row holds an id, a
 * quest requirement, an item cost and a price, and Create reads them as five ints in file order.
 * find scans from the end, so a repeated id resolves to the last row. It returns null when nothing
 * is loaded or the id is absent.
 */
using UnityEngine;

public class HairSalonColorListData : MasterData<HairSalonColorListElement>
{
	public HairSalonColorListData()
	{
	}

	public new HairSalonColorListElement[] elements
	{
		get
		{
			return base.elements;
		}
	}

	protected override void Create(FileDataInputStream dis, short version, int element_count)
	{
		var array = base.elements = new HairSalonColorListElement[element_count];
		for (int i = 0; i < element_count; i++)
		{
			dis.seekElementAt(i);
			HairSalonColorListElement element = array[i] = new HairSalonColorListElement();
			element.hair_color_id = dis.readInt();
			element.clear_quest = dis.readInt();
			element.item_no = dis.readInt();
			element.item_cnt = dis.readInt();
			element.price = dis.readInt();
			array[i] = element;
		}
	}

	public HairSalonColorListElement find(int id)
	{
		var array = base.elements;
		if (array == null)
		{
			return null;
		}
		for (int i = array.Length - 1; i >= 0; i--)
		{
			if (array[i].hair_color_id == id)
			{
				return array[i];
			}
		}
		return null;
	}
}
