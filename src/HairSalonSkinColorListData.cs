/*
 * Loads skin color rows from a binary master file and finds one by id. Create reads each row's id,
 * required quest, item number, item count and price in that order. find walks the array backwards
 * and returns the first hit, which is the last row with that id, or null when no data is loaded or
 * nothing matches.
 */
using UnityEngine;

public class HairSalonSkinColorListData : MasterData<HairSalonSkinColorListElement>
{
	public HairSalonSkinColorListData()
	{
	}

	public new HairSalonSkinColorListElement[] elements
	{
		get
		{
			return base.elements;
		}
	}

	protected override void Create(FileDataInputStream dis, short version, int element_count)
	{
		var array = base.elements = new HairSalonSkinColorListElement[element_count];
		for (int i = 0; i < element_count; i++)
		{
			dis.seekElementAt(i);
			HairSalonSkinColorListElement element = array[i] = new HairSalonSkinColorListElement();
			element.skin_color_id = dis.readInt();
			element.clear_quest = dis.readInt();
			element.item_no = dis.readInt();
			element.item_cnt = dis.readInt();
			element.price = dis.readInt();
			array[i] = element;
		}
	}

	public HairSalonSkinColorListElement find(int id)
	{
		var array = base.elements;
		if (array == null)
		{
			return null;
		}
		for (int i = array.Length - 1; i >= 0; i--)
		{
			if (array[i].skin_color_id == id)
			{
				return array[i];
			}
		}
		return null;
	}
}
