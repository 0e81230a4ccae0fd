/*
 * Loads guild style rows from a binary master file and finds one by style number. Create reads
 * each row's fields in file order and fills the nested unlock requirement when the version allows.
 * When a non-default language is selected, it then overrides the name and description with
 * localized text. The elements property hides the base member with a get-only property that
 * returns the same array typed as GuildStyleElement[].
 */
using UnityEngine;

public class GuildStyleData : MasterData<GuildStyleElement>
{
    public GuildStyleData()
    {
    }

    public new GuildStyleElement[] elements
    {
        get
        {
            return base.elements;
        }
    }

    protected override void Create(FileDataInputStream dis, short version, int element_count)
    {
        var array = base.elements = new GuildStyleElement[element_count];

        for (int i = 0; i < element_count; i++)
        {
            dis.seekElementAt(i);
            var element = array[i] = new GuildStyleElement();
            element.style_no = dis.readInt();
            element.style_name = dis.readUtf8Len1();
            element.min_day = dis.readInt();
            element.max_day = dis.readInt();
            element.base_cost = dis.readInt();
            element.effect_type = dis.readByte();
            element.effect_value1 = dis.readFloat();
            element.effect_value2 = dis.readFloat();
            element.style_description = dis.readUtf8Len2();

            // Every version from 1 on carries the unlock style and level, and a version 0 file
            // leaves unlock_info at its constructed zeros.
            if (version >= 1)
            {
                element.unlock_info.style_no = dis.readInt();
                element.unlock_info.style_lv = dis.readInt();
            }

            if (StringTable.languageType != 0)
            {
                string str;
                // Keys combine the style number with _1 for the name and _2 for the description,
                // e.g. style 5 looks up "GuildStyle5_1". A missing key keeps the file text.
                if (StringTable.XlsDataDictionary.TryGetValue("GuildStyle" + element.style_no + "_1", out str))
                {
                    element.style_name = str;
                }
                if (StringTable.XlsDataDictionary.TryGetValue("GuildStyle" + element.style_no + "_2", out str))
                {
                    element.style_description = str;
                }
            }
        }
    }

    public GuildStyleElement find(int _style_no)
    {
        // Non-positive style numbers return null without scanning.
        if (_style_no <= 0)
        {
            return null;
        }

        GuildStyleElement[] array = base.elements;
        if (array == null)
        {
            return null;
        }

        // The scan runs in reverse, so with duplicate style numbers the last row loaded wins.
        for (int i = array.Length - 1; i >= 0; i--)
        {
            if (array[i].style_no == _style_no)
            {
                return array[i];
            }
        }

        return null;
    }
}
