using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;

/// <summary>
/// The master data of the running game, one field per table. Load reads the master-data archive:
/// one entry per table, named after its field plus ".bytes". Absent entries are skipped.
/// </summary>
public class GlobalResources
{
    public static GlobalResources GLOBAL_RESOURCES = new GlobalResources();

    public const string ENTRY_EXTENSION = ".bytes";

    // Constants
    public ConstData constData = new ConstData();

    // Text and language
    public TipsData tipsData = new TipsData();
    public TutorialTextData tutorialTextData = new TutorialTextData();
    public TutorialMovieData tutorialMovieData = new TutorialMovieData();
    public HelpBookData helpBookData = new HelpBookData();
    public ContentInviteData contentInviteData = new ContentInviteData();
    public WordNGChatData wordNGChatData = new WordNGChatData();
    public WordOKData wordOKData = new WordOKData();
    public CampaignData campaignData = new CampaignData();

    // Characters, emotions and shortcuts

    // Items and jobs

    // Monsters and combat
    public MonsterData monsterData = new MonsterData();
    public MonsterDropData monsterDropData = new MonsterDropData();
    public MonsterRaceData monsterRaceData = new MonsterRaceData();
    public FieldMonsterData fieldMonsterData = new FieldMonsterData();
    public System.Collections.Generic.List<RandomFieldMonster> randomFieldMonster = new System.Collections.Generic.List<RandomFieldMonster>();
    public AttackCollisionGroupData attackCollisionGroupData = new AttackCollisionGroupData();

    // Quests and NPCs

    // Fields and travel

    // Guild

    // My room and pets

    // Events and PvP

    // WvW

    /// <summary>
    /// Number of tables found in the archive by the last Load.
    /// </summary>
    public int loadedCount { get; private set; }

    ZipFile m_zip;

    /// <summary>
    /// Reads every table present in the archive at path; a missing archive loads nothing.
    /// </summary>
    public void Load(string path)
    {
        loadedCount = 0;
        if (!File.Exists(path))
        {
            Debug.Log("master data not found: " + Path.GetFileName(path));
            return;
        }

        using (m_zip = new ZipFile(path))
        {
            // Text and language: translations and wording of the current language first, since
            // tables read them as they load.
            string locale = CommonUtilBase.GetLocaleCode(StringTable.languageType);
            StringTable.SetTexts(ReadText("xls_" + locale + ".txt"), ReadText("wording_" + locale + ".txt"));
            LoadEntry("tipsData", bytes => tipsData.create(bytes, bytes.Length));
            LoadEntry("tutorialTextData", bytes => tutorialTextData.create(bytes, bytes.Length));
            LoadEntry("tutorialMovieData", bytes => tutorialMovieData.create(bytes, bytes.Length));
            LoadEntry("helpBookData", bytes => helpBookData.create(bytes, bytes.Length));
            LoadEntry("contentInviteData", bytes => contentInviteData.create(bytes, bytes.Length));
            LoadEntry("wordNGChatData", bytes => wordNGChatData.create(bytes, bytes.Length));
            LoadEntry("wordOKData", bytes => wordOKData.create(bytes, bytes.Length));
            LoadEntry("campaignData", bytes => campaignData.bytes = bytes);

            // Constants
            LoadEntry("constData", bytes => constData.create(bytes, bytes.Length));

            // Characters, emotions and shortcuts

            // Items and jobs

            // Monsters and combat
            LoadEntry("monsterData", bytes => monsterData.Create(bytes));
            LoadEntry("monsterDropData", bytes => monsterDropData.bytes = bytes);
            monsterDropData.monster_data = monsterData;
            LoadEntry("monsterRaceData", bytes => monsterRaceData.create(bytes, bytes.Length));
            LoadEntry("fieldMonsterData", bytes => fieldMonsterData.Create(bytes));
            LoadEntry("randomFieldMonster", bytes => randomFieldMonster = RandomFieldMonster.CreateList(new ByteArrayInputStream(bytes, bytes.Length)));
            LoadEntry("attackCollisionGroupData", bytes => attackCollisionGroupData.Create(bytes));

            // Quests and NPCs

            // Fields and travel

            // Guild

            // My room and pets

            // Events and PvP

            // WvW
        }
        m_zip = null;
        Debug.Log("master data loaded: " + loadedCount + " tables");
    }

    /// <summary>
    /// The bytes of an archive entry, or null when the archive has no such entry.
    /// </summary>
    byte[] ReadEntry(string entryName)
    {
        ZipEntry entry = m_zip.GetEntry(entryName);
        if (entry == null)
        {
            return null;
        }
        using (Stream stream = m_zip.GetInputStream(entry))
        using (MemoryStream memory = new MemoryStream())
        {
            stream.CopyTo(memory);
            return memory.ToArray();
        }
    }

    /// <summary>
    /// A text entry as UTF-8, or null when the archive has no such entry.
    /// </summary>
    string ReadText(string entryName)
    {
        byte[] bytes = ReadEntry(entryName);
        return bytes == null ? null : System.Text.Encoding.UTF8.GetString(bytes);
    }

    void LoadEntry(string tableName, Action<byte[]> create)
    {
        byte[] bytes = ReadEntry(tableName + ENTRY_EXTENSION);
        if (bytes == null)
        {
            return;
        }
        create(bytes);
        loadedCount++;
        Debug.Log("loaded " + tableName + " (" + bytes.Length + " bytes)");
    }
}
