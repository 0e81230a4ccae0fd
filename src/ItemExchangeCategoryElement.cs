/*
 * Holds one exchange category: its id, its display texts and the shop number that FindAll matches
 * on.
 */
using UnityEngine;

public class ItemExchangeCategoryElement
{
	public ItemExchangeCategoryElement()
	{
	}

	public int id;

	public string ui_title_name;

	public string category_name;

	public int shop_no;
}
