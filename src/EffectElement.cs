/*
 * One effect's id, prefab paths and flags; is_load_first starts true, so effects from files before
 * version 4 count as preload.
 */
using Avabel;

public class EffectElement
{
	public string effect_id;
    public string effect_path;
    public string low_effect_path;

    public bool necessary_pvp;

    public bool is_sys_effect;

    public bool is_load_first = true;

	public EffectElement()
	{
		effect_id		 = string.Empty;
        effect_path      = string.Empty;
        low_effect_path  = string.Empty;
        this.necessary_pvp = false;
        this.is_sys_effect = false;
	}
}
