/*
 * Holds one avatar set. itemNo is allocated with ITEM_NO_MAX (7) slots, each 0 until the loader
 * writes it, and index is the row's position in the loaded array.
 */
using UnityEngine;

public class ItemAvatarSetsElement
{
	public ItemAvatarSetsElement()
	{
		this.setId = 0;
		this.setName = string.Empty;
		this.itemNo = new int[ItemAvatarSetsElement.ITEM_NO_MAX];
		this.index = 0;
	}

	public int setId;

	public string setName;

	public int[] itemNo;

	public int index;

	public static readonly int ITEM_NO_MAX = 7;
}
