/*
 * Loads face type rows and finds one by id. Create reads five ints per row: the id, the required
 * quest, the item number and count, and the price. find searches from the last row backwards, so
 * the later of two rows with the same id wins, and it returns null for an empty table or an
 * unknown id.
 */
using UnityEngine;

public class HairSalonFaceListData : MasterData<HairSalonFaceListElement>
{
	public HairSalonFaceListData()
	{
	}

	public new HairSalonFaceListElement[] elements
	{
		get
		{
			return base.elements;
		}
	}

	protected override void Create(FileDataInputStream dis, short version, int element_count)
	{
		var array = base.elements = new HairSalonFaceListElement[element_count];
		for (int i = 0; i < element_count; i++)
		{
			dis.seekElementAt(i);
			var element = array[i] = new HairSalonFaceListElement();
			element.face_type_id = dis.readInt();
			element.clear_quest = dis.readInt();
			element.item_no = dis.readInt();
			element.item_cnt = dis.readInt();
			element.price = dis.readInt();
			array[i] = element;
		}
	}

	public HairSalonFaceListElement find(int id)
	{
		var array = base.elements;
		if (array == null)
		{
			return null;
		}
		for (int i = array.Length - 1; i >= 0; i--)
		{
			if (array[i].face_type_id == id)
			{
				return array[i];
			}
		}
		return null;
	}
}
