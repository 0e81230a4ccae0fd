/**
 * 転送ポータルデータ
 * 
 * メインタワー内で使う転送ポータル情報。
 * 転送場所、名称等を管理。
 */
public class MainTowerTransportElement
{
	/**
	 * マスタデータから読み込む関連のメンバ変数
	 * 
	 * マスタデータによって名前が変わります
	 */
	public int transportId;		// 転送ポータルID
	public int mapId;			// 転送先マップID
	public string name;			// 地名
    public int price;			// 転送料金
	public short cost_dp;       // 消費DP
	public int unlock_quest_id1;// 解除条件クエストID1
	public int unlock_quest_id2;// 解除条件クエストID2
    public int shop_no;         // ショップ番号

	/// <summary>
	/// Defaults keep fields valid for tables older than the columns that set them.
	/// </summary>
	public MainTowerTransportElement ()
	{
		transportId = 0;
		mapId = 0;
		name = string.Empty;
        price = 0;
		cost_dp = 0;
		unlock_quest_id1 = 0;
		unlock_quest_id2 = 0;
        shop_no = 0;
	}
}
