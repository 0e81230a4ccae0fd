/// <summary>
/// The kind of an NPC, as the npcType column of the NPC table stores it (a byte); NPCData.find
/// compares it with that column.
/// </summary>
public enum NPCType : byte
{
}
