/*
 * Turns the defense master file into DefenseElement records and answers lookups on them. Create is
 * given the header version and record count and reads each record field by field in file order. It
 * parses the two date strings and, outside Japanese, swaps in translated name and description
 * text. find returns the first record with a given id and findArray collects every record of one
 * category; both return null when elements is null.
 */
using System.Linq;

public class DefenseData : MasterData<DefenseElement>
{
    private const string DEFENSE_EXPECTED_NAME_PREFIX = "Defense";

    protected override void Create(FileDataInputStream dis, short version, int element_count)
    {
        var elems = this.elements = new DefenseElement[element_count];

        string str;
        for (int i = 0; i < element_count; ++i)
        {
            dis.seekElementAt(i);

            var s = elems[i] = new DefenseElement();

            s.id = dis.readInt();
            s.name = dis.readUtf8Len1();
            s.description = dis.readUtf8Len2();

            s.category = dis.readByte();
            s.join_num = dis.readInt();
            s.limit_time_sec = dis.readInt();
            s.field_no = dis.readInt();
            s.shop_no = dis.readInt();
            s.limit_lv_min = dis.readInt();
            s.limit_lv_max = dis.readInt();
            s.limit_reincarnation_min = dis.readInt();
            s.limit_reincarnation_max = dis.readInt();
            s.key_item = dis.readInt();
            s.consume_type = (DefenseElement.ConsumeType)dis.readByte();

            // An empty or unparseable start string leaves the year-1 default and an end string the
            // year-9999 default, so a missing bound leaves that side of the window open.
            s.start_date = new System.DateTime(1, 1, 1, 0, 0, 0);
            str = dis.readUtf8Len1();
            // The string must match the pattern exactly and is read with the invariant culture. On
            // failure TryParseExact has already written DateTime.MinValue into the out field, so
            // the default is assigned again inside the branch. Without that step a bad end string
            // would leave an end earlier than every start.
            if (str != string.Empty && !System.DateTime.TryParseExact(str, "yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out s.start_date))
            {
                s.start_date = new System.DateTime(1, 1, 1, 0, 0, 0);
            }

            s.end_date = new System.DateTime(9999, 1, 1, 0, 0, 0);
            str = dis.readUtf8Len1();
            if (str != string.Empty && !System.DateTime.TryParseExact(str, "yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out s.end_date))
            {
                s.end_date = new System.DateTime(9999, 1, 1, 0, 0, 0);
            }

            s.permitLangCSV = dis.readUtf8Len1();

            // The extra int exists only from version 1 and is read but not stored.
            if (version >= 1)
            {
                int day = dis.readInt();    // 廃止
            }

            if (StringTable.languageType != StringTable.LanguageType.JAPANESE)
            {
                // Keys are the prefix, the id and a suffix, so id 12 looks up Defense12_1 for the
                // name and Defense12_2 for the description; a missing key keeps the text read from
                // the file.
                if (StringTable.XlsDataDictionary.TryGetValue(DEFENSE_EXPECTED_NAME_PREFIX + s.id + "_1", out str))
                {
                    s.name = str;
                }

                if (StringTable.XlsDataDictionary.TryGetValue(DEFENSE_EXPECTED_NAME_PREFIX + s.id + "_2", out str))
                {
                    s.description = str;
                }
            }
        }

        return;
    }

    public DefenseElement find(int id)
    {
        var myElements = this.elements;
        if (myElements == null)
        {
            return null;
        }

        for (int i = 0, range = myElements.Length; i < range; ++i)
        {
            if (i >= myElements.Length)
            {
                break;
            }

            if (myElements[i].id == id)
            {
                return myElements[i];
            }

        }

        return null;
    }

    public DefenseElement[] findArray(byte category)
    {
        DefenseElement[] elements = this.elements;
        if (elements == null)
        {
            return null;
        }

        // Returns an empty array, not null, when the table is loaded but no record has the
        // category.
        System.Collections.Generic.List<DefenseElement> targetElements = new System.Collections.Generic.List<DefenseElement>();

        for (int i = 0, range = elements.Length; i < range; ++i)
        {
            if (i >= elements.Length)
            {
                break;
            }

            if (elements[i].category == category)
            {
                targetElements.Add(elements[i]);
            }
        }

        return targetElements.ToArray();
    }
}
