/*
 * Holds one hair color row and exposes it through the IHairSatonTypeElement properties. ID maps to
 * hair_color_id, so color, face, skin and hair type rows can be handled through the same
 * interface.
 */
using UnityEngine;

public class HairSalonColorListElement : IHairSatonTypeElement
{
	public HairSalonColorListElement()
	{
	}

	public int hair_color_id;

	public int clear_quest;

	public int item_no;

	public int item_cnt;

	public int price;

	public int ID
	{
		get
		{
			return this.hair_color_id;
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
