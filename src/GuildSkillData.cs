/*
 * Loads guild skill rows from a versioned binary master file and looks them up either by skill
 * number or by effect kind and level. Create builds one GuildSkillElement per row, reading the
 * fields added in later format versions only when the header version allows. When a non-default
 * language is active, it then swaps in localized name and description text. Both find methods
 * search the elements array that Create fills, and they return null when nothing was loaded or
 * nothing matches.
 */
using UnityEngine;

public class GuildSkillData : MasterData<GuildSkillElement>
{
	public GuildSkillData()
	{
	}

	protected override void Create(FileDataInputStream dis, short version, int element_count)
	{
		GuildSkillElement[] array = this.elements = new GuildSkillElement[element_count];
		for (int i = 0; i < element_count; i++)
		{
			// Each row is positioned by index before its fields are read, so the read order below
			// must match the file's column order.
			dis.seekElementAt(i);
			GuildSkillElement element = array[i] = new GuildSkillElement();
			element.skill_no = dis.readInt();
			element.skill_name = dis.readUtf8Len1();
			element.cost_point = dis.readInt();
			element.effect_kind = dis.readShort();
			element.effect_level = dis.readByte();
			element.effect_value = dis.readInt();
			element.skill_description = dis.readUtf8Len2();
			element.icon_path = dis.readUtf8Len1();
			// Version 1 files end after icon_path, so these four fields keep their constructor
			// value of 0 for them.
			if (version >= 2)
			{
				element.skill_type = dis.readByte();
				element.use_cost_point = dis.readInt();
				element.available_loguin_num = dis.readByte();
				element.effect_time = dis.readInt();
			}
			// learn_guild_lv exists only from version 3 on, and older files leave it at 0.
			if (version >= 3)
			{
				element.learn_guild_lv = dis.readInt();
			}
			// For any language type other than 0, a key such as "GuildSkills12_1" for skill 12
			// replaces the name and "GuildSkills12_2" replaces the description. A missing key
			// keeps the text read from the file.
			if (StringTable.languageType != 0)
			{
				string in_string;
				if (StringTable.XlsDataDictionary.TryGetValue(string.Concat(new object[]
				{
					"GuildSkills",
					element.skill_no,
					"_1"
				}), out in_string))
				{
					element.skill_name = in_string;
				}
				if (StringTable.XlsDataDictionary.TryGetValue(string.Concat(new object[]
				{
					"GuildSkills",
					element.skill_no,
					"_2"
				}), out in_string))
				{
					element.skill_description = in_string;
				}
			}
		}
	}

	public GuildSkillElement find(int in_skill_no)
	{
		// Skill numbers of 0 or below return null without scanning.
		if (in_skill_no <= 0)
		{
			return null;
		}
		GuildSkillElement[] array = this.elements;
		if (array == null)
		{
			return null;
		}
		// The scan runs from the end, so when two rows share a skill number, the later row is
		// returned.
		for (int i = array.Length - 1; i >= 0; i--)
		{
			if (array[i].skill_no == in_skill_no)
			{
				return array[i];
			}
		}
		return null;
	}

	public GuildSkillElement find(short in_kind, byte in_level)
	{
		// A level of 0 returns null, and otherwise the first row matching both kind and level
		// wins.
		if (in_level <= 0)
		{
			return null;
		}
		GuildSkillElement[] array = this.elements;
		if (array == null)
		{
			return null;
		}
		foreach (GuildSkillElement guildSkillElement in array)
		{
			if (guildSkillElement.effect_kind == in_kind && guildSkillElement.effect_level == in_level)
			{
				return guildSkillElement;
			}
		}
		return null;
	}
}
