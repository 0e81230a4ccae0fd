/// <summary>
/// The weapon-category table: one byte weapon category number per row.
/// </summary>
public class WeaponCategoryData : MasterData<WeaponCategoryElement>
{
    public WeaponCategoryData()
    {
    }

    /// <summary>
    /// Hides the base elements with a getter-only view of the same array, so this property cannot
    /// be used to replace the rows.
    /// </summary>
    public new WeaponCategoryElement[] elements
    {
        get { return base.elements; }
    }

    protected override void Create(FileDataInputStream dis, short version, int element_count)
    {
        WeaponCategoryElement[] array = new WeaponCategoryElement[element_count];
        base.elements = array;
        for (int i = 0; i < element_count; i++)
        {
            dis.seekElementAt(i);
            WeaponCategoryElement element = array[i] = new WeaponCategoryElement();
            // The category number is one byte, so its range is 0 to 255.
            element.weaponCategoryNo = dis.readByte();
        }
    }
}

public class WeaponCategoryElement
{
    public byte weaponCategoryNo;
}
