/// <summary>
/// One row of the item table, as ItemData reads it.
/// </summary>
public class ItemElement : ItemElementBase
{
    public ItemElement()
    {
    }
}
