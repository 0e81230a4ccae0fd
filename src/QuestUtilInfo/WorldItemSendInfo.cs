namespace QuestUtilInfo
{
	//ワールドアイテム送信用情報クラス
	public class WorldItemSendInfo
	{
		/// <summary>
		/// Plain data carrier; nothing shown here fills or reads it.
		/// </summary>
		public long uniqueID;
		public int itemCount;
		public bool isGarage;
	}
}
