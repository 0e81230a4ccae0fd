/*
 * Rate entry for one attacking and one defending element. Both elements default to 0 and both
 * rates to 1.0, the same rate ElementData reports for an undefined pair.
 */
using Avabel;

public class ElementDataElement
{
    public const byte ELEMENT_NO_DEFAULT = 0;		// 無属性

	public byte atk_element_no;
	public byte def_element_no;
	public float damage_rate;
	public float recover_rate;
    
	public ElementDataElement()
	{
        this.atk_element_no = ELEMENT_NO_DEFAULT;
		this.def_element_no = ELEMENT_NO_DEFAULT;
		this.damage_rate = 1.0f;
		this.recover_rate = 1.0f;
	}

	public override string ToString()
	{
		return string.Format(
			"atk_element:{0} def_element:{1} damage_rate:{2} recover_rate:{3}\n",
			atk_element_no, def_element_no, damage_rate, recover_rate);
	}
}
