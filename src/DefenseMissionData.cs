/*
 * Loads defense mission records and looks them up by mission id or by owning defense id. Each
 * record keeps its id, the defense it belongs to, a name, and two byte codes for display and
 * mission type; the remaining fields in the record are read and discarded. Outside Japanese, the
 * name is replaced from the string table when a key exists.
 */
using System.Linq;

public class DefenseMissionData : MasterData<DefenseMissionElement>
{

    private const string DEFENSEMISSION_EXPECTED_NAME_PREFIX = "DefenseMission";

    protected override void Create(FileDataInputStream dis, short version, int element_count)
    {
        var elems = this.elements = new DefenseMissionElement[element_count];

        string str;
        for (int i = 0; i < element_count; ++i)
        {
            dis.seekElementAt(i);

            var s = elems[i] = new DefenseMissionElement();

            s.id = dis.readInt();
            s.defense_id = dis.readInt();
            s.name = dis.readUtf8Len1();

            s.disp_type = dis.readByte();
            s.mission_type = dis.readByte();

            // Three strings and an int are read and dropped; DefenseMissionElement has no fields
            // for them.
            dis.readUtf8Len1();
            dis.readUtf8Len1();
            dis.readUtf8Len1();

            dis.readInt();

            if (StringTable.languageType != StringTable.LanguageType.JAPANESE)
            {
                // Only the name is localized, under keys like DefenseMission7_1 for id 7.
                if (StringTable.XlsDataDictionary.TryGetValue(DEFENSEMISSION_EXPECTED_NAME_PREFIX + s.id + "_1", out str))
                {
                    s.name = str;
                }
            }
        }

        return;
    }

    public DefenseMissionElement find(int id)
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

    /// <summary>
    /// Returns every mission of one defense in file order, an empty array when none match, and null
    /// when elements is null.
    /// </summary>
    public DefenseMissionElement[] findArrayFromDefenseID(int defense_id)
    {
        DefenseMissionElement[] elements = this.elements;
        if (elements == null)
        {
            return null;
        }

        System.Collections.Generic.List<DefenseMissionElement> targetElements = new System.Collections.Generic.List<DefenseMissionElement>();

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
