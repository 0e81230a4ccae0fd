/// <summary>
/// Plain data record of five public fields, with no behavior.
/// </summary>
public class WvWTransportElement
{
	public int field_no;
	public int trans_field;
	public int trans_entrance;
	public int cost;
	public bool transport_menu_enable;
}
