/*
 * Value types that carry character, battle, ranking, quest and item data between server response
 * packets and the rest of the game. Most are bare field holders. PlayerInfo and FullItemInfo copy
 * fields out of response packets, and FullItemInfo and CatalogItemInfo convert between item
 * shapes. Several types add multi-line ToString text or small derived values, such as the days
 * left on a guild style or whether a quest is still enabled. All are structs, so every assignment
 * or argument passes its own copy.
 */
using System;

/// <summary>
/// Character record filled from two packets: the login character list sets identity, level and map,
/// and the avatar packet sets name, looks and equipment. The two SetInfo overloads write different
/// fields, so they can run in either order. Because this is a struct, they must be called on the
/// stored variable, not on a copy of it.
/// </summary>
public struct PlayerInfo{
	public int PlayerNo;
	public byte JobNo;
	public byte CountryNumber;
	public Int16 Lv;
	public string CharaName;
	public int SexNo;
	public int Face;
	public int HairStyle;
	public int EquipTop;
	public int EquipBottom;
	public int HairColor;
	public int BodyColor;
	public int EquipWeapon1;
	public int EquipWeapon2;
	public int EquipCap;
	public int mapNo;
	public int avatarHead_no;
	public int avatarTops_no;
	public int avatarBottoms_no;
	public int avatarRightweapon_no;
	public int avatarLeftweapon_no;
	public int avatarAccessoryA_no;
	public int avatarAccessoryB_no;
	public int avatarAccessoryC_no;
	public int avatarAccessoryD_no;

	public void SetInfo(ChrListResponsePacket.LoginCharacterInfo loginCharaInfo)
	{
		this.PlayerNo = loginCharaInfo.inCharaNo;
		this.JobNo = loginCharaInfo.inJobNo;
		this.CountryNumber = loginCharaInfo.inCountryNo;
		this.Lv = loginCharaInfo.inLv;
		// A null inFieldNo is stored as map 0.
		this.mapNo = loginCharaInfo.inFieldNo.HasValue ? loginCharaInfo.inFieldNo.Value : 0;
	}

	/// <summary>
	/// Equipment slots come from the in*_no fields, with EquipCap taken from inHead_no. The
	/// avatar*_no fields are copied one to one under the same names.
	/// </summary>
	public void SetInfo(ChrAvatar2ResponsePacket charaAvatar2Info)
	{
		this.CharaName = charaAvatar2Info.inName;
		this.SexNo = charaAvatar2Info.inSex_no;
		this.Face = charaAvatar2Info.inFace_no;
		this.HairStyle = charaAvatar2Info.inHair_no;
		this.HairColor = charaAvatar2Info.inHair_color_no;
		this.BodyColor = charaAvatar2Info.inBody_color_no;
		this.EquipTop = charaAvatar2Info.inTops_no;
		this.EquipBottom = charaAvatar2Info.inBottoms_no;
		this.EquipWeapon1 = charaAvatar2Info.inRightweapon_no;
		this.EquipWeapon2 = charaAvatar2Info.inLeftweapon_no;
		this.EquipCap = charaAvatar2Info.inHead_no;
		this.avatarHead_no = charaAvatar2Info.avatarHead_no;
		this.avatarTops_no = charaAvatar2Info.avatarTops_no;
		this.avatarBottoms_no = charaAvatar2Info.avatarBottoms_no;
		this.avatarRightweapon_no = charaAvatar2Info.avatarRightweapon_no;
		this.avatarLeftweapon_no = charaAvatar2Info.avatarLeftweapon_no;
		this.avatarAccessoryA_no = charaAvatar2Info.avatarAccessoryA_no;
		this.avatarAccessoryB_no = charaAvatar2Info.avatarAccessoryB_no;
		this.avatarAccessoryC_no = charaAvatar2Info.avatarAccessoryC_no;
		this.avatarAccessoryD_no = charaAvatar2Info.avatarAccessoryD_no;
	}
}

/// <summary>
/// Wraps an int seat number. The constructor is private, so values are made only through the
/// implicit int conversion, and default(SeatNo) holds 0. Both conversions are implicit, so a SeatNo
/// and an int can stand in for each other.
/// </summary>
public struct SeatNo
{
	//int型をフィールド型に指定
	private int seatNo;

	//コンストラクタ
	private SeatNo(int no)
	{
		this.seatNo = no;
	}

	//ToString()メソッド(フレームワーク)のオーバーライド
	public override string ToString()
	{
		//フィールドのToString()を返す
		return seatNo.ToString();
	}

	//int型との暗黙的な型変換演算子を定義
	public static implicit operator int(SeatNo inst)
	{
		return inst.seatNo;
	}

	public static implicit operator SeatNo(int inst)
	{
		return new SeatNo(inst);
	}

	/// <summary>
	/// ++ and -- return a new value and do no range check: 0 decremented gives -1, and in an
	/// unchecked context int.MaxValue incremented wraps to int.MinValue.
	/// </summary>
	public static SeatNo operator ++(SeatNo inst)
	{
		return new SeatNo(inst.seatNo + 1);
	}

	public static SeatNo operator --(SeatNo inst)
	{
		return new SeatNo(inst.seatNo - 1);
	}
}

/// <summary>
/// force_no and force_pc_num are parallel arrays, one entry per force, and only the first force_num
/// entries count.
/// </summary>
public struct WvWFieldInfo
{
	public int field_no;
	public int field_pc_num;
	public int[] force_no;
	public int[] force_pc_num;
	public int force_num;

	/// <summary>
	/// Finds the first position of force_type in force_no and returns the count at the same
	/// position in force_pc_num. Example: force_no {3, 5}, force_pc_num {10, 7}, force_num 2;
	/// force_type 5 gives index 1 and returns 7, and force_type 4 gives -1 and returns 0. A match
	/// at or past force_num also returns 0. force_no must not be null, because Array.FindIndex
	/// throws on a null array.
	/// </summary>
	public int GetForcePcNum(int force_type)
	{
		int index = System.Array.FindIndex(force_no, (int no) => {
				return no == force_type;
			});
		if (0 <= index && index < force_num) {
			return force_pc_num [index];
		} else {
			return 0;
		}
	}
}

/// <summary>
/// Damage state of one object on a field; ToString prints it on one line.
/// </summary>
public struct WvWFieldOBj
{
	public int id;
	public int damege;
	public int field_no;
	public int mhp;

	public override string ToString()
	{
		return string.Format ("id:{0} field_no:{1} damege:{2} mhp:{3}\n", id, field_no, damege, mhp);
	}
}

public struct WvWObjectMenuInfo
{
	public WvWForceInfo[] force_infoS;
	public DateTime occupy_start_time;
	public bool is_dead;
	public int mhp;
	public int hp;
	public int add_mhp;
	public int add_def;
	public int add_mdef;
	public int lv1_summon_crystal_stock;
	public int lv2_summon_crystal_stock;
	public int lv3_summon_crystal_stock;
	public DateTime charge_time;

	public int add_defmdef_lv;
	public int lv1_add_defmdef_stock;
	public int lv2_add_defmdef_stock;
	public int lv3_add_defmdef_stock;

	/// <summary>
	/// Lists each force as team&lt;force_no&gt;(total,today) inside score(...), then the other
	/// fields on labelled lines. force_infoS must be non-null, because its Length is read without a
	/// check.
	/// </summary>
	public override string ToString()
	{
		string ret = string.Empty;
		ret += "score(";
		for (int i = 0; i < force_infoS.Length; i++) {
			ret += string.Format ("team{0}({1},{2}) ", force_infoS[i].force_no, force_infoS[i].total_score, force_infoS[i].today_score);
		}
		ret += ")\n";

		ret += string.Format ("occupy_start_time:{0}\nis_dead:{1} mhp:{2} hp:{3} add_mhp:{4} add_def:{5} add_mdef:{6}\nlv1_stock:{7} lv2_stock:{8} lv3_stock:{9}\ncharge_time:{10}\nadd_defmdef_lv:{11} lv1_add_defmdef_stock:{12} lv2_add_defmdef_stock:{13} lv3_add_defmdef_stock:{14}\n", occupy_start_time, is_dead, mhp, hp, add_mhp, add_def, add_mdef, lv1_summon_crystal_stock, lv2_summon_crystal_stock, lv3_summon_crystal_stock, charge_time, add_defmdef_lv, lv1_add_defmdef_stock, lv2_add_defmdef_stock, lv3_add_defmdef_stock);

		return ret;
	}
}

public struct MissionTotalRankingSingle
{
	public int character_no;
	public int job_no;
	public int level;
	public string name;
	public int clear_time_ms;

	/// <summary>
	/// Returns clear_time_ms unchanged; no unit conversion happens.
	/// </summary>
	public int time_score{get{ return clear_time_ms;}}
}

public struct MissionTotalRankingGuild
{
	public int guild_no;
	public string name;
	public int clear_time_ms;

	public int time_score{get{ return clear_time_ms;}}
}

public struct MissionTotalRankingParty
{
	public struct Info
	{
		public int character_no;
		public int job_no;
		public int level;
		public string name;
	}
	public Info[] memberS;
	public int clear_time_ms;

	/// <summary>
	/// Returns clear_time_ms as is, with no conversion.
	/// </summary>
	public int time_score_sec{get{ return clear_time_ms;}}
}

public struct MissionClearInfo
{
	public int mission_no;
	public int best_clear_time_ms;

	/// <summary>
	/// Returns best_clear_time_ms as is, with no conversion.
	/// </summary>
	public int best_time_score_sec{get{ return best_clear_time_ms;}}
}

public struct DungeonClearInfo
{
	public int mission_no;
	public int best_clear_time_ms;

	/// <summary>
	/// Returns best_clear_time_ms as is, with no conversion.
	/// </summary>
	public int best_time_score_sec{get{ return best_clear_time_ms;}}
}

public struct MissionBestRankingInfo
{
	public int mission_no;
	public int best_clear_time_ms;
	/// <summary>
	/// Returns best_clear_time_ms as is, with no conversion.
	/// </summary>
	public int best_time_score_sec{get{ return best_clear_time_ms;}}
}

public struct GuildStyleEnableInfo
{
	public int style_no;
	public DateTime rest_time;
	public bool isCancel;

	/// <summary>
	/// Whole days from now until rest_time, taken from TimeSpan.Days, which truncates toward zero.
	/// A partial day counts as 1: 40 hours left gives 1, and 5 hours left gives 0 days but positive
	/// ticks, so also 1. Once rest_time has passed, the result is 0 or negative; for example, 50
	/// hours ago gives -2. It reads DateTime.Now, so repeated calls can differ.
	/// </summary>
	public int RestDay
	{
		get {
			int day = 0;
			TimeSpan span = rest_time - System.DateTime.Now;
			day = span.Days;
			//残り日数が0でも残り時間がある場合は1とする
			if (day <= 0 && 0 < span.Ticks) {
				day = 1;
			}
			return day;
		}
	}
}
public struct QuestAcceptInfo
{
	public int quest_id;
	public int mob1_defeat;
	public int mob2_defeat;
	public int mob3_defeat;
	public DateTime enable_time;
	public bool clear_reserve;
	public int world_item1_total_col;
	public int world_item2_total_col;
	public int world_item3_total_col;
	public bool world_clear;
	public bool accept_reserve;
	public QuestWorldAcceptInfo world_accept_info;
	public QuestWorldServerStatusInfo world_server_info;
	public int graid_quest_progress;
	
	/// <summary>
	/// True when enable_time is unset (zero ticks) or still later than the local clock. False once
	/// that moment is reached.
	/// </summary>
	public bool isEnableQuest{
		get{
			bool isEnable = true;
			if(enable_time.Ticks > 0){
				isEnable = System.DateTime.Compare(enable_time, System.DateTime.Now) > 0;
			}
			return isEnable;
		}
	}
	/// <summary>
	/// Same rule as isEnableQuest, but measured against compareTime instead of DateTime.Now, so the
	/// caller chooses the reference time.
	/// </summary>
	public bool IsEnableQuest(DateTime compareTime)
	{
		if(enable_time.Ticks <= 0){
			return true;
		}
		return System.DateTime.Compare(enable_time, compareTime) > 0;
	}
}
public struct MinimumItemInfo{

	public long item_uid;
	public int item_no;
	public int item_amount;

	/// <summary>
	/// A struct constructor must assign every field, so item_uid is set to 0 because no uid is
	/// available here.
	/// </summary>
	public MinimumItemInfo(int item_no, int item_amount)
	{
		this.item_uid = 0;
		this.item_no = item_no;
		this.item_amount = item_amount;
	}
}
public struct AmountItemInfo{
	public int item_no;
	public int item_amount;
	public AmountItemInfo(int item_no, int item_amount)
	{
		this.item_no = item_no;
		this.item_amount = item_amount;
	}
}
public struct AmountStackInfo{
	public long item_uid;
	public int item_amount;
	public AmountStackInfo(long item_uid, int item_amount)
	{
		this.item_uid = item_uid;
		this.item_amount = item_amount;
	}
}

/// <summary>
/// Full item record. It can be built from an inventory Bag or from a CatalogItemInfo, and turned
/// back into a Bag. The build, slot, extend and element fields have no Bag counterpart in these
/// conversions.
/// </summary>
public struct FullItemInfo{

	//meta
	public long item_uid;
	public int item_no;
	public int item_amount;
	public int build_lv;
	public int build_exp;
	public bool locked;
	public int uneven_reduce;
	public int released_character_no;
	public int slot_amount;
	public int slot_capcity;
	public int[] extend_item_noS;
	public int element_item_no;
    public byte? arousal_count;

    public int monster_type;
    public int type_release_character_no;
    
    public InventoryListResponsePacket.AdditionalStatus_New[] additional_status_array;
    public int tradeState;
    
	/// <summary>
	/// Copies the fields a Bag supplies and sets the rest to zero or null: build level and exp,
	/// slot counts, extend items, element item and arousal_count. additional_status_array is the
	/// same array instance as the bag's, since arrays are reference types.
	/// </summary>
	public FullItemInfo(InventoryListResponsePacket.Bag bag)
	{
		this.item_uid = bag.itemUniqueNo;
		this.item_no = bag.itemNo;
		this.item_amount = bag.itemCount;
		this.locked = bag.locked;
	    this.released_character_no = bag.released_character_no;
	    this.uneven_reduce = bag.uneven_reduce;

	    this.build_lv = 0;
	    this.build_exp = 0;
	    this.slot_amount = 0;
	    this.slot_capcity = 0;
	    this.extend_item_noS = null;
	    this.element_item_no = 0;
        this.arousal_count = null;
	    this.monster_type = bag.monster_type;
	    this.type_release_character_no = bag.type_release_character_no;
	    this.additional_status_array = bag.additional_status_array;
	    this.tradeState = bag.tradeState;
	}

	/// <summary>
	/// Builds a new Bag from the fields the constructor reads, plus arousal_count; build, slot,
	/// extend and element values are not carried. additional_status_array is passed on as the same
	/// instance.
	/// </summary>
	public InventoryListResponsePacket.Bag ToBagItem(){
	    return new InventoryListResponsePacket.Bag()
	    {
	        itemUniqueNo = this.item_uid,
	        itemNo = this.item_no,
	        itemCount = this.item_amount,
	        locked = this.locked,
	        released_character_no = this.released_character_no,
	        uneven_reduce = this.uneven_reduce,
	        monster_type = this.monster_type,
	        type_release_character_no = this.type_release_character_no,
            arousal_count = this.arousal_count,
            additional_status_array = this.additional_status_array,
	        tradeState = this.tradeState,
	    };
	}
}

public struct CatalogItemInfo{

    //meta
    public int item_no;
    public int item_amount;
    public int build_lv;
    public int uneven_reduce;
    public int slot_amount;
    public int slot_capcity;
    public byte? arousal_count;

    /// <summary>
    /// Starts from a default FullItemInfo and fills it as an item with uid 0, unlocked and not
    /// released. monster_type, type_release_character_no, tradeState and additional_status_array
    /// keep their default 0 or null.
    /// </summary>
    public FullItemInfo ToFullItem(){
        FullItemInfo res = new FullItemInfo();
        res.item_uid = 0;
        res.item_no = item_no;
        res.item_amount = item_amount;
        res.build_lv = build_lv;
        res.build_exp = 0;
        res.locked = false;
        res.uneven_reduce = uneven_reduce;
        res.released_character_no = 0;
        res.slot_amount = slot_amount;
        res.slot_capcity = slot_capcity;
        res.extend_item_noS = null;
        res.element_item_no = 0;
        res.arousal_count = arousal_count;
        return res;
    }
}

public struct PvpCountResultScore{
	public int total_play;
	public int day_play;
	public int win;
	public int lose;
	public int draw;
	public int kill;
	public int death;

	public override string ToString()
	{
		return string.Format("total_play:{0} day_play:{1}\n win:{2} lose:{3} draw:{4}\nkill:{5} death:{6}", total_play, day_play, win, lose, draw, kill, death);
	}
}

public struct TechnicalBattleResult{
	public struct RewardItem{
		public int id;
		public int cnt;
	}

	public int kill_count;
	/// <summary>
	/// Elapsed time is held as a long, unlike the int fields around it.
	/// </summary>
	public long past_time_ms;
	public int best_score;
	public int reward_exp;
	public int reward_jexp;
	public int reward_money;
	public RewardItem[] reward_itemS;

	/// <summary>
	/// A null reward_itemS adds no item lines. Items are numbered from 1 in array order.
	/// </summary>
	public override string ToString()
	{
		string ret = string.Format("kill_count:{0} past_time_ms:{1} best_score:{2}\nreward_exp:{3} reward_jexp:{4} reward_money:{5}\n", kill_count,past_time_ms,best_score,reward_exp,reward_jexp,reward_money);
		if (reward_itemS != null) {
			int lineNum = 0;
			foreach (var item in reward_itemS) {
				ret += string.Format ("reward item{0}[{1}:{2}]\n", lineNum + 1, item.id, item.cnt);
				lineNum++;
			}
		}
		return ret;
	}
}

public struct TechnicalBattleClearInfo{
	public int id;
	public int best_score;

	public override string ToString()
	{
		return string.Format ("id:{0} best_score:{1}\n", id, best_score);
	}
}

public struct TechnicalBattleRankingSingle{
	public int character_no;
	public int job_no;
	public int level;
	public string name;
	public int score;

	public override string ToString()
	{
		return string.Format ("character_no:{0} job_no:{1} level:{2} name:{3} score:{4}\n", character_no, job_no, level, name, score);
	}
}

public struct TechnicalBattleRankingMulti{
	public struct Info
	{
		public int character_no;
		public int job_no;
		public int level;
		public string name;
	}
	public Info[] memberS;
	public int score;

	/// <summary>
	/// Prints the score, then each member in brackets, with a line break after every third member.
	/// With 4 members the text is the score line, one line of three members, then the fourth.
	/// memberS must be non-null, because foreach over a null array throws.
	/// </summary>
	public override string ToString()
	{
		string ret = string.Empty;
		ret += string.Format ("score:{0}\n", score);
		int lineNum = 0;
		foreach (var item in memberS) {
			ret += string.Format (" [chr:{0} job:{1} lv:{2} name:{3}]", item.character_no, item.job_no, item.level, item.name);
			lineNum++;
			if (lineNum % 3 == 0) {
				ret += "\n";
			}
		}
		return ret;
	}
}
