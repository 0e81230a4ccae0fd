/*
 * Names the style and level required to unlock a guild style, and ToString prints them as
 * style:level, e.g. "3:2".
 */
using UnityEngine;

public class StyleUnlockInfo
{
	public int	style_no;
	public int	style_lv;

	public StyleUnlockInfo()
	{
		this.style_no = 0;
		this.style_lv = 0;
	}
	
	public override string ToString()
	{
		return string.Format("{0}:{1}", this.style_no, this.style_lv);
	}
}
