/// <summary>
/// One recycle row, with fields filled by AvatarRecycle2Data.Create in the order they are declared
/// here.
/// </summary>
public class AvatarRecycle2Element {
	public int id;
	public int base_item;
	public byte material_category;
	public byte material_sub_category;
	public short cost_amount;
	public int create_item;

	public AvatarRecycle2Element ()
	{
	}
}
