/*
 * Reward for one defense at one result rank, printed with the rank's enum name.
 */
using Avabel;

public class DefenseRewardElement
{
    /// <summary>
    /// Codes start at 1 for SSS and rise as the grade falls, ending at 9 for F; 0 is INVALID.
    /// </summary>
    public enum Rank : byte
    {
        INVALID,
        SSS,
        SS,
        S,
        A,
        B,
        C,
        D,
        E,
        F,
    }

    public int defense_id;
    public byte rank;

    public int exp;

    public int jexp;

    public int[] item;		// サーバが配布しているアイテム
    public int[] item_num;	// サーバが配布しているアイテム数

	public DefenseRewardElement()
	{
		this.defense_id = 0;
		this.rank = 0;
        this.exp = 0;
        this.jexp = 0;
        this.item = null;
        this.item_num = null;
	}

	public override string ToString()
	{
		string str = string.Empty;
		if (this.item != null)
		{
			for (int i = 0; i < this.item.Length; ++i)
			{
				// item_num is indexed alongside item, so both arrays must have the same length.
				str += string.Format("[{0}:{1}]", this.item[i], this.item_num[i]);
			}
		}

        return string.Format("defense_id:{0} rank:{1} exp:{2} jexp:{3} item:{4}\n", this.defense_id, (DefenseRewardElement.Rank)this.rank, this.exp, this.jexp, str);
	}
}
