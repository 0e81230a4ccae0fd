using System.Collections;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Static helpers shared by the client: coroutines on the start object, scene lookups, locale
/// checks and XML files.
/// </summary>
public class CommonUtilBase
{
    /// <summary>
    /// Runs a coroutine on the game's start object (GameSystemBase.base_inst).
    /// </summary>
    public static Coroutine StartCoroutine(IEnumerator routine)
    {
        return GameSystemBase.base_inst.StartCoroutine(routine);
    }

    /// <summary>
    /// The object of the first active component T in the scene, or null when there is none.
    /// </summary>
    public static GameObject FindUnityGameObject<T>() where T : Component
    {
        T component = UnityEngine.Object.FindObjectOfType<T>();
        return component != null ? component.gameObject : null;
    }

    /// <summary>
    /// An empty list permits every locale; otherwise one of the comma-separated entries, lower-cased
    /// and trimmed, must be the current locale code.
    /// </summary>
    public static bool CheckPermitLocale(string csv)
    {
        if (string.IsNullOrEmpty(csv))
        {
            return true;
        }
        string localeCode = GetLocaleCode(StringTable.languageType);
        foreach (string entry in csv.ToLower().Split(','))
        {
            if (entry.Trim() == localeCode)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The lower-case locale code of a language.
    /// </summary>
    public static string GetLocaleCode(StringTable.LanguageType language)
    {
        switch (language)
        {
            case StringTable.LanguageType.ENGLISH: return "en";
            case StringTable.LanguageType.CHINESE: return "zh";
            case StringTable.LanguageType.KOREAN: return "ko";
            default: return "ja";
        }
    }

    /// <summary>
    /// Writes obj to the file at path in XmlSerializer form, replacing the file.
    /// </summary>
    public static void Seialize<T>(string path, T obj)
    {
        using (FileStream stream = File.Create(path))
        {
            new XmlSerializer(typeof(T)).Serialize(stream, obj);
        }
    }

    /// <summary>
    /// Reads back what Seialize wrote to the file at path.
    /// </summary>
    public static T Deserialize<T>(string path)
    {
        using (FileStream stream = File.OpenRead(path))
        {
            return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
        }
    }
}
