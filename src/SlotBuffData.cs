/// <summary>
/// The slot-buff table: per row an int id, whether the buff may be used more than once, and
/// whether it carries over to the crystal case.
/// </summary>
public class SlotBuffData : MasterData<SlotBuffElement>
{
    public SlotBuffData()
    {
    }

    protected override void Create(FileDataInputStream dis, short version, int element_count)
    {
        SlotBuffElement[] array = new SlotBuffElement[element_count];
        elements = array;
        for (int i = 0; i < element_count; i++)
        {
            dis.seekElementAt(i);
            SlotBuffElement element = array[i] = new SlotBuffElement();
            element.id = dis.readInt();
            element.isOverlap = dis.readBool();
            element.isReflectedCrystalCase = dis.readBool();
        }
    }

    /// <summary>
    /// The first row of the id, or null.
    /// </summary>
    public SlotBuffElement find(int id)
    {
        return Find(element => element.id == id);
    }
}

public class SlotBuffElement
{
    public int id;
    public bool isOverlap;
    public bool isReflectedCrystalCase;
}
