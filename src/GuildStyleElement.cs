/*
 * Holds one guild style row, including the style and level that unlock it, as filled by
 * GuildStyleData. ToString formats all fields on one line.
 */
using UnityEngine;

public class GuildStyleElement
{
	/// <summary>
	/// Named values for effect_type, numbered from 1.
	/// </summary>
	public enum EffectType : byte
	{
		MERCENARY = 1,
		MERCHANT,
		INQUIRY,
		SELF_PROTECT,
		GUARD
	}
	
	public int	style_no;
	public string	style_name;
	public int	min_day;
	public int	max_day;
	public int	base_cost;
	public byte	effect_type;
	public float	effect_value1;
	public float	effect_value2;
	public string	style_description;
	public StyleUnlockInfo unlock_info;

	public GuildStyleElement()
	{
		this.style_no = 0;
		this.style_name = string.Empty;
		this.min_day = 0;
		this.max_day = 0;
		this.effect_type = 0;
		this.effect_value1 = 0.0f;
		this.effect_value2 = 0.0f;
		this.style_description = string.Empty;
		// unlock_info is allocated here so that GuildStyleData can write into it and ToString can
		// call it directly.
		this.unlock_info = new StyleUnlockInfo();
	}
	
	public override string ToString()
	{
		return string.Format("no:{0} name:{1} min:{2} max:{3} bcost:{4} eftype:{5} efval1:{6} efval1:{7} desc:{8} unlock:({9})", this.style_no, this.style_name, this.min_day, this.max_day, this.base_cost, this.effect_type, this.effect_value1, this.effect_value2, this.style_description, this.unlock_info.ToString());
	}
}
