/*
 * Holds one level threshold of a guild style, where need_exp is the experience at which style_lv
 * is reached in GuildStyleLevelData's comparisons. ToString prints all fields on one line.
 */
using UnityEngine;

public class GuildStyleLevelElement
{
	public int	style_no;
	public int	style_lv;
	public int	need_exp;
	public float	effect_bonus1;
	public float	effect_bonus2;

	public GuildStyleLevelElement()
	{
		this.style_no = 0;
		this.style_lv = 0;
		this.need_exp = 0;
		this.effect_bonus1 = 0.0f;
		this.effect_bonus2 = 0.0f;
	}
	
	public override string ToString()
	{
		return string.Format("no:{0} lv:{1} exp:{2} efbonus1:{3} efbonus2:{4}", this.style_no, this.style_lv, this.need_exp, this.effect_bonus1, this.effect_bonus2);
	}
}
