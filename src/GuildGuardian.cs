/*
 * Loads guild guardian master tables from binary streams and answers lookups on them.
 * GuildGuardianFacilityData reads facility rows, swaps in localised name and text when the
 * language is not Japanese, and groups the rows by type so GetListFromType can return one type's
 * rows ordered by experience. GuildGuardianFacilityExpData reads per-item experience rows with one
 * column per stat type. Its find and GetExp both use the eType values of
 * GuildGuardianFacilityElement to choose that column. GuildGuardianInfoListData reads per-mob
 * cost, y correction, scale and stat values and finds them by mob number.
 */
using UnityEngine;
using System.Collections;

public class GuildGuardianElement
{

    #region define


    /// <summary>
    /// Pairs an item number with an amount; the constructor starts both at zero.
    /// </summary>
    public class ItemInfo
    {
        /// <summary>
		/// アイテムIDNo
		/// </summary>
		public int no;
        /// <summary>
        /// アイテム所持数
        /// </summary>
        public int amount;

        public ItemInfo()
        {
            no = 0;
            amount = 0;
        }
    };

    #endregion

	/// <summary>
	/// アイテムID
	/// </summary>
	public int id;
	/// <summary>
	/// 名称
	/// </summary>
	public string name;
	/// <summary>
	/// 希少
	/// </summary>
	public bool rare;
    /// <summary>
    /// Always five entries after construction; see the constructor.
    /// </summary>
    public ItemInfo[] items;
	/// <summary>
	/// モブ番号
	/// </summary>
	public int mob_no;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public GuildGuardianElement()
	{
		name = string.Empty;

        // Each of the five slots gets its own zeroed ItemInfo, so items[0] through items[4] are
        // never null and can be written to straight away.
        items = new ItemInfo[5];
        for (int ii = 0; ii < items.Length; ii++)
        {
            items[ii] = new ItemInfo();
        }
    }
}

/// <summary>
/// Keeps the parsed rows twice: in the element array for find, and grouped by their type field for
/// GetListFromType.
/// </summary>
public class GuildGuardianFacilityData : MasterData<GuildGuardianFacilityElement>
{
    /// <summary>
    /// Maps each type value to that type's elements in file order. Create builds a new dictionary
    /// on every call, so groups from an earlier load never linger.
    /// </summary>
    public System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<GuildGuardianFacilityElement>> elementsTypeDictionary;

    protected override void Create(FileDataInputStream dis, short version, int element_count)
    {
        GuildGuardianFacilityElement[] elements = this.elements = new GuildGuardianFacilityElement[element_count];
        elementsTypeDictionary = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<GuildGuardianFacilityElement>>();
        string str;
        for (int ii = 0; ii < element_count; ++ii)
        {
            // Each record is read from its own seek position, so a record's reads never run into
            // the next record.
            dis.seekElementAt(ii);
            GuildGuardianFacilityElement element = elements[ii] = new GuildGuardianFacilityElement();

            element.no = dis.readInt();
            element.name = dis.readUtf8Len1();
            element.rank = dis.readInt();
            element.check_skill_type = dis.readInt();
            element.check_skill_lv = dis.readInt();
            element.exp_long = dis.readInt();
            element.type = dis.readInt();
            element.value = dis.readInt();
            element.text = dis.readUtf8Len1();

            // Version 1 and later records carry a 64-bit experience value after the text, and it
            // replaces the 32-bit value read above. Older records keep the int value, widened to
            // long.
            if(version >= 1)
            {
                element.exp_long = dis.readLongLong();
            }

            // The lookup keys come from the element number. For no 12 they are
            // "GuildGuardianFacility12_1" for the name and "GuildGuardianFacility12_2" for the
            // text. A missing key keeps the string read from the stream.
            if (StringTable.languageType != StringTable.LanguageType.JAPANESE)
            {
                if (StringTable.XlsDataDictionary.TryGetValue("GuildGuardianFacility" + element.no + "_1", out str))
                {
                    element.name = str;
                }
                if (StringTable.XlsDataDictionary.TryGetValue("GuildGuardianFacility" + element.no + "_2", out str))
                {
                    element.text = str;
                }
            }

            // The first element seen for a type creates that type's list, so every type present in
            // the data gets exactly one list.
            if (!elementsTypeDictionary.ContainsKey(element.type))
            {
                System.Collections.Generic.List<GuildGuardianFacilityElement> eleList = new System.Collections.Generic.List<GuildGuardianFacilityElement>();
                elementsTypeDictionary[element.type] = eleList;
            }
            elementsTypeDictionary[element.type].Add(element);

        }
    }

    /// <summary>
    /// Linear scan that returns the first element whose no matches. It returns null when nothing is
    /// loaded or no element matches.
    /// </summary>
    public GuildGuardianFacilityElement find(int no)
	{
        System.Collections.Generic.IEnumerable<GuildGuardianFacilityElement> elements = this.elements;
		if (elements == null)
		{
			return null;
		}
		foreach (GuildGuardianFacilityElement element in elements)
		{
			if (element.no == no)
			{
				return element;
			}
		}
		return null;
	}

    public System.Collections.Generic.List<GuildGuardianFacilityElement> GetListFromType(int type)
    {
        // Reading elements runs the lazy parse, which builds elementsTypeDictionary.
        GuildGuardianFacilityElement[] loaded = this.elements;
        // A type with no rows returns a new empty list, not null, so callers can loop over the
        // result without a check.
        if (!elementsTypeDictionary.ContainsKey(type))
        {
            return new System.Collections.Generic.List<GuildGuardianFacilityElement>();
        }

        // The result is a copy, so the sort below does not reorder the list stored in the
        // dictionary.
        System.Collections.Generic.List<GuildGuardianFacilityElement> result = new System.Collections.Generic.List<GuildGuardianFacilityElement>(elementsTypeDictionary[type]);
        // Sorts ascending by exp_long. With values 500, 100 and 300 the result is 100, 300, 500.
        // Comparing with > and < instead of subtracting keeps a large long difference from being
        // cut down to the int result. List.Sort is not stable, so rows with equal exp_long may not
        // keep file order.
        result.Sort((GuildGuardianFacilityElement ele, GuildGuardianFacilityElement ele2) => ele.exp_long > ele2.exp_long ? 1 :
                     ((ele.exp_long < ele2.exp_long) ? -1 : 0));

        return result;
    }
}
public class GuildGuardianFacilityElement
{
    /// <summary>
    /// The values 0 to 7 are the numbers stored in a facility row's type field. They also choose
    /// the experience column in GuildGuardianFacilityExpElement.
    /// </summary>
    public enum eType
    {
        /// <summary>
        /// Lies outside 0 to 7. GetExp returns 0 for it and the exp-data find returns an empty
        /// list.
        /// </summary>
        UNKNOWN = 99999,
        /// <summary>
        /// HP
        /// </summary>
        HP = 0,
        /// <summary>
        /// ATK
        /// </summary>
        ATK = 1,
        /// <summary>
        /// MATK
        /// </summary>
        MATK = 2,
        /// <summary>
        /// DEF
        /// </summary>
        DEF = 3,
        /// <summary>
        /// MDEF
        /// </summary>
        MDEF = 4,

        /// <summary>
        /// クリティカル
        /// </summary>
        CRI = 5,

        /// <summary>
        /// かばうドリンク
        /// </summary>
        CAGE = 6,
        /// <summary>
        /// リバイバルドリンク
        /// </summary>
        REVIVAL_GP = 7,
    }

    public int no;
    public string name;
    public int rank;
    public int check_skill_type;
    public int check_skill_lv;
    /// <summary>
    /// Holds the 32-bit value from every record, and the 64-bit value instead from version 1
    /// records on.
    /// </summary>
    public long exp_long;
    public int type;
    public int value;
    public string text;

    public GuildGuardianFacilityElement()
    {
        name = string.Empty;
        text = string.Empty;
        no = 0;
        rank = 0;
        check_skill_type = 0;
        check_skill_lv = 0;
        exp_long = 0;
        type = 0;
        value = 0;
    }
}
/// <summary>
/// One row per item number, giving the experience that item adds to each stat type.
/// </summary>
public class GuildGuardianFacilityExpData
 : MasterData<GuildGuardianFacilityExpElement>
{
    protected override void Create(FileDataInputStream dis, short version, int element_count)
    {
        GuildGuardianFacilityExpElement[] elements = this.elements =
            new GuildGuardianFacilityExpElement[element_count];
        for (int ii = 0; ii < element_count; ++ii)
        {
            dis.seekElementAt(ii);
            GuildGuardianFacilityExpElement element = elements[ii] = new GuildGuardianFacilityExpElement();

            element.item_no = dis.readInt();
            element.exp_hp = dis.readInt();
            element.exp_atk = dis.readInt();
            element.exp_matk = dis.readInt();
            element.exp_def = dis.readInt();
            element.exp_mdef = dis.readInt();
            element.exp_cri = dis.readInt();
            element.exp_cage = dis.readInt();
            element.exp_revival_gp = dis.readInt();
        }
    }
    /// <summary>
    /// Returns every row whose experience for the given type is above zero, in table order. A type
    /// outside HP to REVIVAL_GP, or no loaded data, gives an empty list.
    /// </summary>
    public System.Collections.Generic.List<GuildGuardianFacilityExpElement> find(int type)
    {
        System.Collections.Generic.IEnumerable<GuildGuardianFacilityExpElement> elements = this.elements;
        System.Collections.Generic.List<GuildGuardianFacilityExpElement> list = new System.Collections.Generic.List<GuildGuardianFacilityExpElement>();
        if (elements == null)
        {
            return list;
        }

        // For type 0 (HP), a row with exp_hp 20 is included, and a row with exp_hp 0 or less is
        // left out.
        if (type == (int)GuildGuardianFacilityElement.eType.HP)
        {
            foreach (GuildGuardianFacilityExpElement item in elements)
            {
                if (item.exp_hp > 0)
                {
                    list.Add(item);
                }
            }
        }
        else if (type == (int)GuildGuardianFacilityElement.eType.ATK)
        {
            foreach (GuildGuardianFacilityExpElement item in elements)
            {
                if (item.exp_atk > 0)
                {
                    list.Add(item);
                }
            }
        }
        else if (type == (int)GuildGuardianFacilityElement.eType.MATK)
        {
            foreach (GuildGuardianFacilityExpElement item in elements)
            {
                if (item.exp_matk > 0)
                {
                    list.Add(item);
                }
            }
        }
        else if (type == (int)GuildGuardianFacilityElement.eType.DEF)
        {
            foreach (GuildGuardianFacilityExpElement item in elements)
            {
                if (item.exp_def > 0)
                {
                    list.Add(item);
                }
            }
        }
        else if (type == (int)GuildGuardianFacilityElement.eType.MDEF)
        {
            foreach (GuildGuardianFacilityExpElement item in elements)
            {
                if (item.exp_mdef > 0)
                {
                    list.Add(item);
                }
            }
        }
        else if (type == (int)GuildGuardianFacilityElement.eType.CRI)
        {
            foreach (GuildGuardianFacilityExpElement item in elements)
            {
                if (item.exp_cri > 0)
                {
                    list.Add(item);
                }
            }
        }
        else if (type == (int)GuildGuardianFacilityElement.eType.CAGE)
        {
            foreach (GuildGuardianFacilityExpElement item in elements)
            {
                if (item.exp_cage > 0)
                {
                    list.Add(item);
                }
            }
        }
        else if (type == (int)GuildGuardianFacilityElement.eType.REVIVAL_GP)
        {
            foreach (GuildGuardianFacilityExpElement item in elements)
            {
                if (item.exp_revival_gp > 0)
                {
                    list.Add(item);
                }
            }
        }

        return list;
    }
}
public class GuildGuardianFacilityExpElement
{
    public int item_no;
    public int exp_hp;
    public int exp_atk;
    public int exp_matk;
    public int exp_def;
    public int exp_mdef;
    public int exp_cri;
    public int exp_cage;
    public int exp_revival_gp;

    public GuildGuardianFacilityExpElement()
    {
        item_no = 0;
        exp_hp = 0;
        exp_atk = 0;
        exp_matk = 0;
        exp_def = 0;
        exp_mdef = 0;
        exp_cri = 0;
        exp_cage = 0;
        exp_revival_gp = 0;
    }

    /// <summary>
    /// Returns the experience column matching the eType value. For type 1 (ATK) it returns exp_atk.
    /// Any other value, UNKNOWN included, falls through to 0.
    /// </summary>
    public int GetExp(int type)
    {
        switch((GuildGuardianFacilityElement.eType)type)
        {
            case GuildGuardianFacilityElement.eType.HP:
                return exp_hp;
            case GuildGuardianFacilityElement.eType.ATK:
                return exp_atk;
            case GuildGuardianFacilityElement.eType.MATK:
                return exp_matk;
            case GuildGuardianFacilityElement.eType.DEF:
                return exp_def;
            case GuildGuardianFacilityElement.eType.MDEF:
                return exp_mdef;
            case GuildGuardianFacilityElement.eType.CRI:
                return exp_cri;
            case GuildGuardianFacilityElement.eType.CAGE:
                return exp_cage;
            case GuildGuardianFacilityElement.eType.REVIVAL_GP:
                return exp_revival_gp;
            default:
                break;
        }

        return 0;
	}
}

/// <summary>
/// One row per mob. find looks a row up by mob_no.
/// </summary>
public class GuildGuardianInfoListData : MasterData<GuildGuardianInfoListElement>
{
    protected override void Create(FileDataInputStream dis, short version, int element_count)
    {
        GuildGuardianInfoListElement[] elements = this.elements =
            new GuildGuardianInfoListElement[element_count];
        for (int ii = 0; ii < element_count; ++ii)
        {
            dis.seekElementAt(ii);
            GuildGuardianInfoListElement element = elements[ii] = new GuildGuardianInfoListElement();

            element.mob_no = dis.readInt();
            element.cost_gp = dis.readInt();
            element.y_correction = dis.readFloat();
            element.scale = dis.readFloat();
            // Stat multipliers exist only from version 1. Older data keeps the constructor's zeros
            // for all six.
            if (version >= 1)
            {
                element.hp = dis.readFloat();
                element.atk = dis.readFloat();
                element.matk = dis.readFloat();
                element.def = dis.readFloat();
                element.mdef = dis.readFloat();
                element.cri = dis.readFloat();
            }
        }
    }
    /// <summary>
    /// Returns the first row whose mob_no matches. It returns null when nothing is loaded or no row
    /// matches.
    /// </summary>
    public GuildGuardianInfoListElement find(int mob_no)
    {
        System.Collections.Generic.IEnumerable<GuildGuardianInfoListElement> elements = this.elements;
        if (elements == null)
        {
            return null;
        }
        foreach (GuildGuardianInfoListElement item in elements)
        {
            if (item.mob_no == mob_no)
            {
                return item;
            }
        }
        return null;
    }
}
public class GuildGuardianInfoListElement
{
    public int mob_no;
    public int cost_gp;
    public float y_correction;
    public float scale;

    public float hp;
    public float atk;
    public float matk;
    public float def;
    public float mdef;
    public float cri;

    public GuildGuardianInfoListElement()
    {
        mob_no = 0;
        cost_gp = 0;
        y_correction = 0.0f;
        // Scale starts at 1, not 0, so a row that never sets it keeps a scale of 1.
        scale = 1.0f;

        hp = 0.0f;
        atk = 0.0f;
        matk = 0.0f;
        def = 0.0f;
        mdef = 0.0f;
        cri = 0.0f;
    }
}
