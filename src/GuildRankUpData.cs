/*
 * Reads guild rank-up rows and finds, for a given guild level, the wording title and the skill
 * numbers released at that level. Create keeps only guild_lv and, from version 1, the
 * release-skill text and the wording title. It reads past the other fields so that the later
 * fields come from the right place. find_WordingInfo scans these rows and turns the
 * semicolon-separated skill text into an int array.
 */
using System;
using UnityEngine;

public class GuildRankUpData : MasterData<GuildRankUpElement>
{
    protected override void Create(FileDataInputStream dis, short version, int element_count)
    {
        GuildRankUpElement[] elements = this.elements =
            new GuildRankUpElement[element_count];
        for (int ii = 0; ii < element_count; ++ii)
        {
            dis.seekElementAt(ii);
            GuildRankUpElement element = elements[ii] = new GuildRankUpElement();
            element.guild_lv = dis.readInt();
            // The byte and the three strings are read and thrown away. Skipping these reads would
            // make the version 1 fields come from the wrong bytes.
            dis.readByte();
            dis.readUtf8Len2();
            dis.readUtf8Len2();
            dis.readUtf8Len1();
            if (version >= 1)
            {
                element.levelUpReleaseSkill = dis.readUtf8Len2();
                element.levelUpWordingTitle = dis.readUtf8Len1();
            }
        }
    }

    /// <summary>
    /// guild_lvに対応したあいさつタイトルとスキルnoを返す
    /// </summary>
    public GuildRankUpElement find_WordingInfo(int _guild_lv, out string _wordingTitle, out int[] _skillArray)
    {
        _skillArray = null;
        _wordingTitle = string.Empty;

        // A level of zero or below returns null at once, leaving _skillArray null and
        // _wordingTitle empty.
        if (_guild_lv <= 0)
        {
            return null;
        }

        GuildRankUpElement[] elements = this.elements;

        if (elements == null)
        {
            return null;
        }

        // Scanning from the end means that when several rows share the level and have a title, the
        // last one in the table wins. Rows with an empty title are skipped.
        for (int ii = elements.Length - 1; ii >= 0; --ii)
        {
            if (elements[ii].guild_lv == _guild_lv && elements[ii].levelUpWordingTitle != string.Empty)
            {
                string[] skillNoSt = elements[ii].levelUpReleaseSkill.Split(';');
                if (skillNoSt.Length > 0)
                {
                    int skillNum = 0;
                    // The array is sized by the number of pieces, not by the non-empty ones, so
                    // empty pieces leave trailing zeros. "101;102;" gives {101, 102, 0}, and an
                    // empty skill text gives {0}. A piece that is not a number makes int.Parse
                    // throw.
                    _skillArray = new int[skillNoSt.Length];
                    foreach (string nos in skillNoSt)
                    {
                        if (nos != string.Empty)
                        {
                            _skillArray[skillNum++] = int.Parse(nos);
                        }
                    }

                }
                _wordingTitle = elements[ii].levelUpWordingTitle;

                return elements[ii];
            }
        }

        return null;
    }
}
public class GuildRankUpElement
{
    public int guild_lv;
    public string levelUpReleaseSkill;
    public string levelUpWordingTitle;

    public GuildRankUpElement()
    {
        guild_lv = 0;
        levelUpReleaseSkill = string.Empty;
        levelUpWordingTitle = string.Empty;
    }

    public override string ToString()
    {
        return string.Format("guild_lv:{0} levelUpReleaseSkill:[{1}] levelUpWordingTitle:[{2}]", guild_lv, levelUpReleaseSkill, levelUpWordingTitle);
    }
}
