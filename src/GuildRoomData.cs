/// <summary>
/// The guild room: the kinds of its farm sections. The values are the kind codes of the farm tables
/// (GuildRoomFarmEffectData, GuildRoomFarmPlacementData), in the order of the facility and level-up
/// columns (farm, fish, mine, tree).
/// </summary>
public class GuildRoomData
{
	public enum FarmKind
	{
		kFarm				= 1,
		kFish				= 2,
		kMine				= 3,
		kTree				= 4,
	}
}
