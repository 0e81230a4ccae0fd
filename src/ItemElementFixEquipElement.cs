/*
 * Ties an item to a buff and derives the item's element from that buff. GetElementType looks the
 * buff up in the global buff data and takes the first entry's effect_value as the element.
 * IsSameGroupElement and GetElementIconPath both reduce that element modulo 10 to get its group.
 */
using UnityEngine;

public class ItemElementFixEquipElement
{
	public ItemElementFixEquipElement()
	{
	}

	public int item_no;

	public short buff_id;

	public ElementType GetElementType()
	{
		// Unattributed1 is returned when the buff is not found or its list has no entries.
		ElementType result = ElementType.Unattributed1;
		BuffExElementList buffExElementList = GlobalResources.GLOBAL_RESOURCES.buffExData.find(this.buff_id);
		if (buffExElementList != null)
		{
			// Only the first entry is used, because the loop breaks after one assignment.
			foreach (BuffExElement buffExElement in buffExElementList.list)
			{
				result = (ElementType)((byte)buffExElement.effect_value);
				break;
			}
		}
		return result;
	}

	public bool IsSameGroupElement(ElementType element_type)
	{
		ElementType elementType = this.GetElementType();
		// Element values that share a last decimal digit count as one group, e.g. values 11 and 21
		// both reduce to 1.
		return (byte)elementType % 10 == (byte)element_type % 10;
	}

	public string GetElementIconPath()
	{
		ElementType elementType = this.GetElementType();
		// The reduced value is matched against the six named cases, and any other value returns an
		// empty string.
		ElementType groupType = (ElementType)((byte)elementType % 10);
		switch (groupType)
		{
		case ElementType.Fire1:
			return "element_f_1";
		case ElementType.Water1:
			return "element_f_2";
		case ElementType.Wind1:
			return "element_f_3";
		case ElementType.Earth1:
			return "element_f_4";
		case ElementType.Light1:
			return "element_f_5";
		case ElementType.Dark1:
			return "element_f_6";
		default:
			return string.Empty;
		}
	}
}
