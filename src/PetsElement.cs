//=========================================================================================
/** ペット定義ファイル要素
 */
public class PetsElement
{
    /// <summary>
    /// 進化必要素材情報
    /// </summary>
	public struct PetEvoItemInfo {
		public int					evo_item_no;                    //!< 進化必要アイテムNO
		public short				need_cnt;						//!< 必要アイテム数
	}

	/// <summary>
	/// ペットの稀少度
	/// </summary>
	public enum PetRarity {
		ASTERISK	= 0,	//!< 番兵
		N			= 1,	//!< N
		R			= 2,	//!< R
		SR			= 3,	//!< SR
		SSR			= 4		//!< SSR
	}

    // ----------------------------------------------
    // メンバ変数
    // ----------------------------------------------
    public int			        pet_no;							//!< ペットナンバー

    public string					pet_name;						//!< ペット名称

    public string					pet_desc;						//!< ペットの説明文

    public int						base_pet_no;					//!< 進化前系統のペットナンバー

    /// <summary>
    /// Stored as a raw byte; nothing in this class converts it to PetRarity.
    /// </summary>
    public byte						rare;							//!< 稀少度

    public byte						rank;							//!< 進化段階

    public short					max_lv;							//!< 最高レベル

    public int						exp_table_no;					//!< 経験値テーブルナンバー

    public int						material_exp;					//!< 素材経験値

	public int						sell_price;						//!< 売却時価格

    public string					script;							//!< ペット特技説明文

    public string					model_path;						//!< modelPath

	public string					icon_path;						//!< iconPath

	public int						evo_cost;						//!< 進化消費金額

	public int						preview_setting;				//!< プレビュー設定

    /// <summary>
    /// Five entries, the count that PetsData.create reads for every pet; the constructor allocates
    /// a fresh array again.
    /// </summary>
    public PetEvoItemInfo[]         evo_items   = new PetEvoItemInfo[ 5 ];

	/// <summary>
	/// rare, sell_price and preview_setting keep their default 0, while pet_desc and icon_path
	/// start as null until create fills them.
	/// </summary>
	public PetsElement() {
		pet_no			= 0;
		pet_name		= string.Empty;
		base_pet_no		= 0;
		rank			= 0;
		max_lv			= 0;
		exp_table_no	= 0;
		material_exp	= 0;
		script			= string.Empty;
		model_path		= string.Empty;
		evo_cost		= 0;
		evo_items		= new PetEvoItemInfo[ 5 ];
	}

	/// <summary>
	/// フルパスモデル名を取得
	/// </summary>
	public string FullModelPath {
		get {
			// The model name is used twice, as the folder under the pet path and as the prefab
			// name: model_path abc gives RESOURCE_PATH_PET + abc + RESOURCE_PATH_PREFAB + abc.
			return GameConstants.RESOURCE_PATH_PET + model_path + GameConstants.RESOURCE_PATH_PREFAB + model_path;
		}
	}
	
	/// <summary>
	/// ローモデルのフルパスモデル名を取得
	/// </summary>
	public string FullLowModelPath {
		// Appends _low to the full path, so the low model's path is the normal prefab path plus
		// that suffix, in the same folder.
		get {
			// ローモデルを使う
			return FullModelPath + "_low";
		}
	}
}
