/// <summary>
/// One shop row; item_element looks up item_id in the global item table on each read.
/// </summary>
public class MyRoomShopItemElement
{
	public int id;

	public int category;

	public int item_id;

	public int purchase_price;

	public ItemElement item_element
	{
		get
		{
			return GlobalResources.GLOBAL_RESOURCES.itemData.find(item_id);
		}
	}
}
