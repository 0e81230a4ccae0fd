/*
 * Holds one upgrade row. equipKind is stored as a byte and matched against EquipKind, whose named
 * values are 2 and 3.
 */
using UnityEngine;

public class ItemBuildupElement
{
	public ItemBuildupElement()
	{
	}

	public byte equipKind;

	public byte equipLv;

	public byte upgradeNum;

	public short increase;

	public float success;

	public float cost;

	public int useItemNo;

	public byte useItemCount;

	public enum EquipKind
	{
		WEAPON = 2,
		CLOTH = 3
	}
}
