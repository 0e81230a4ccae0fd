/*
 * Loads pairs of item number and buff id and finds the pair for an item. Create reads an int and a
 * short per row. Find uses Array.FindIndex to return the first row with that item number, or null
 * when nothing is loaded or no row matches.
 */
using System;
using UnityEngine;

public class ItemElementFixEquipData : MasterData<ItemElementFixEquipElement>
{
	public ItemElementFixEquipData()
	{
	}

	protected override void Create(FileDataInputStream dis, short version, int element_count)
	{
		var array = elements = new ItemElementFixEquipElement[element_count];
		for (int i = 0; i < element_count; i++)
		{
			dis.seekElementAt(i);
			var element = array[i] = new ItemElementFixEquipElement();
			element.item_no = dis.readInt();
			element.buff_id = dis.readShort();
		}
	}

	public ItemElementFixEquipElement Find(int item_no)
	{
		ItemElementFixEquipElement result = null;
		var array = elements;
		if (array == null)
		{
			return null;
		}
		int index = Array.FindIndex(array,((ItemElementFixEquipElement element) => element.item_no == item_no));
		if (index >= 0)
		{
			result = array[index];
		}
		return result;
	}
}
