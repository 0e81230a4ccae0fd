/// <summary>
/// One row per login day, with the points needed and the rewards gained on that day.
/// </summary>
public class LoginBonussElement
{
    /**
	 * マスタデータから読み込む関連のメンバ変数
	 * 
	 * マスタデータによって名前が変わります
	 */
    public short day;	                    // ログイン日数
    public int point;                       // 必要ポイント
    public int item_no;		                // アイテム番号
    public int item_num;		            // アイテム数
    public int gain_shop_coin;              // 獲得ショップコイン
    public int gain_gacha_ticket;           // 獲得ガチャ券
}
