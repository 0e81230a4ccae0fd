/*
 * Holds one defense entry as read by DefenseData: identity and text, size category, participant
 * and time limits, the field and shop it uses, level and reincarnation ranges, the consumed item
 * and its payment mode, an availability window and a locale filter. The constructor's defaults
 * match the fallbacks the loader uses, so a record missing its dates still spans the widest
 * window.
 */
using Avabel;


public class DefenseElement
{
    /// <summary>
    /// category is stored as a raw byte and this enum is only applied when printing, so values
    /// above 3 print as plain numbers.
    /// </summary>
    public enum Category : byte
    {
        INVALID,
        SCALE_SMALL,
        SCALE_MIDDLE,
        SCALE_LARGE,
    }

    // key_item の意味が「DEFENSE_DIVの場合」と「DARK_DIVの場合」がある
    public enum ConsumeType : byte
    {
        CREATOR,        // 作成者が支払うなら「DEFENSE_DIV」 -> key_item:キーアイテムのIndexになるまたは0，set_item_num:アイテム数になる
        ALL,            // 参加者が支払うなら「DARK_DIV」 -> key_item:アイテム数になる， set_item_num:設定されない
    }

	public int id;                          // WorkField::Param.id
	public string name;
	public string description;

	public byte category;                   // 防衛バージョン規模
	public int join_num;                    // 計画可能数
	public int limit_time_sec;              // 参加制限時間
	public int field_no;                    // WorkField::Param.fieldNo
	public int shop_no;                     // ItemShop::ShopList.id
	public int limit_lv_min;                // 制限Lv（参加可能プレイヤーのLv下限値）
	public int limit_lv_max;                // 上限Lv（参加可能プレイヤーのLv上限値）
	public int limit_reincarnation_min;     // Lv転生制限(下限値)
	public int limit_reincarnation_max;     // Lv転生制限(上限値)
	public int key_item;                    // 消費アイテム（アイテム参照Key）
	public ConsumeType consume_type;        // 消費トビラ関連情報(0:DEFENSE_DIV. (一部消費) 1:DARK_DIV（全消費）)
	public System.DateTime start_date;      // 開始日時
	public System.DateTime end_date;        // 終了日時
	public string permitLangCSV;            // 使用するロケール

	public DefenseElement()
	{
		this.id = 0;
		this.name = string.Empty;
		this.description = string.Empty;
		this.category = 0;
		this.join_num = 0;
		this.limit_time_sec = 0;
		this.field_no = 0;
		this.shop_no = 0;
		this.limit_lv_min = 0;
		this.limit_lv_max = 0;
		this.limit_reincarnation_min = 0;
		this.limit_reincarnation_max = 0;
		this.key_item = 0;
		this.consume_type = DefenseElement.ConsumeType.CREATOR;
		this.start_date = new System.DateTime(1,1,1,0,0,0);
        this.end_date = new System.DateTime(9999, 1, 1, 0, 0, 0);
		this.permitLangCSV = string.Empty;
	}

	/// <summary>
	/// Passes the comma-separated locale list to CommonUtilBase.CheckPermitLocale; whether an empty
	/// list permits any locale depends on that helper.
	/// </summary>
	public bool isPermitLocale
	{
		get
		{
			return CommonUtilBase.CheckPermitLocale(this.permitLangCSV);
		}
	}

	/// <summary>
	/// Produces one line ending in a newline, with category and consume_type shown by enum name.
	/// </summary>
	public override string ToString()
	{
		return string.Format("id:{0} name:{1} description:{2} category:{3} join_num:{4} limit_time_sec:{5} field_no:{6} shop_no:{7} lv:{8}-{9} reinCnt:{10}-{11} key_item:{12} consume_type:{13} date:{14}-{15} lang:{16}\n", this.id, this.name, this.description, (DefenseElement.Category)this.category, this.join_num, this.limit_time_sec, this.field_no, this.shop_no, this.limit_lv_min, this.limit_lv_max, this.limit_reincarnation_min, this.limit_reincarnation_max, this.key_item, this.consume_type, this.start_date, this.end_date, this.permitLangCSV);
	}
}
