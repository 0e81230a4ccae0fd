/*
 * Loads the control-object menu table from a versioned binary master file and serves lookups by
 * control object. create reads a header and record count, then seeks to each record. For each
 * record it reads the fixed fields and six generic text slots, then converts those slots into
 * typed fields chosen by the record's menu type. Last, it swaps in translated name and explanation
 * text for non-Japanese languages. WvWControlHealInfo keeps the two heal rates and computes heal
 * points, while find and findMenuList only scan the array that create built.
 */
using System.Collections.Generic;

public class WvWControlObjectMenuData
{
	public int		element_count;
	public WvWControlObjectMenuElement[]	elements;

	public WvWControlObjectMenuData()
	{
		element_count	= 0;
		elements		= null;
	}

	public bool create( byte[] bytes, int size )
	{
		ByteArrayInputStream bis = new ByteArrayInputStream( bytes, size );
		if( bis == null ) { return false; }
		bool result = create( bis );			//読み込み
		bis = null;
		return result;
	}

	public bool create( InputStream ist )
	{
		// Drops any earlier table first, so calling create again replaces the records instead of
		// mixing old and new.
		dispose();

		FileDataInputStream dis = new FileDataInputStream( ist );
		short ver;
		// ver gates optional fields: version 2 adds object_control_id, and version 3 adds id,
		// skill name, explanation and icon; older files leave those at 0 or at the empty string
		// set by the element constructor.
		dis.readHeader( out ver );				//header確認

		element_count = dis.readInt();
		// With a count of zero or less the array stays null; the lookups check for that.
		if( element_count > 0 ) { elements = new WvWControlObjectMenuElement[element_count]; }

		for (int j = 0; j < element_count; j++)
		{
			dis.seekElementAt( j );
			WvWControlObjectMenuElement ele = this.elements[j] = new WvWControlObjectMenuElement();

			ele.type				= dis.readByte();
			ele.enable_obelisk		= dis.readBool();
			ele.enable_gatedef		= dis.readBool();
			ele.enable_core			= dis.readBool();
			// The six add strings are generic slots whose meaning depends on type; they stay as
			// text until the switch below parses them.
			string add0_max			= dis.readUtf8Len1();
			string add0_occ_time	= dis.readUtf8Len1();
			string add1_max			= dis.readUtf8Len1();
			string add1_occ_time	= dis.readUtf8Len1();
			string add2_max			= dis.readUtf8Len1();
			string add2_occ_time	= dis.readUtf8Len1();
			// Three more slots are read and discarded to reach the version-gated fields.
			dis.readUtf8Len1();
			dis.readUtf8Len1();
			dis.readUtf8Len1();

			if (2 <= ver)
			{
				ele.object_control_id = dis.readInt();
			}

			if (3 <= ver)
			{
				ele.id = dis.readInt();
				ele.skill_name = dis.readUtf8Len1();
				ele.skill_explain = dis.readUtf8Len1();
				ele.icon_name = dis.readUtf8Len1();
			}

			// Types without a case here (INVALID, PASS, TRANSPORT or an unknown byte) keep all
			// typed fields at their defaults. TryParse writes 0 when parsing fails, so an empty or
			// non-numeric slot becomes 0 instead of throwing.
			switch ((WvWControlObjectMenuElement.CONTROL_MENU_TYPE)ele.type)
			{
				case WvWControlObjectMenuElement.CONTROL_MENU_TYPE.HEAL:
					double add0_max_double = 0;
					double add0_occ_time_double = 0;
					// The invariant culture makes a decimal point parse the same on every device
					// locale; slot 0 max becomes the heal rate and slot 0 time the rank rate.
					double.TryParse(add0_max, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out add0_max_double);
					double.TryParse(add0_occ_time, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out add0_occ_time_double);
					ele.HealInfo = new WvWControlHealInfo(add0_max_double, add0_occ_time_double);
					break;
				case WvWControlObjectMenuElement.CONTROL_MENU_TYPE.ADD_MHP:
					// Each slot pair fills one of the three pre-built add_info entries, max into
					// add_max and time into occupy_time; cost is left at 0.
					int.TryParse(add0_max,				out ele.add_info[0].add_max);
					int.TryParse(add0_occ_time,			out ele.add_info[0].occupy_time);
					int.TryParse(add1_max,				out ele.add_info[1].add_max);
					int.TryParse(add1_occ_time,			out ele.add_info[1].occupy_time);
					int.TryParse(add2_max,				out ele.add_info[2].add_max);
					int.TryParse(add2_occ_time,			out ele.add_info[2].occupy_time);
					break;
				case WvWControlObjectMenuElement.CONTROL_MENU_TYPE.CHARGE:
					// CHARGE reuses the slots: slot 0 max is the energy gained, slot 0 time the
					// crystal cap, and slot 1 max the interval in seconds.
					int.TryParse(add0_max,				out ele.charge_min);
					int.TryParse(add0_occ_time,			out ele.charge_max);
					int.TryParse(add1_max,				out ele.charge_interval);
					break;
				case WvWControlObjectMenuElement.CONTROL_MENU_TYPE.ADD_DEF_MDEF_LV1:
				case WvWControlObjectMenuElement.CONTROL_MENU_TYPE.ADD_DEF_MDEF_LV2:
				case WvWControlObjectMenuElement.CONTROL_MENU_TYPE.ADD_DEF_MDEF_LV3:
					int.TryParse(add0_max,				out ele.add_defmdef_need_cost);
					int.TryParse(add0_occ_time,			out ele.add_defmdef_occupy_time);
					int.TryParse(add1_max,				out ele.add_defmdef_num);
					break;
				case WvWControlObjectMenuElement.CONTROL_MENU_TYPE.SP_SUMMON_LV1:
				case WvWControlObjectMenuElement.CONTROL_MENU_TYPE.SP_SUMMON_LV2:
				case WvWControlObjectMenuElement.CONTROL_MENU_TYPE.SP_SUMMON_LV3:
					int.TryParse(add0_max,				out ele.summon_need_cost);
					int.TryParse(add0_occ_time,			out ele.summon_rule);
					int.TryParse(add1_max,				out ele.summon_rule_option);
					break;
				case WvWControlObjectMenuElement.CONTROL_MENU_TYPE.MOVE:
					int move_id = 0;
					int.TryParse(add0_max, out move_id);
					ele.WvWMoveId = move_id;
					break;
				case WvWControlObjectMenuElement.CONTROL_MENU_TYPE.CREATE_WEAPON:
					int.TryParse(add0_max,				out ele.createWeaponObjID);
					int.TryParse(add0_occ_time,			out ele.createWeaponID);
					int.TryParse(add1_max,				out ele.summon_need_cost);
					break;
			}

			// 言語対応 ////////////////////////////////////////////////////////////////////////////
			if (StringTable.languageType != StringTable.LanguageType.JAPANESE)
			{
				string val;
				// Keys come from id, e.g. id 12 looks up "WvWControlObjectMenu12_1" for the name
				// and "WvWControlObjectMenu12_2" for the explanation, and a missing key keeps the
				// file text. Files before version 3 leave id at 0, so all their records share the
				// keys for 0.
				if (StringTable.XlsDataDictionary.TryGetValue("WvWControlObjectMenu" + ele.id + "_1", out val))
				{
					ele.skill_name = val;
				}
				if (StringTable.XlsDataDictionary.TryGetValue("WvWControlObjectMenu" + ele.id + "_2", out val))
				{
					ele.skill_explain = val;
				}
			}
			////////////////////////////////////////////////////////////////////////////////////////
		}
		return true;
	}

	public void dispose()
	{
		// Clears every slot, drops the array and zeroes the count; when elements is already null
		// nothing changes, including element_count.
		if( elements != null )
		{
			for( int j = 0; j < element_count; j++ )
			{
				if( elements[j] != null ) { elements[j] = null; }
			}
			elements = null;
			element_count = 0;
		}
	}


	/// <summary>
	/// 検索
	/// </summary>
	/// <param name="object_control_id"></param>
	/// <param name="type"></param>
	/// <returns></returns>
	public WvWControlObjectMenuElement find(int object_control_id, WvWControlObjectMenuElement.CONTROL_MENU_TYPE type)
	{
		// Returns the first record matching both the control object and the menu type (compared as
		// its byte value), or null when none match or nothing is loaded.
		if (elements == null) { return null; }
		foreach (var ele in elements)
		{
			if (ele.object_control_id == object_control_id && ele.type == (byte)type)
			{
				return ele;
			}
		}

		return null;
	}

	public List<WvWControlObjectMenuElement> findMenuList(int object_control_id)
	{
		// Never returns null: an unloaded table gives an empty list, and matches keep file order.
		List<WvWControlObjectMenuElement> result = new List<WvWControlObjectMenuElement>();
		if (elements == null) { return result; }

		foreach (var ele in elements)
		{
			if (ele.object_control_id == object_control_id)
			{
				result.Add(ele);
			}
		}

		return result;
	}
}

public class AddStatusInfo
{
	public int	add_max;
	public int	occupy_time;
	public int	cost;

	public AddStatusInfo()
	{
		add_max		= 0;
		occupy_time = 0;
		cost		= 0;
	}

	public override string ToString()
	{
		return string.Format("{0}:{1}:{2}", add_max, occupy_time, cost);
	}
}

/// <summary>
/// 回復テーブルの値
/// </summary>
public class WvWControlHealInfo
{
	double heal_rate;			//回復レート
	double heal_rank_rate;		//ランク補正の回復レート補正

	public WvWControlHealInfo(double heal_rate, double heal_rank_rate)
	{
		this.heal_rate = heal_rate;
		this.heal_rank_rate = heal_rank_rate;
	}

	public double HealRate
	{
		get { return heal_rate; }
	}

	public double HealRankRate
	{
		get { return heal_rank_rate; }
	}

	public int GetHealPoint(int rank_id, int use_crystal)
	{
		// Heal points are crystals × heal rate × (1 + rank × rank rate), truncated toward zero by
		// the int cast; e.g. 10 crystals, rate 0.5, rank 2 and rank rate 0.1 give 10 × 0.5 × 1.2 =
		// 6.
		return (int)(use_crystal * HealRate * (1d + (rank_id * HealRankRate)));
	}
}

/// <summary>
/// コントロールオブジェクトのメニューエレメントデータ
/// </summary>
public class WvWControlObjectMenuElement
{
	/// <summary>
	/// Values count up from 0 in declaration order and are matched against the type byte;
	/// ADD_DEF_MDEF_LV2 and LV3 are 10 and 11, after the summon levels 7 to 9, not next to LV1 at
	/// 4.
	/// </summary>
	public enum CONTROL_MENU_TYPE : byte
	{
		INVALID,
		HEAL,				//回復
		ADD_MHP,			//最大HP増加
		CHARGE,				//チャージ
		ADD_DEF_MDEF_LV1,	//防御、魔法防御増加Lv1
		PASS,				//通行許可
		TRANSPORT,			//タワー（移動）
		SP_SUMMON_LV1,		//特殊召喚（Lv1）
		SP_SUMMON_LV2,		//特殊召喚（Lv2）
		SP_SUMMON_LV3,		//特殊召喚（Lv3）
		ADD_DEF_MDEF_LV2,	//防御、魔法防御増加Lv2
		ADD_DEF_MDEF_LV3,	//防御、魔法防御増加Lv3
		MOVE,				//地点間移動
		CREATE_WEAPON,		//兵器設置
	};

	public enum SPECIAL_SUMMON_RULE
	{
		INVALID,
		NONE,				//何もない
		SCORE_RANK,			//スコアランク条件
		TOP_BEHIND_DOUBLE_SCORE, //トップにくらべて二倍以上離されている
	};

	public int		object_control_id;		//操作オブジェクト固有ID
	public byte		type;			//タイプ
	public bool		enable_obelisk;	//オベリスク有効
	public bool		enable_gatedef;	//ガートディフェンサー有効
	public bool		enable_core;	//コア有効
	public AddStatusInfo[]	add_info;		//追加情報
	public int		charge_min;				//増加エネルギー数
	public int		charge_max;				//最大クリスタル数
	public int		charge_interval;		//チャージ実行間隔(sec)
	public int		summon_need_cost;		//召喚キャラクターのクリスタル消費
	public int		summon_rule;			//召喚キャラクターの出現ルール
	public int		summon_rule_option;		//召喚キャラクターの出現ルールオプション
	public int		add_defmdef_need_cost;	//防御、魔法防御増強コスト
	public int		add_defmdef_occupy_time;//防御、魔法防御増強所有時間
	public int		add_defmdef_num;		//防御、魔法防御増分値
	public int		createWeaponID;			//兵器生成ID
	public int		createWeaponObjID;		//生成兵器OBJ_CONTROL_ID
	public int		id;				//ID
	public string	skill_name;					//スキル名
	public string	skill_explain;				//プレイヤー用説明文
	public string	icon_name;					//アイコン名

	/// <summary>
	/// create sets this only for HEAL records; for other types it stays null.
	/// </summary>
	private WvWControlHealInfo healInfo;
	private int wvw_move_id;

	public WvWControlObjectMenuElement()
	{
		// All three entries are always allocated so that create can write add_info[0] to
		// add_info[2] directly.
		add_info = new AddStatusInfo[3];
		for (int i = 0; i < add_info.Length; ++i)
		{
			add_info[i] = new AddStatusInfo();
		}
		skill_name = string.Empty;
		skill_explain = string.Empty;
		icon_name = string.Empty;
	}

	//回復レート
	public WvWControlHealInfo HealInfo
	{
		get { return healInfo; }
		set { healInfo = value; }
	}

	//移動ID
	public int WvWMoveId
	{
		get { return wvw_move_id; }
		set { wvw_move_id = value; }
	}

	public bool isHealMenu			{ get { return type == (byte)CONTROL_MENU_TYPE.HEAL; } }
	public bool isAddMHPMenu		{ get { return type == (byte)CONTROL_MENU_TYPE.ADD_MHP; } }
	public bool isChargeMenu		{ get { return type == (byte)CONTROL_MENU_TYPE.CHARGE; } }
	public bool isPassMenu			{ get { return type == (byte)CONTROL_MENU_TYPE.PASS; } }
	public bool isTransportMenu		{ get { return type == (byte)CONTROL_MENU_TYPE.TRANSPORT; } }
	public bool isSpSummonLv1Menu	{ get { return type == (byte)CONTROL_MENU_TYPE.SP_SUMMON_LV1; } }
	public bool isSpSummonLv2Menu	{ get { return type == (byte)CONTROL_MENU_TYPE.SP_SUMMON_LV2; } }
	public bool isSpSummonLv3Menu	{ get { return type == (byte)CONTROL_MENU_TYPE.SP_SUMMON_LV3; } }
	public bool isAddDefMdefLv1Menu	{ get { return type == (byte)CONTROL_MENU_TYPE.ADD_DEF_MDEF_LV1; } }
	public bool isAddDefMdefLv2Menu	{ get { return type == (byte)CONTROL_MENU_TYPE.ADD_DEF_MDEF_LV2; } }
	public bool isAddDefMdefLv3Menu	{ get { return type == (byte)CONTROL_MENU_TYPE.ADD_DEF_MDEF_LV3; } }
	public bool isMove				{ get { return type == (byte)CONTROL_MENU_TYPE.MOVE; } }
	public bool isCreateWeapon		{ get { return type == (byte)CONTROL_MENU_TYPE.CREATE_WEAPON; } }

	public override string ToString()
	{
		return string.Format("object_control_id:{0} type:{1} enable_obelisk:{2} enable_gatedef:{3} enable_core:{4}\n"
			+ "add_info[0]:({5}) [1]:({6}) [2]:({7})\n"
			+ "charge_min:{8} charge_max:{9} charge_interval:{10}\n"
			+ "summon_need_cost:{11} summon_rule:{12} summon_rule_option:{13}\n"
			+ "add_defmdef_need_cost:{14} add_defmdef_occupy_time:{15} add_defmdef_num:{16}"
			+ "\n"
			, object_control_id, (CONTROL_MENU_TYPE)type, enable_obelisk, enable_gatedef, enable_core
			, add_info[0].ToString(), add_info[1].ToString(), add_info[2].ToString()
			, charge_min, charge_max, charge_interval
			, summon_need_cost, (SPECIAL_SUMMON_RULE)summon_rule, summon_rule_option
			, add_defmdef_need_cost, add_defmdef_occupy_time, add_defmdef_num
			);
	}
}
