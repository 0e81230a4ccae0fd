using UnityEngine;

/// <summary>
/// Holds one hair type row. Its IHairSatonTypeElement properties pass the fields through unchanged,
/// with ID mapped to hair_type_id, so this row fits the same interface as the color, face and skin
/// rows.
/// </summary>
public class HairSalonTypeListElement : IHairSatonTypeElement
{
	public HairSalonTypeListElement()
	{
	}

	public int hair_type_id;

	public int clear_quest;

	public int item_no;

	public int item_cnt;

	public int price;

	public int ID
	{
		get
		{
			return this.hair_type_id;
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
