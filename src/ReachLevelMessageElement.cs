/// <summary>
/// Holds one row's level and reincarnation count, matched together by ReachLevelMessageData.Find.
/// </summary>
public class ReachLevelMessageElement
{
	public int character_level;
	public int reincarnation_count;
}
