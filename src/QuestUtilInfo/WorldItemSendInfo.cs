/*
 * Groups a unique ID, an item count and a garage flag for a world item send.
 */
namespace QuestUtilInfo
{
	//ワールドアイテム送信用情報クラス
	public class WorldItemSendInfo
	{
		public long uniqueID;
		public int itemCount;
		public bool isGarage;
	}
}
