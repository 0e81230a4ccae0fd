using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The quest master: one QuestElement per row, its columns in the order QuestElement declares
/// them (the double-underscore fields are not read). Dates are 1-byte-length strings
/// ("yyyy/MM/dd HH:mm:ss", "yyyy/MM/dd HH:mm", "yyyy/MM/dd" or "HH:mm"); an empty one keeps the
/// element's default. feature_nos is a count byte followed by that many bytes.
/// </summary>
public class QuestData : MasterData<QuestElement>
{
	static readonly string[] DATE_FORMATS = { "yyyy/MM/dd HH:mm:ss", "yyyy/MM/dd HH:mm", "yyyy/MM/dd", "HH:mm" };

	protected override void Create(FileDataInputStream dis, short version, int element_count)
	{
		elements = new QuestElement[element_count];
		QuestElement[] _elems = elements;

		for(int i = 0;i < element_count;i++)
		{
			dis.seekElementAt(i);

			QuestElement e = _elems[i] = new QuestElement();
			e.quest_id = dis.readInt();
			e.category = dis.readByte();
			e.genre = dis.readUtf8Len1();
			e.quest_name = dis.readUtf8Len1();
			e.quest_description = dis.readUtf8Len2();
			e.shop_no = dis.readInt();
			e.accept_npc = dis.readInt();
			e.trig_quest_id1 = dis.readInt();
			e.trig_quest_id2 = dis.readInt();
			e.trig_quest_id3 = dis.readInt();
			e.trig_lv = dis.readInt();
			e.level_upper_limit = dis.readInt();
			e.trig_item_id = dis.readInt();
			e.trig_item_num = dis.readInt();
			e.quest_type = dis.readByte();
			e.eventStartDate = readDate(dis, e.eventStartDate);
			e.guerrillaStartTime = readDate(dis, e.guerrillaStartTime);
			e.enable_day = dis.readInt();
			e.special_trigger = dis.readByte();
			e.defeat_field_no = dis.readInt();
			e.quest_kind = dis.readByte();
			foreach(QuestTargetInfo target in new QuestTargetInfo[] { e.targetMob1, e.targetMob2, e.targetMob3, e.targetItem1, e.targetItem2, e.targetItem3 })
			{
				target.id = dis.readInt();
				target.num = dis.readInt();
			}
			e.reward_min_exp = dis.readInt();
			e.reward_max_exp = dis.readInt();
			e.reward_min_jexp = dis.readInt();
			e.reward_max_jexp = dis.readInt();
			e.reward_min_money = dis.readInt();
			e.reward_max_money = dis.readInt();
			foreach(QuestRewardItemInfo reward in new QuestRewardItemInfo[] { e.rewardItem1, e.rewardItem2, e.rewardItem3 })
			{
				reward.itemID = dis.readInt();
				reward.num = dis.readInt();
			}
			e.rewardGachaTicket = dis.readInt();
			e.rewardShopCoin = dis.readInt();
			e.special_defeat_field_no = dis.readInt();
			e.portalPos = new Vector3(dis.readFloat(), dis.readFloat(), dis.readFloat());
			foreach(WorldQuestTotalRewardInfo reward in new WorldQuestTotalRewardInfo[] { e.totalRewardItem1, e.totalRewardItem2, e.totalRewardItem3 })
			{
				reward.itemID = dis.readInt();
				reward.num = dis.readInt();
			}
			e.rankingReward.min_rank = dis.readInt();
			e.rankingReward.max_rank = dis.readInt();
			e.rankingReward.itemID = dis.readInt();
			e.rankingReward.num = dis.readInt();
			e.world_start_num = dis.readInt();
			e.costDP = dis.readInt();
			e.graid_btl_time = dis.readInt();
			e.etc_is_vip_event = dis.readBool();
			e.graid_min_lv = dis.readInt();
			e.graid_max_lv = dis.readInt();
			e.graid_capacity = dis.readInt();
			e.graid_next_quest = dis.readInt();
			e.graid_next_portalPos = new Vector3(dis.readFloat(), dis.readFloat(), dis.readFloat());
			e.open_item_id = dis.readInt();
			e.total_reward_limit_exp = dis.readInt();
			e.total_reward_limit_jexp = dis.readInt();
			e.total_reward_limit_money = dis.readInt();
			e.transferMap = dis.readInt();
			e.returnMap = dis.readInt();
			e.disp_flg = dis.readBool();
			e.dispStartDate = readDate(dis, e.dispStartDate);
			e.dispEndDate = readDate(dis, e.dispEndDate);
			e.AutoAcceptQuestID = dis.readInt();
			e.limit_reincarnation_count_min = dis.readInt();
			e.feature_nos = new byte[dis.readByte()];
			for(int j = 0;j < e.feature_nos.Length;j++)
			{
				e.feature_nos[j] = dis.readByte();
			}
			e.is_job_master = dis.readBool();
			e.is_rein_job = dis.readBool();
			e.startDateTime = readDate(dis, e.startDateTime);
			e.endDateTime = readDate(dis, e.endDateTime);
			e.permitLangCSV = dis.readUtf8Len1();
			e.recommend_Level = dis.readUtf8Len1();
			e.showRewardType = (QuestElement.ShowRewardType)dis.readByte();
		}
	}

	/// <summary>
	/// A date column; an empty string keeps the default, a text in none of the formats throws.
	/// </summary>
	static DateTime readDate(FileDataInputStream dis, DateTime defaultValue)
	{
		string text = dis.readUtf8Len1();
		if(text == string.Empty)
		{
			return defaultValue;
		}
		return DateTime.ParseExact(text, DATE_FORMATS, CultureInfo.InvariantCulture, DateTimeStyles.NoCurrentDateDefault);
	}

	/// <summary>
	/// The quest with the id, or null.
	/// </summary>
	public QuestElement find(int quest_id)
	{
		return Find((QuestElement element) => element.quest_id == quest_id);
	}

	/// <summary>
	/// The ids of the guerrilla raid quests, in table order; empty when no table is loaded.
	/// </summary>
	public int[] guerrillaRaidQuestIdArray
	{
		get
		{
			QuestElement[] _elems = elements;
			if(_elems == null)
			{
				return new int[0];
			}
			return Array.ConvertAll(Array.FindAll(_elems, (QuestElement element) => element.isGuerrillaRaidQuest), (QuestElement element) => element.quest_id);
		}
	}
}
