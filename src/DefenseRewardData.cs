/// <summary>
/// Loads defense result rewards keyed by defense id and result rank, each holding experience, job
/// experience and four item and count pairs, and finds the first record that matches both keys, or
/// null.
/// </summary>
public class DefenseRewardData : MasterData<DefenseRewardElement>
{

    protected override void Create(FileDataInputStream dis, short version, int element_count)
    {
        var elems = this.elements = new DefenseRewardElement[element_count];

        for (int i = 0; i < element_count; ++i)
        {
            dis.seekElementAt(i);

            var s = elems[i] = new DefenseRewardElement();

            s.defense_id = dis.readInt();
            s.rank = dis.readByte();

            // This int sits between rank and exp in the record and must be read to reach exp.
            dis.readInt();  // 廃止 point

            s.exp = dis.readInt();
            s.jexp = dis.readInt();

            s.item = new int[4];
            s.item_num = new int[4];
            for (int j = 0; j < 4; ++j)
            {
                s.item[j] = dis.readInt();
                s.item_num[j] = dis.readInt();
            }

        }

        return;
    }

    public DefenseRewardElement find(int defense_id, byte rank)
    {
        DefenseRewardElement[] elements = this.elements;
        if (elements == null)
        {
            return null;
        }

        for (int i = 0, range = elements.Length; i < range; ++i)
        {
            if (i >= elements.Length)
            {
                break;
            }

            // Both the defense id and the rank byte must match; rank uses the codes of
            // DefenseRewardElement.Rank.
            if (elements[i].defense_id == defense_id && elements[i].rank == rank)
            {
                return elements[i];
            }
        }

        return null;

    }
}
