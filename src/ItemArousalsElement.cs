/*
 * Holds one arousal row: the item number plus its type and rank values.
 */
using UnityEngine;

public class ItemArousalsElement
{
	public ItemArousalsElement()
	{
	}

	public int item_no;

	public short type;

	public byte rank;
}
