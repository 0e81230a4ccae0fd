/*
 * Holds ranking reward rows and finds the rows for one league mode and ranking mode. Each row
 * gives a rank range up to three items plus shop coins and gacha tickets. Rows are parsed on first
 * use through MasterData, with a fixed layout that has no version-dependent fields.
 */
using System.Collections.Generic;

/*
 * ランキング対戦報酬テーブル
 */
public class LeagueRankingRewardData : MasterData<LeagueRankingRewardElement> {

	public LeagueRankingRewardData() {}

	protected override void Create(FileDataInputStream dis, short version, int element_count) {

		LeagueRankingRewardElement[] _elements = new LeagueRankingRewardElement[element_count];
		this.elements = _elements;

		for (int ii = 0; ii < element_count; ii++) {
			dis.seekElementAt(ii);
			LeagueRankingRewardElement element = _elements[ii] = new LeagueRankingRewardElement();
			// The mode bytes are cast straight to the enums with no range check, so an unknown
			// byte keeps its number; for example, 5 prints as 5.
			element.league_mode = (LeagueRankingRewardElement.LEAGUE_MODE)dis.readByte();
			element.ranking_mode = (LeagueRankingRewardElement.RANKING_MODE)dis.readByte();
			element.reward_min_rank = dis.readInt();
			element.reward_max_rank = dis.readInt();
			element.reward_item1_id = dis.readInt();
			element.reward_item1_num = dis.readInt();
			element.reward_item2_id = dis.readInt();
			element.reward_item2_num = dis.readInt();
			element.reward_item3_id = dis.readInt();
			element.reward_item3_num = dis.readInt();
			element.shop_coin = dis.readInt();
			element.gacha_ticket = dis.readInt();
		}
	}

	/// <summary>
	/// Both modes must match. For example, RANK with FEATURE skips the RANK/TOTAL rows. Matches
	/// come back in table order.
	/// </summary>
	public LeagueRankingRewardElement[] findArray(LeagueRankingRewardElement.LEAGUE_MODE league_mode, LeagueRankingRewardElement.RANKING_MODE ranking_mode) {
		LeagueRankingRewardElement[] elementArray = this.elements;
		List<LeagueRankingRewardElement> resultList = new List<LeagueRankingRewardElement>();
		// elements is null when no bytes were set, or after Dispose. The result is then an empty
		// array rather than null.
		if (elementArray != null) {
			for (int index = 0, count = elementArray.Length; index < count; ++index) {
				if (elementArray[index].league_mode == league_mode && elementArray[index].ranking_mode == ranking_mode) {
					resultList.Add(elementArray[index]);
				}
			}
		}
		return resultList.ToArray();
	}
}

public class LeagueRankingRewardElement {

	public enum LEAGUE_MODE : byte {
		INVALID = 0,
		RANK,
	};

	/// <summary>
	/// TOTAL is 1 and FEATURE is 2 by implicit numbering, matching the byte read from the table.
	/// </summary>
	public enum RANKING_MODE : byte {
		INVALID = 0,
		TOTAL,
		FEATURE,
	};

	/** リーグモード */
	public LEAGUE_MODE league_mode = LEAGUE_MODE.INVALID;
	/** ランキングモード */
	public RANKING_MODE ranking_mode = RANKING_MODE.INVALID;

	/** 報酬ランク設定 最小値 */
	public int reward_min_rank = 0;
	/** 報酬ランク設定 最大値 */
	public int reward_max_rank = 0;
	/** ランキング報酬 */
	public int reward_item1_id = 0;
	/** ランキング報酬数 */
	public int reward_item1_num = 0;
	/** ランキング報酬 */
	public int reward_item2_id = 0;
	/** ランキング報酬数 */
	public int reward_item2_num = 0;
	/** ランキング報酬 */
	public int reward_item3_id = 0;
	/** ランキング報酬数 */
	public int reward_item3_num = 0;
	/** ショップコイン */
	public int shop_coin = 0;
	/** ガチャ券 */
	public int gacha_ticket = 0;

	/// <summary>
	/// Unlike the other reward tables' ToString, this one adds no trailing newline.
	/// </summary>
	public override string ToString() {
		return string.Format(
			"league_mode:{0} ranking_mode:{1} rank:({2}-{3}) item1:({4}x{5}) item2:({6}x{7}) item3:({8}x{9}) shop_coin:{10} gacha_ticket:{11}",
			league_mode,
			ranking_mode,
			reward_min_rank,
			reward_max_rank,
			reward_item1_id,
			reward_item1_num,
			reward_item2_id,
			reward_item2_num,
			reward_item3_id,
			reward_item3_num,
			shop_coin,
			gacha_ticket
		);
	}
}
