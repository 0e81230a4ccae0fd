using UnityEngine;

/// <summary>
/// Holds one face type row for the salon. Its IHairSatonTypeElement properties return the raw
/// fields, with ID backed by face_type_id, so this row shares the interface with the color, skin
/// and hair type rows.
/// </summary>
public class HairSalonFaceListElement : IHairSatonTypeElement
{
	public HairSalonFaceListElement()
	{
	}

	public int face_type_id;

	public int clear_quest;

	public int item_no;

	public int item_cnt;

	public int price;

	public int ID
	{
		get
		{
			return this.face_type_id;
		}
	}

	public int ClearQuest
	{
		get
		{
			return this.clear_quest;
		}
	}

	public int ItemNo
	{
		get
		{
			return this.item_no;
		}
	}

	public int ItemCount
	{
		get
		{
			return this.item_cnt;
		}
	}

	public int Price
	{
		get
		{
			return this.price;
		}
	}
}
