/*
 * Reads skill table records and returns those of one table, filtered by team. Each record read in
 * Create is three bytes, table ID, team and page, followed by six ints collected into skillIDList.
 * FindTableList keeps the list the base FindList passes to its delegate for records matching both
 * the table ID and the caller's team predicate, then by default sorts it by pageIdx.
 */
using System.Collections.Generic;
using System;

public class WvWWeaponSkillTableData : MasterData<WvWWeaponSkillTableElement>
{
	protected override void Create(FileDataInputStream dis, short version, int element_count)
	{
		WvWWeaponSkillTableElement[] elements = new WvWWeaponSkillTableElement[element_count];
		base.elements = elements;
		for (int idx = 0; idx < element_count; idx++)
		{
			dis.seekElementAt(idx);
			WvWWeaponSkillTableElement element = (elements[idx] = new WvWWeaponSkillTableElement());
			element.skillTableID = dis.readByte();
			element.teamID = dis.readByte();
			element.pageIdx = dis.readByte();
			element.skillIDList = new List<int>();
			element.skillIDList.Add(dis.readInt());
			element.skillIDList.Add(dis.readInt());
			element.skillIDList.Add(dis.readInt());
			element.skillIDList.Add(dis.readInt());
			element.skillIDList.Add(dis.readInt());
			element.skillIDList.Add(dis.readInt());
		}
	}

	public List<WvWWeaponSkillTableElement> FindTableList(int skillTableID, Predicate<int> match, bool isSort = true)
	{
		List<WvWWeaponSkillTableElement> list = null;
		this.FindList(delegate(List<WvWWeaponSkillTableElement> hitList)
		{
			list = hitList;
		}, (WvWWeaponSkillTableElement check) => check.skillTableID == skillTableID && match(check.teamID));
		if (isSort)
		{
			// Byte pageIdx values widen to int, so the subtraction cannot overflow; pages 2 and 0
			// give 2, putting page 0 first.
			list.Sort((WvWWeaponSkillTableElement a, WvWWeaponSkillTableElement b) => a.pageIdx - b.pageIdx);
		}
		return list;
	}
}

public class WvWWeaponSkillTableElement
{
	public byte skillTableID;
	public byte teamID;
	public byte pageIdx;
	public List<int> skillIDList;
}
