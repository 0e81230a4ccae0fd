/// <summary>
/// How an NPC's texts are picked (NPCData and NpcTextData read it as a byte): in level order,
/// at random, or by a count.
/// </summary>
public enum NpcTextType : byte
{
	Normal = 0,
	Rundom = 1,
	CountUp = 2,
}
