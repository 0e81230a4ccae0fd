/*
 * Holds rank-range item rewards for ranked battles and filters them by weekly or monthly ranking
 * mode. Rows are parsed on first use through MasterData, and the ranking mode is the last field in
 * each row.
 */
using System.Collections.Generic;

/*
 * ランキング対戦ランキング報酬テーブル
 */
public class LeaguePvRankingRewardData : MasterData<LeaguePvRankingRewardElement> {

	public LeaguePvRankingRewardData() {}

	protected override void Create(FileDataInputStream dis, short version, int element_count) {

		LeaguePvRankingRewardElement[] _elements = new LeaguePvRankingRewardElement[element_count];
		this.elements = _elements;

		for (int ii = 0; ii < element_count; ii++) {
			dis.seekElementAt(ii);
			LeaguePvRankingRewardElement element = _elements[ii] = new LeaguePvRankingRewardElement();
			element.reward_min_rank = dis.readInt();
			element.reward_max_rank = dis.readInt();
			element.reward_item_id = dis.readInt();
			element.reward_item_num = dis.readInt();
			// Tables older than version 1 leave ranking_mode at INVALID (0), so findArray(0)
			// returns every row of such a table.
			if (version >= 1) // あぷろだに置いてあるversion管理するマスターに含まれてるので大丈夫だと思うが、怖いので一応チェック
			{
				element.ranking_mode = dis.readByte();
			}
		}
	}
	/// <summary>
	/// Unlike LeagueRankingRewardData.findArray, there is no null check, so an unloaded table
	/// throws here.
	/// </summary>
	public LeaguePvRankingRewardElement[] findArray(byte mode) {
		// Reading elements may run the lazy parse. Matches keep table order, and no match gives an
		// empty array.
		LeaguePvRankingRewardElement[] elementArray = this.elements;
		List<LeaguePvRankingRewardElement> resultList = new List<LeaguePvRankingRewardElement>();
		for (int index = 0, count = elementArray.Length; index < count; ++index) {
			if (elementArray[index].ranking_mode == mode) {
				resultList.Add(elementArray[index]);
			}
		}
		return resultList.ToArray();
	}
}

public class LeaguePvRankingRewardElement {
	/// <summary>
	/// WEEK is 1 and MONTH is 2, the same numbering as the guild ranking reward element's enum.
	/// </summary>
	public enum RANKING_MODE : byte {
		INVALID = 0,
		WEEK,
		MONTH
	};
	/** ランキングモード */
	public byte ranking_mode = (byte)RANKING_MODE.INVALID;

	/** 報酬ランク設定 最小値 */
	public int reward_min_rank = 0;
	/** 報酬ランク設定 最大値 */
	public int reward_max_rank = 0;
	/** ランキング報酬 */
	public int reward_item_id = 0;
	/** ランキング報酬数 */
	public int reward_item_num = 0;

	public override string ToString() {
		return string.Format(
			"ranking_mode:{0} rank:({1}-{2}) item_id:{3} item_num:{4}\n",
			(RANKING_MODE)ranking_mode,
			reward_min_rank,
			reward_max_rank,
			reward_item_id,
			reward_item_num
		);
	}
}
