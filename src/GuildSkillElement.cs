/*
 * Holds one guild skill row as filled by GuildSkillData. The constructor sets every field to zero
 * or an empty string, so fields that older file versions lack still have defined values.
 */
using UnityEngine;

public class GuildSkillElement
{
	public GuildSkillElement()
	{
		this.skill_no = 0;
		this.skill_name = string.Empty;
		this.cost_point = 0;
		this.effect_kind = 0;
		this.effect_level = 0;
		this.effect_value = 0;
		this.skill_description = string.Empty;
		this.icon_path = string.Empty;
		this.skill_type = 0;
		this.use_cost_point = 0;
		this.available_loguin_num = 0;
		this.effect_time = 0;
		this.learn_guild_lv = 0;
	}

	public int skill_no;

	public string skill_name;

	public int cost_point;

	/// <summary>
	/// Compared with the kind argument of GuildSkillData.find(short, byte), and SkillKind names the
	/// kinds numbered 1 to 19.
	/// </summary>
	public short effect_kind;

	public byte effect_level;

	public int effect_value;

	public string skill_description;

	public string icon_path;

	public byte skill_type;

	public int use_cost_point;

	public byte available_loguin_num;

	public int effect_time;

	public int learn_guild_lv;

	public enum SkillKind : short
	{
		GARAGE = 1,
		CAPACITY_EXPANSION,
		GUILD_POWER,
		GUILD_GUARD,
		DEX_UP,
		INT_UP,
		MEN_UP,
		MHP_UP,
		MSP_UP,
		AC_STR_UP,
		AC_VIT_UP,
		AC_INT_UP,
		AC_MEN_UP,
		AC_DEX_UP,
		AC_EXP_UP,
		AC_JEXP_UP,
		AC_DROP_UP,
		FACILITY,
		GUARDIAN
	}

	/// <summary>
	/// SkillType is backed by int while skill_type is a byte, so comparing the two needs a cast.
	/// </summary>
	public enum SkillType : int
	{
		Active = 1,
		Passive = 2
	}
}
