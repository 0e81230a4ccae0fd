/*
 * One rank band's reward for a defense, with item ids and counts kept in two parallel arrays.
 */
using Avabel;


public class DefenseRankingRewardElement
{
    public int defense_id;          // 対象となるDefenseID
    public int reward_min_rank;     // 報酬ランキングの最低順位
    public int reward_max_rank;     // 報酬ランキングの最高順位
    public int[] item;              // 報酬対象となるアイテム
    public int[] item_num;          // 報酬対象のアイテム数

	public DefenseRankingRewardElement()
	{
		this.defense_id = 0;
		this.reward_min_rank = 0;
		this.reward_max_rank = 0;
		this.item = null;
		this.item_num = null;
	}

	public override string ToString()
	{
		string str = string.Empty;
		if (this.item != null)
		{
			for (int i = 0; i < this.item.Length; ++i)
			{
				// Prints pairs as [item:count]; while item is null the item list prints empty.
				str += string.Format("[{0}:{1}]", this.item[i], this.item_num[i]);
			}
		}

		return string.Format("defense_id:{0} rank:{1}-{2} item:{3}\n", this.defense_id, this.reward_min_rank, this.reward_max_rank, str);
	}
}
