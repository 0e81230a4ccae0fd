/*
 * Plain record of a shop category: id, name, housing level and optional dates.
 */
using System;

public class MyRoomShopItemCategoryElement
{
	public int id;

	public string name;

	public int need_housing_level;

	public DateTime? start_date;

	public DateTime? end_date;
}
