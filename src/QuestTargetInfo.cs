/// <summary>
/// A quest's target: the monster to defeat or the item to collect, and how many.
/// </summary>
public class QuestTargetInfo
{
	public int id;
	public int num;

	public override string ToString()
	{
		return string.Format("{0}x{1}", id, num);
	}
}

/// <summary>
/// An item a quest gives as reward, and how many.
/// </summary>
public class QuestRewardItemInfo
{
	public int itemID;
	public int num;

	public override string ToString()
	{
		return string.Format("{0}x{1}", itemID, num);
	}
}

/// <summary>
/// An item every member of a world (joint) quest receives, and how many.
/// </summary>
public class WorldQuestTotalRewardInfo
{
	public int itemID;
	public int num;

	public override string ToString()
	{
		return string.Format("{0}x{1}", itemID, num);
	}
}

/// <summary>
/// The reward of a world (joint) quest for the ranks min_rank to max_rank.
/// </summary>
public class WorldQuestRankingRewardInfo
{
	public int min_rank;
	public int max_rank;
	public int itemID;
	public int num;

	public override string ToString()
	{
		return string.Format("{0}-{1}:{2}x{3}", min_rank, max_rank, itemID, num);
	}
}
