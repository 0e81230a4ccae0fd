/*
 * Loads ranking rewards for defenses. Each record ties a defense id and a rank range to five item
 * and count pairs, and findArray returns every record for one defense.
 */
using System.Linq;

public class DefenseRankingRewardData : MasterData<DefenseRankingRewardElement>
{

    protected override void Create(FileDataInputStream dis, short version, int element_count)
    {
        var elems = this.elements = new DefenseRankingRewardElement[element_count];

        for (int i = 0; i < element_count; ++i)
        {
            dis.seekElementAt(i);

            var s = elems[i] = new DefenseRankingRewardElement();

            s.defense_id = dis.readInt();
            s.reward_min_rank = dis.readInt();
            s.reward_max_rank = dis.readInt();

            // The file stores five pairs interleaved as item, count, item, count, so both arrays
            // have length 5 and index j of one matches index j of the other.
            s.item = new int[5];
            s.item_num = new int[5];
            for (int j = 0; j < 5; ++j)
            {
                s.item[j] = dis.readInt();
                s.item_num[j] = dis.readInt();
            }

        }

        return;
    }

    public DefenseRankingRewardElement[] findArray(int defense_id)
    {
        DefenseRankingRewardElement[] elements = this.elements;
        if (elements == null)
        {
            return null;
        }

        // No match gives an empty array; null means elements is null.
        System.Collections.Generic.List<DefenseRankingRewardElement> targetElements = new System.Collections.Generic.List<DefenseRankingRewardElement>();

        for (int i = 0, range = elements.Length; i < range; ++i)
        {
            if (i >= elements.Length)
            {
                break;
            }

            if (elements[i].defense_id == defense_id)
            {
                targetElements.Add(elements[i]);
            }
        }

        return targetElements.ToArray();
    }
}
