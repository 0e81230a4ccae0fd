/// <summary>
/// One filter row holding three ranges, inclusive at both ends, that must all contain the given
/// values; a range whose lower limit is above its upper limit contains nothing.
/// </summary>
public class NPCFilterElement
{
	public class Range
	{
		public int lower_limit;

		public int upper_limit;

		public bool IsInRange(int value)
		{
			if (lower_limit <= value)
			{
				return value <= upper_limit;
			}
			return false;
		}
	}

	public int npc_id;

	public Range wvw_rank = new Range();

	public Range reincarnation = new Range();

	public Range level = new Range();

	public bool IsDisplay(int wvw_rank, int reincarnation, int level)
	{
		if (this.wvw_rank.IsInRange(wvw_rank) && this.reincarnation.IsInRange(reincarnation))
		{
			return this.level.IsInRange(level);
		}
		return false;
	}
}
