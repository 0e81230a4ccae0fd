using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The language of the texts and the wording tables. The master data holds Japanese text; other
/// languages take their text from XlsDataDictionary, read from the archive's text entries.
/// </summary>
public static partial class StringTable
{
    public enum LanguageType
    {
        JAPANESE = 0,
        ENGLISH,
        CHINESE,
        KOREAN,
    }

    /// <summary>
    /// Wording entries of the UI; the names are the keys of the wording text entry.
    /// </summary>
    public enum TableData
    {
        CollectBookUI1,
        CollectBookUI2,
        CollectBookUI3,
        CollectBookUI4,
        CollectBookUI6,
        CollectBookUI7,
        CollectBookUI13,
        CollectBookUI14,
        CollectBookUI15,
        CollectBookUI16,
        CollectBookUI17,
        CollectBookUI60,
        ItemDataUI1,
        ItemDataUI2,
        ItemDataUI3,
        ItemDataUI4,
        ItemDetailUI16,
        MypageUI15,
        MypageUI33,
        MypageUI36,
        MypageUI37,
        QuestDataUI1,
        QuestDataUI2,
        RecipeDataUI1,
        SkillBoostUI11,
        SkillBoostUI12,
        SkillBoostUI13,
        SkillBoostUI14,
        SkillBoostUI15,
        SlotBuffDataUI2,
        SlotBuffDataUI3,
        StatusMainUI12,
        StatusMainUI13,
        StatusMainUI14,
        StatusMainUI15,
        StatusMainUI16,
        StatusMainUI19,
        StatusMainUI20,
        StatusMainUI21,
        StatusStrUI1,
        StatusStrUI2,
        StatusStrUI3,
        StatusStrUI4,
        StatusStrUI5,
        StatusStrUI6,
    }

    public static LanguageType languageType
    {
        get { return m_languageType; }
        set { m_languageType = value; }
    }

    /// <summary>
    /// The language for the engine's language setting; Japanese when nothing says otherwise.
    /// </summary>
    public static LanguageType GetLanguageType(SystemLanguage language)
    {
        switch (language)
        {
            case SystemLanguage.English: return LanguageType.ENGLISH;
            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.ChineseTraditional: return LanguageType.CHINESE;
            case SystemLanguage.Korean: return LanguageType.KOREAN;
            default: return LanguageType.JAPANESE;
        }
    }

    /// <summary>
    /// The wording text, or an empty string when the wording has no such entry.
    /// </summary>
    public static string GetStringTable(TableData key)
    {
        string text;
        return WordingDataDictionary.TryGetValue(key, out text) ? text : string.Empty;
    }

    /// <summary>
    /// The wording entry that a key names; a key with no entry gives a value outside TableData.
    /// </summary>
    public static TableData GetDefined(string key)
    {
        TableData tableData;
        return ConvertTable.TryGetValue(key, out tableData) ? tableData : (TableData)(-1);
    }

    /// <summary>
    /// Fills the text tables from UTF-8 lines "key TAB text". translations go to
    /// XlsDataDictionary. In wording, a TableData name keys its text, and a UI key ("@Resource/Child")
    /// names the TableData whose text that UI child shows. Either text may be null.
    /// </summary>
    public static void SetTexts(string translations, string wording)
    {
        XlsDataDictionary = new Dictionary<string, string>();
        WordingDataDictionary = new Dictionary<TableData, string>();
        ConvertTable = new Dictionary<string, TableData>();

        foreach (KeyValuePair<string, string> pair in ReadLines(translations))
        {
            XlsDataDictionary[pair.Key] = pair.Value;
        }
        foreach (KeyValuePair<string, string> pair in ReadLines(wording))
        {
            TableData tableData;
            if (Enum.TryParse(pair.Key, out tableData))
            {
                WordingDataDictionary[tableData] = pair.Value;
                ConvertTable[pair.Key] = tableData;
            }
            else if (Enum.TryParse(pair.Value, out tableData))
            {
                ConvertTable[pair.Key] = tableData;
            }
        }
    }

    static IEnumerable<KeyValuePair<string, string>> ReadLines(string text)
    {
        if (text == null) yield break;
        foreach (string line in text.Split('\n'))
        {
            int tab = line.IndexOf('\t');
            if (tab > 0)
            {
                yield return new KeyValuePair<string, string>(line.Substring(0, tab), line.Substring(tab + 1).TrimEnd('\r'));
            }
        }
    }
}
