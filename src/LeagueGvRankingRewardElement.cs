/*
 * ギルド対抗ランキング報酬テーブル
 */
public class LeagueGvRankingRewardElement {
	/// <summary>
	/// Stored in ranking_mode as a byte: INVALID is 0, WEEK is 1 and MONTH is 2.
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
	/** 花数報酬 */
	public int reward_gain_gp = 0;

	/// <summary>
	/// The byte is cast back to RANKING_MODE so the text shows the member name; a byte matching no
	/// member prints as its number.
	/// </summary>
	public override string ToString() {
		return string.Format(
			"ranking_mode:{0} rank:({1}-{2}) gp:{3}\n",
			(RANKING_MODE)ranking_mode,
			reward_min_rank,
			reward_max_rank,
			reward_gain_gp
			);
	}
}
