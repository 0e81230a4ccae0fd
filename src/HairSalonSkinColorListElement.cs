using UnityEngine;

/// <summary>
/// Holds one skin color row. It implements IHairSatonTypeElement by returning its fields unchanged,
/// with ID taken from skin_color_id, so skin rows can be handled alike with the other salon lists.
/// </summary>
public class HairSalonSkinColorListElement : IHairSatonTypeElement
{
	public HairSalonSkinColorListElement()
	{
	}

	public int skin_color_id;

	public int clear_quest;

	public int item_no;

	public int item_cnt;

	public int price;

	public int ID
	{
		get
		{
			return this.skin_color_id;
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
