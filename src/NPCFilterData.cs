/*
 * Loads NPC display filter rows through MasterData and decides whether an NPC is shown for given
 * wvw_rank, reincarnation and level values.
 */
using System;

public class NPCFilterData : MasterData<NPCFilterElement>
{
	protected override void Create(FileDataInputStream dis, short version, int element_count)
	{
		NPCFilterElement[] elems = new NPCFilterElement[element_count];
		elements = elems;
		for (int i = 0; i < element_count; i++)
		{
			dis.seekElementAt(i);
			NPCFilterElement npcFilterElement = (elems[i] = new NPCFilterElement());
			npcFilterElement.npc_id = dis.readInt();
			npcFilterElement.wvw_rank.lower_limit = dis.readInt();
			npcFilterElement.wvw_rank.upper_limit = dis.readInt();
			npcFilterElement.reincarnation.lower_limit = dis.readInt();
			npcFilterElement.reincarnation.upper_limit = dis.readInt();
			npcFilterElement.level.lower_limit = dis.readInt();
			npcFilterElement.level.upper_limit = dis.readInt();
		}
	}

	public bool IsDisplay(int npc_id, int wvw_rank, int reincarnation, int level)
	{
		NPCFilterElement[] rows = elements;
		// No data, or no rows for this NPC, means no filter, so the NPC is shown.
		if (rows == null)
		{
			return true;
		}
		rows = Array.FindAll(rows, (NPCFilterElement element) => element.npc_id == npc_id);
		if (rows.Length == 0)
		{
			return true;
		}
		bool isDisplay = false;
		// Rows are combined with OR: the NPC is shown if any single row has all three values in
		// range. Example: rows for levels 1–10 and 50–60 show it at level 55 but not at 20.
		foreach (NPCFilterElement npcFilterElement in rows)
		{
			isDisplay |= npcFilterElement.IsDisplay(wvw_rank, reincarnation, level);
		}
		return isDisplay;
	}
}
