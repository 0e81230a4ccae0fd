/*
 * Loads item exchange categories and lists the ones belonging to a shop. Create first reads every
 * row. When a non-default language is set, a second pass over the filled array replaces the title
 * and category name with localized text. FindAll returns all categories with the given shop
 * number, in file order.
 */
using System;
using UnityEngine;

public class ItemExchangeCategoryData : MasterData<ItemExchangeCategoryElement>
{
	public ItemExchangeCategoryData()
	{
	}

	protected override void Create(FileDataInputStream dis, short version, int element_count)
	{
		var array = elements = new ItemExchangeCategoryElement[element_count];
		for (int i = 0; i < element_count; i++)
		{
			dis.seekElementAt(i);
			var element = array[i] = new ItemExchangeCategoryElement();
			element.id = dis.readInt();
			element.ui_title_name = dis.readUtf8Len1();
			element.category_name = dis.readUtf8Len1();
			element.shop_no = dis.readInt();
		}
		if (StringTable.languageType != 0)
		{
			for (int j = 0; j < element_count; j++)
			{
				var category = array[j];
				string in_string;
				// For each text the zero-padded key is tried before the plain one, e.g. id 7
				// checks "ItemExchangeCategory000000007_1" and then "ItemExchangeCategory7_1". The
				// _1 suffix sets ui_title_name and _2 sets category_name.
				if (StringTable.XlsDataDictionary.TryGetValue("ItemExchangeCategory" + string.Format("{0:000000000}", category.id) + "_1", out in_string) || StringTable.XlsDataDictionary.TryGetValue("ItemExchangeCategory" + category.id + "_1", out in_string))
				{
					category.ui_title_name = in_string;
				}
				if (StringTable.XlsDataDictionary.TryGetValue("ItemExchangeCategory" + string.Format("{0:000000000}", category.id) + "_2", out in_string) || StringTable.XlsDataDictionary.TryGetValue("ItemExchangeCategory" + category.id + "_2", out in_string))
				{
					category.category_name = in_string;
				}
			}
		}
	}

	public ItemExchangeCategoryElement[] FindAll(int shop_no)
	{
		var array = elements;
		if (array == null)
		{
			// An unloaded table yields an empty array rather than null, so callers can iterate the
			// result directly.
			return new ItemExchangeCategoryElement[0];
		}
		return Array.FindAll(array, (ItemExchangeCategoryElement element) => element.shop_no == shop_no);
	}
}
