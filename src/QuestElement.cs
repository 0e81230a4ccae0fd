/*
 * Holds one quest row and derives display text and yes-or-no facts from it. The category,
 * quest_type, quest_kind and special_trigger fields are raw bytes that the is... properties
 * compare against the nested enums. Some properties combine two of them, such as an event category
 * with the collect kind. quest_description builds the shown text from the stored description plus
 * table strings for account quests and level ranges, taking raid or trigger level fields by
 * category. checkFeature compares the quest's feature numbers with a job from the global job data,
 * and ToString dumps every field.
 */
using UnityEngine;
using System;
using System.Text;

public class QuestElement
{
	public int quest_id;
	public byte category;
	public string genre;
	public string quest_name;
	private string _quest_description;
	public int shop_no;

	public int accept_npc;

	public int trig_quest_id1;
	public int trig_quest_id2;
	public int trig_quest_id3;
	public int trig_lv;
    //遷移条件レベルの上限
    public int level_upper_limit;
	/// <summary>
	/// Counts as an item-use requirement only when both this and trig_item_num are positive; see
	/// isItemUseQuest.
	/// </summary>
	public int trig_item_id;
	public int trig_item_num;
	public byte quest_type;
	public DateTime eventStartDate;
    public DateTime guerrillaStartTime;
	public int enable_day;
	public byte special_trigger;
	public int defeat_field_no;
	public byte quest_kind;
	
	public QuestTargetInfo targetMob1;
	public QuestTargetInfo targetMob2;
	public QuestTargetInfo targetMob3;
	public QuestTargetInfo targetItem1;
	public QuestTargetInfo targetItem2;
	public QuestTargetInfo targetItem3;

	public int reward_min_exp;
	public int reward_max_exp;
	public int reward_min_jexp;
	public int reward_max_jexp;
	public int reward_min_money;
	public int reward_max_money;

	public QuestRewardItemInfo rewardItem1;
	public QuestRewardItemInfo rewardItem2;
	public QuestRewardItemInfo rewardItem3;

	public int rewardGachaTicket;
    public int rewardShopCoin;

	public int special_defeat_field_no;
	
	public Vector3 portalPos;

	//共闘クエスト追加データ
	public WorldQuestTotalRewardInfo totalRewardItem1;
	public WorldQuestTotalRewardInfo totalRewardItem2;
	public WorldQuestTotalRewardInfo totalRewardItem3;
	public WorldQuestRankingRewardInfo rankingReward;
	public int world_start_num;//共闘クエスト：最低開始人数
	public int costDP;//共闘クエスト：必用DP
	
	//討伐戦クエスト追加データ
	public int graid_btl_time;
	public bool etc_is_vip_event;
	public int graid_min_lv;
	public int graid_max_lv;
	public int graid_capacity;
	//討伐戦(Addon)
	public int graid_next_quest;
	public Vector3 graid_next_portalPos;
	
	public int open_item_id;
	
	//討伐戦(Addon)
	public int total_reward_limit_exp;
	public int total_reward_limit_jexp;
	public int total_reward_limit_money;
	//転送先MAPNo
	public int transferMap;
	public int returnMap;
	
	public bool disp_flg;
    public DateTime dispStartDate;
    public DateTime dispEndDate;
    public int AutoAcceptQuestID;
    public int limit_reincarnation_count_min;//出現させる条件となる転生回数
    /// <summary>
    /// Null until assigned, which isFeatureCheck treats as no feature requirement.
    /// </summary>
    public byte[] feature_nos;

    public bool is_job_master;
    public bool is_rein_job;
	
	public string __sortHint;
	public int __genreNo;

	/// <summary>
	/// Left at default(DateTime), whose Ticks are 0, so isTimeLimitSet stays false until both are
	/// set.
	/// </summary>
	public DateTime startDateTime;
	public DateTime endDateTime;

	public string permitLangCSV;
	public string recommend_Level;


	public QuestElement()
	{
		quest_id = 0;
		category = (byte)QUEST_CATEGORY_TYPE.INVALID;
		genre = string.Empty;
		quest_name = string.Empty;
		_quest_description = string.Empty;
		shop_no = 0;

		trig_quest_id1 = 0;
		trig_quest_id2 = 0;
		trig_quest_id3 = 0;

		trig_lv = 0;
        // 999 is above the cap of 100 used in quest_description, so this default alone never
        // causes the level text to be added.
        level_upper_limit = 999;
		trig_item_id = 0;
		trig_item_num = 0;
		quest_type = (byte)QUEST_TYPE.INVALID;
		eventStartDate = DateTime.MinValue;
        guerrillaStartTime = DateTime.MinValue;
		enable_day = 0;
		special_trigger = (byte)QUEST_SPL_TRIGGER.NONE;
		defeat_field_no = 0;
		quest_kind = (byte)QUEST_KIND.INVALID;
		
		targetMob1 = new QuestTargetInfo();
		targetMob2 = new QuestTargetInfo();
		targetMob3 = new QuestTargetInfo();
		targetItem1 = new QuestTargetInfo();
		targetItem2 = new QuestTargetInfo();
		targetItem3 = new QuestTargetInfo();

		reward_min_exp = 0;
		reward_max_exp = 0;
		reward_min_jexp = 0;
		reward_max_jexp = 0;
		reward_min_money = 0;
		reward_max_money = 0;
		rewardItem1 = new QuestRewardItemInfo();
		rewardItem2 = new QuestRewardItemInfo();
		rewardItem3 = new QuestRewardItemInfo();

		special_defeat_field_no = 0;
		
		portalPos = new Vector3(0f,0f,0f);
		totalRewardItem1 = new WorldQuestTotalRewardInfo();
		totalRewardItem2 = new WorldQuestTotalRewardInfo();
		totalRewardItem3 = new WorldQuestTotalRewardInfo();
		rankingReward = new WorldQuestRankingRewardInfo();
		world_start_num = 0;
		costDP = 0;
		graid_btl_time = 0;
		etc_is_vip_event = false;
		graid_min_lv = 0;
		graid_max_lv = 0;
		graid_capacity = 0;
		
		graid_next_quest = 0;
		graid_next_portalPos = new Vector3(0f,0f,0f);
		
		open_item_id = 0;
		
		total_reward_limit_exp = 0;
		total_reward_limit_jexp = 0;
		total_reward_limit_money = 0;
		
		transferMap = 0;
		returnMap = 0;
		
		disp_flg = true;
		//開始日時が1月1日の0時0分0秒から
		dispStartDate = new DateTime(1,1,1,0,0,0);
		//終了日時が9999年12月31日の23時59分59秒まで
		dispEndDate = new DateTime(9999,12,31,23,59,59);
		
		__sortHint = string.Empty;
		__genreNo = 0;

		startDateTime = default(DateTime);
		endDateTime = default(DateTime);

		limit_reincarnation_count_min = 0;
        permitLangCSV = string.Empty;
        recommend_Level = string.Empty;
	}

	public string quest_description
	{
		get
		{
			// A new string is built on each read; the stored _quest_description is never changed
			// by the additions.
			StringBuilder result = new StringBuilder(_quest_description);
			
			//受注型クエストの場合
			if(isAccountQuest)
			{
				result.Append(StringTable.GetStringTable(StringTable.TableData.QuestDataUI1));
			}
			
			int _minLV = 0;
			int _maxLV = 0;
			//討伐戦クエストの場合
			if(isGuerrillaRaidQuest)
			{
				_minLV = this.graid_min_lv;
				_maxLV = this.graid_max_lv;
			}
			else
			{
				_minLV = this.trig_lv;
				_maxLV = this.level_upper_limit;
			}
			
			// && binds tighter than ||, so the text is added when the minimum is positive, or when
			// the maximum is between 1 and 100. For example, trig_lv 10 with the default limit 999
			// shows 10 and 100 after clamping. trig_lv 0 with limit 50 shows 1 and 50, and 0 with
			// 999 adds nothing.
			if (_minLV > 0
			    || _maxLV > 0 && _maxLV <= 100)
			{
				result.AppendFormat(
					StringTable.GetStringTable(StringTable.TableData.QuestDataUI2), 
				    Mathf.Max(_minLV, 1), 
				    Mathf.Clamp(_maxLV, 1, 100));
			}
			
			return result.ToString();
		}
		
		set
		{
			_quest_description = value;
		}
	}
    
	/// <summary>
	/// Values match the byte stored in category; INVALID, 0, is the constructor default.
	/// </summary>
	public enum QUEST_CATEGORY_TYPE : byte
	{
		INVALID 	= 0,
		NORMAL 		= 1,
		DAILY 		= 2,
		EVENT 		= 3,
		WORLD 		= 4,
		WORLD_BOSS 	= 5,
		GUERRILLA_RAID = 6,
		ACCOUNT		= 7
	}
	
	public bool isInvalidQuest
	{
		get{ return category == (byte)QUEST_CATEGORY_TYPE.INVALID; }
	}
	public bool isNormalQuest
	{
		get{ return category == (byte)QUEST_CATEGORY_TYPE.NORMAL; }
	}
	public bool isDailyQuest
	{
		get{ return category == (byte)QUEST_CATEGORY_TYPE.DAILY; }
	}
	public bool isEventQuest
	{
		get{ return category == (byte)QUEST_CATEGORY_TYPE.EVENT; }
	}
	public bool isWorldQuest
	{
		get{ return category == (byte)QUEST_CATEGORY_TYPE.WORLD; }
	}
	public bool isWorldBossQuest
	{
		get{ return category == (byte)QUEST_CATEGORY_TYPE.WORLD_BOSS; }
	}
	public bool isAccountQuest
	{
		get{ return category == (byte)QUEST_CATEGORY_TYPE.ACCOUNT; }
	}
	public bool isGuerrillaRaidQuest
	{
		get{ return CheckGuerrillaRaidQuest(category); }
	}
	
	/// <summary>
	/// Static so that a bare category byte can be tested without building an element.
	/// </summary>
	public static bool CheckGuerrillaRaidQuest(byte category)
	{
		return category == (byte)QUEST_CATEGORY_TYPE.GUERRILLA_RAID;
	}
	
	public bool isGuerrillaRaidLimitQuest
	{
		// A raid counts as limited only when a positive capacity is set.
		get{ return isGuerrillaRaidQuest && graid_capacity > 0; }
	}

	/// <summary>
	/// Values match the byte stored in quest_type; INVALID, 0, is the constructor default.
	/// </summary>
	public enum QUEST_TYPE : byte
	{
		INVALID 	= 0,
		NORMAL 		= 1,
		REPEAT 		= 2,
		DAILY 		= 3,
		WEEKLY 		= 4,
	}
	public bool isInvalidType
	{
		get{ return quest_type == (byte)QUEST_TYPE.INVALID; }
	}
	public bool isNormalType
	{
		get{ return quest_type == (byte)QUEST_TYPE.NORMAL; }
	}
	public bool isRepeatType
	{
		get{ return quest_type == (byte)QUEST_TYPE.REPEAT; }
	}
	public bool isDailyType
	{
		get{ return quest_type == (byte)QUEST_TYPE.DAILY; }
	}
	public bool isWeeklyType
	{
		get{ return quest_type == (byte)QUEST_TYPE.WEEKLY; }
	}
	
	
	public enum QUEST_KIND : byte
	{
		INVALID		= 0,
		DEFEAT		= 1,
		COLLECT 	= 2, 
		DEF_COL 	= 3,
		SPL_DEF 	= 4,
		ACHIEVE 	= 5,
	}
	public bool isInvalidKind
	{
		get{ return quest_kind == (byte)QUEST_KIND.INVALID; }
	}
	public bool isDefeatKind
	{
		get{ return quest_kind == (byte)QUEST_KIND.DEFEAT; }
	}
	public bool isCollectKind
	{
		get{ return quest_kind == (byte)QUEST_KIND.COLLECT; }
	}
	public bool isDefColKind
	{
		get{ return quest_kind == (byte)QUEST_KIND.DEF_COL; }
	}
	public bool isSpecialDefeatKind
	{
		get{ return quest_kind == (byte)QUEST_KIND.SPL_DEF; }
	}
	public bool isAchieveKind
	{
		get{ return quest_kind == (byte)QUEST_KIND.ACHIEVE; }
	}
	public bool isEventColQuest
	{
		get{ return isEventQuest && isCollectKind; }
	}
	public bool isEventSplDefQuest
	{
		get{ return isEventQuest && isSpecialDefeatKind; }
	}
	public bool isEventWeeklyType
	{
		get{ return isEventQuest && isWeeklyType; }
	}
	
	/// <summary>
	/// Days start at 1 for Sunday, with 0 meaning none; this is one above System.DayOfWeek, where
	/// Sunday is 0.
	/// </summary>
	public enum QUEST_SPL_TRIGGER : byte
	{
		NONE		= 0,
		SUNDAY 		= 1,
		MONDAY		= 2,
		TUESDAY 	= 3,
		WEDNESDAY 	= 4,
		THURSDAY 	= 5,
		FRIDAY 		= 6,
		SATURDAY 	= 7,
	}
	
	public bool isEnableOpenQuest
	{
		get{ return isNormalQuest && open_item_id > 0; }
	}

	/// <summary>
	/// Any nonzero value counts, negative ones included.
	/// </summary>
	public bool isTransferMap
	{
		get{ return transferMap != 0; }
	}

	public bool isReturnMap
	{
		get { return returnMap != 0; }
	}
	
	public bool isItemUseQuest
	{
		get{ return trig_item_id > 0 && 0 < trig_item_num; }
	}

	public bool isTimeLimitSet
	{
		// Both ends must be set; one date set on its own does not count.
		get { return startDateTime.Ticks > 0 && endDateTime.Ticks > 0; }
	}

	/// <summary>
	/// Only the first entry is checked, so an array whose first value is 0 counts as no requirement
	/// even if later values are set.
	/// </summary>
	public bool isFeatureCheck { get { return feature_nos != null && feature_nos.Length > 0 && feature_nos[0] > 0; } }
	
	/// <summary>
	/// showRewardType is not set in the constructor, so it starts at None and every show flag is
	/// false until it is assigned. All enables all six flags, ExpAndJexp only the first two, and
	/// Item the other four.
	/// </summary>
	public bool isShowRewardExp { get { return showRewardType == ShowRewardType.All || showRewardType == ShowRewardType.ExpAndJexp; } }
	public bool isShowRewardJexp { get { return showRewardType == ShowRewardType.All || showRewardType == ShowRewardType.ExpAndJexp; } }
	public bool isShowRewardMoney { get { return showRewardType == ShowRewardType.All || showRewardType == ShowRewardType.Item; } }
	public bool isShowRewardCurrency { get { return showRewardType == ShowRewardType.All || showRewardType == ShowRewardType.Item; } }
	public bool isShowRewardTicket { get { return showRewardType == ShowRewardType.All || showRewardType == ShowRewardType.Item; } }
	public bool isShowRewardItem { get { return showRewardType == ShowRewardType.All || showRewardType == ShowRewardType.Item; } }
	
	public enum ShowRewardType : byte
	{
		None = 0,
		ExpAndJexp = 1,
		Item = 2,
		All = 99
	}
	public ShowRewardType showRewardType { get; set; }

    public bool checkFeature(byte characterFeatureNo)
    {
		// Looks up the character's feature number as a job id; an unknown id yields false.
		JobElement job = GlobalResources.GLOBAL_RESOURCES.jobData.FindByJobID(characterFeatureNo);
		if(job == null) { return false; }
		
		bool result = false;
		
		foreach(byte questFeatureNo in feature_nos)
		{
			// Zero entries are skipped, so they never match a job.
			if(questFeatureNo <= 0) { continue; }
			
			// A match on the job or on its former job passes, so a character whose job came from a
			// listed job still qualifies.
			if(questFeatureNo == job.id || questFeatureNo == job.formerJobId)
			{
				result = true;
				break;
			}
		}
		
		return result;
    }
    
    public bool isPermitLocale
	{
		get{ return CommonUtilBase.CheckPermitLocale(permitLangCSV); }
	}
    
    public override string ToString()
    {
        // Placeholder indexes do not follow argument order: {50} and {51} are trig_item_id and
        // trig_item_num, shown beside the prerequisites. The description comes from the
        // quest_description property, so it includes the added account and level text. The format
        // string and the argument list must be edited together, because a placeholder past the
        // last argument throws FormatException.
        string info = string.Format("id:{0} cate:{1} genre:{2}({3}) name:{4} desc:{5}\nshop_no:{6} 前提[{7}, {8}, {9}, {10}, {50}:{51}] type:{11}\neventDate[{12}] guerrillaTime[{13}] enblDay:{14} splTrg:{15} field:{16} kind:{17}\ntgtMob[{18}, {19}, {20}] tgtItem[{21}, {22}, {23}]\nexp[{24}-{25}] jexp[{26}-{27}] money[{28}-{29}] item[{30}, {31}, {32}]\nsplField:{33} portal:{34} wldRwd[{35}, {36}, {37}]\nwldRrwd[{38}] wldStart:{39} costDP:{40} startDateTime[{41}] endDateTime[{42}]\ngraid_btl_time[{43}] etc_is_vip_event[{44}] graid_limit_lv[{45}-{46}] graid_cap[{47}]\ngraid_next_quest[{48}] graid_next_portal:{49}\nopen_item_id:{52} limit:[exp:{53},jexp:{54},money:{55}]\ndisp_flg:{56}\ndispDate:[{57} - {58}]\nlimit_reincarnation_count_min:{59}\nlevel_upper_limit:{60}\nrecommend_level:{61}\n", quest_id, (QUEST_CATEGORY_TYPE)category, genre, __genreNo, quest_name, quest_description, shop_no, trig_quest_id1, trig_quest_id2, trig_quest_id3, trig_lv, (QUEST_TYPE)quest_type, eventStartDate.ToString("yyyy/MM/dd"), guerrillaStartTime.ToString("HH:mm"), enable_day, (QUEST_SPL_TRIGGER)special_trigger, defeat_field_no, (QUEST_KIND)quest_kind, targetMob1.ToString(), targetMob2.ToString(), targetMob3.ToString(), targetItem1.ToString(), targetItem2.ToString(), targetItem3.ToString(), reward_min_exp, reward_max_exp, reward_min_jexp, reward_max_jexp, reward_min_money, reward_max_money, rewardItem1.ToString(), rewardItem2.ToString(), rewardItem3.ToString(), special_defeat_field_no, portalPos, totalRewardItem1.ToString(), totalRewardItem2.ToString(), totalRewardItem3.ToString(), rankingReward.ToString(), world_start_num, costDP, startDateTime.ToString("yyyy/MM/dd HH:mm"), endDateTime.ToString("yyyy/MM/dd HH:mm"), graid_btl_time, etc_is_vip_event, graid_min_lv, graid_max_lv, graid_capacity, graid_next_quest, graid_next_portalPos, trig_item_id, trig_item_num, open_item_id, total_reward_limit_exp, total_reward_limit_jexp, total_reward_limit_money, disp_flg, dispStartDate.ToString("yyyy/MM/dd HH:mm:ss"), dispEndDate.ToString("yyyy/MM/dd HH:mm:ss"), limit_reincarnation_count_min, level_upper_limit, recommend_Level);
        return info;
    }
}
