/*
 * Holds UI text for system, error, retry, pause and auth screens as public static fields,
 * alongside lookup dictionaries and a language setting. Every member is static, so all callers
 * read and write one shared copy. No values are assigned here, so each field starts as null and
 * must be set before it is used.
 */
using UnityEngine;

public static partial class StringTable
{
    /// <summary>
    /// Public static string fields can be reassigned by any code, and each stays null until
    /// something sets it.
    /// </summary>
    public static string SystemUI1;

    public static string SystemUI2;

    public static string SystemUI3;

    public static string SystemUI4;

    public static string SystemUI5;

    public static string SystemUI6;

    public static string SystemUI7;

    public static string SystemUI8;

    public static string SystemUI9;

    public static string SystemUI10;

    public static string SystemUI11;

    public static string SystemUI12;

    public static string SystemUI13;

    public static string SystemUI14;

    public static string SystemUI15;

    public static string SystemUI16;

    public static string SystemUI17;

    public static string SystemUI18;

    public static string SystemUI19;

    public static string SystemUI20;

    public static string SystemUI23;

    public static string SystemUI24;

    public static string SystemUI25;

    public static string SystemUI31;

    public static string SystemUI32;

    public static string SystemUI33;

    public static string SystemUI34;

    public static string SystemUI35;

    public static string SystemUI37;

    public static string SystemUI38;

    public static string SystemUI39;

    public static string SystemUI42;

    public static string SystemUI43;

    public static string SystemUI44;

    public static string SystemUI45;

    public static string SystemUI46;

    public static string SystemUI47;

    public static string SystemUI48;

    public static string SystemUI51;

    public static string SystemUI52;

    public static string SystemUI53;

    public static string SystemUI54;

    public static string SystemUI55;

    public static string SystemUI56;

    public static string SystemUI57;

    public static string ErrorUI1;

    public static string ErrorUI2;

    public static string RetryUI1;

    public static string PauseUI1;

    public static string AuthUI1;

    public static string AuthUI2;

    public static string AuthUI3;

    public static string AuthUI4;

    public static string AuthUI5;

    public static string AuthUI6;

    public static string AuthUI7;

    public static string AuthUI8;
    /// <summary>
    /// This dictionary is keyed by plain strings and is public and mutable, so any caller can
    /// replace or edit it.
    /// </summary>
    public static System.Collections.Generic.Dictionary<string, string> XlsDataDictionary;
    /// <summary>
    /// Lookups depend on TableData's equality and hash code, because TableData values are the keys.
    /// </summary>
    public static System.Collections.Generic.Dictionary<StringTable.TableData, string> WordingDataDictionary;
    /// <summary>
    /// This maps a string to a TableData value, the key type of WordingDataDictionary, so a string
    /// can become a key for that dictionary.
    /// </summary>
    private static System.Collections.Generic.Dictionary<string, StringTable.TableData> ConvertTable;
    /// <summary>
    /// Being private, this language setting can only be changed from inside StringTable.
    /// </summary>
    private static LanguageType m_languageType;
}
