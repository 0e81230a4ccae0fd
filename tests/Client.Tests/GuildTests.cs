/*
 * Guild tables are tested by writing rows with TableWriter, loading them through a Start helper
 * that also sets the language, and checking lookups on GlobalResources. StringTable.SetTexts is
 * sometimes called after Start, and the names read afterwards are expected to carry those texts.
 * Each row-writing helper follows one table's column order, and ToBytes(0, n) sets the version
 * that decides optional columns. One test changes the static StringTable.languageType and sets it
 * back to Japanese at its end.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GuildTests
{
    static GlobalResources G { get { return GlobalResources.GLOBAL_RESOURCES; } }

    /// <summary>
    /// A name given twice keeps the later bytes, since the dictionary indexer overwrites.
    /// </summary>
    static void Start(SystemLanguage language, params (string, byte[])[] tables)
    {
        var archive = new Dictionary<string, byte[]>();
        foreach (var (name, bytes) in tables) archive[name] = bytes;
        Archive.Start(archive, 1, language);
    }

    /// <summary>
    /// Appends the ints to the current row and returns the writer for chaining.
    /// </summary>
    static TableWriter Ints(TableWriter w, params int[] v)
    {
        foreach (int i in v) w.Int(i);
        return w;
    }

    // Guardian facility: no, name, rank, skill type/lv, int exp, type, value, text, [v1 long exp].
    static void Facility(TableWriter w, int no, int exp, int type, long? longExp)
    {
        Ints(w.Row().Int(no).Utf8Len1("f" + no), 1, 0, 0, exp, type, 5).Utf8Len1("text");
        // The long exp is written only when given, which matches version 1 tables; version 0 rows
        // pass null.
        if (longExp.HasValue) w.Long(longExp.Value);
    }

    static TableWriter Guardian(TableWriter w, int id, int mob)
    {
        // Row: id, name, a byte, then five item pairs (i * 10, i), so the fifth item's amount is
        // 5, and finally the mob id.
        w.Row().Int(id).Utf8Len1("jp").Byte(2);
        for (int i = 1; i <= 5; i++) w.Int(i * 10).Int(i);
        return w.Int(mob);
    }

    [Fact]
    public void GuardiansLoadedAtStartAnswerLookups()
    {
        TableWriter facilities = new TableWriter();
        // 5000000000 is above int range, so this row needs the version 1 long column.
        Facility(facilities, 1, 0, 0, 5000000000L);
        Facility(facilities, 2, 0, 1, 10);
        Facility(facilities, 3, 0, 0, 20);
        TableWriter exp = new TableWriter();
        Ints(exp.Row(), 100, 2, 5, 0, 0, 0, 0, 0, 0);
        Ints(exp.Row(), 101, 3, 0, 0, 0, 0, 0, 0, 7);
        TableWriter info = new TableWriter();
        Ints(info.Row(), 900, 50).Float(0.5f).Float(2f).Float(1.5f).Float(0).Float(0).Float(0).Float(0).Float(3f);
        TableWriter levels = new TableWriter();
        // Levels 1 to 3 with exp 0, 100 and 200 and status points 5, 10 and 15.
        foreach (int lv in new[] { 1, 2, 3 }) levels.Row().Short(lv).Int((lv - 1) * 100).Int(lv * 5);
        Start(SystemLanguage.English,
            ("guildGuardianData", Guardian(new TableWriter(), 7, 900).ToBytes(0, 1)),
            ("guildGuardianFacilityData", facilities.ToBytes(0, 1)),
            ("guildGuardianFacilityExpData", exp.ToBytes()),
            ("guildGuardianInfoListData", info.ToBytes(0, 1)),
            ("guardianLevelsData", levels.ToBytes()));
        StringTable.SetTexts("GuildGuardian7_1\tGolem\nGuildGuardianFacility3_1\tHall", null);

        // By type first, before anything else has read the table.
        List<GuildGuardianFacilityElement> hp = G.guildGuardianFacilityData.GetListFromType(0);
        // Type 0 rows are facility 1 (exp 5000000000) and facility 3 (exp 20), so sorting by exp
        // ascending puts 3 first.
        Assert.Equal(new[] { 3, 1 }, hp.ConvertAll(f => f.no));
        Assert.Empty(G.guildGuardianFacilityData.GetListFromType(7));
        Assert.Equal("Hall", G.guildGuardianFacilityData.find(3).name);
        Assert.Null(G.guildGuardianFacilityData.find(4));

        GuildGuardianElement golem = G.guildGuardianData.elements[0];
        Assert.Equal("Golem", golem.name);
        Assert.Equal(5, golem.items[4].amount);
        Assert.Equal(900, golem.mob_no);

        Assert.Equal(101, Assert.Single(G.guildGuardianFacilityExpData.find((int)GuildGuardianFacilityElement.eType.REVIVAL_GP)).item_no);
        // Type 0 matches both exp rows, while find(2) is empty even though item 100 has 2 in its
        // second column.
        Assert.Equal(2, G.guildGuardianFacilityExpData.find(0).Count);
        Assert.Empty(G.guildGuardianFacilityExpData.find(2));

        Assert.Equal(3f, G.guildGuardianInfoListData.find(900).cri);
        Assert.Null(G.guildGuardianInfoListData.find(901));

        // 150 lies between the level-2 exp of 100 and the level-3 exp of 200, so level 2 is
        // chosen; 200 reaches level 3 exactly.
        Assert.Equal(2, G.guardianLevelsData.find(150).level);
        Assert.Equal(3, G.guardianLevelsData.find(200).level);
        Assert.Null(G.guardianLevelsData.find(-1));
        Assert.Equal(100, G.guardianLevelsData.findFromLevel(2).exp);
        Assert.Equal(15, G.guardianLevelsData.getMaxStatusPoint());
    }

    [Fact]
    public void VersionZeroFacilitiesSortByTheirIntExp()
    {
        TableWriter facilities = new TableWriter();
        Facility(facilities, 1, 300, 2, null);
        Facility(facilities, 2, 100, 2, null);
        Start(SystemLanguage.Japanese, ("guildGuardianFacilityData", facilities.ToBytes(0, 0)));

        // Version 0 has no long column, so exp_long comes from the int exp, and 100 sorts before
        // 300.
        Assert.Equal(new long[] { 100, 300 }, G.guildGuardianFacilityData.GetListFromType(2).ConvertAll(f => f.exp_long));
        Assert.Equal("text", G.guildGuardianFacilityData.find(1).text);
    }

    [Fact]
    public void RankUpGivesTitleAndReleasedSkills()
    {
        TableWriter w = new TableWriter();
        foreach (var (lv, list, name) in new[] { (2, "9", "First"), (3, "1", ""), (2, "3;;7", "Last") })
        {
            // Columns: guild level, a byte, two strings with 2-byte lengths, one with a 1-byte
            // length, the skill list and the title.
            w.Row().Int(lv).Byte(0).Utf8Len2("a").Utf8Len2("b").Utf8Len1("c").Utf8Len2(list).Utf8Len1(name);
        }
        Start(SystemLanguage.Japanese, ("guildRankUpData", w.ToBytes(0, 1)));

        string title;
        int[] skills;
        // Two rows have level 2, and the later row "Last" is the one used.
        Assert.Equal(2, G.guildRankUpData.find_WordingInfo(2, out title, out skills).guild_lv);
        Assert.Equal("Last", title);
        // "3;;7" is expected to give 3 and 7 in order, followed by 0.
        Assert.Equal(new[] { 3, 7, 0 }, skills);
        // A row without a title is no match; neither is a level of 0.
        Assert.Null(G.guildRankUpData.find_WordingInfo(3, out title, out skills));
        Assert.Null(G.guildRankUpData.find_WordingInfo(0, out title, out skills));
    }

    static byte[] RoomFacilities(params int[] ids)
    {
        TableWriter w = new TableWriter();
        // After the name come ten ints; GetSectionID for room 42 and kFarm returns the 11 written
        // here.
        foreach (int id in ids) Ints(w.Row().Int(id).Utf8Len1("jp"), 2, 10, 5, 1, 7, 100, 11, 12, 13, 14).Utf8Len2("desc");
        return w.ToBytes(0, 1);
    }

    [Fact]
    public void GuildRoomTablesLoadedAtStartAnswerLookups()
    {
        TableWriter farmLevels = new TableWriter();
        // Table 5 has levels 1 to 3 at exp 100, 200 and 300 with section counts lv, 2lv, 3lv and
        // 4lv. The extra row belongs to table 6.
        foreach (int lv in new[] { 1, 2, 3 }) Ints(farmLevels.Row(), 5, lv, lv * 100).Utf8Len1("s").Int(lv).Int(lv * 2).Int(lv * 3).Int(lv * 4);
        Ints(farmLevels.Row(), 6, 4, 0).Utf8Len1("other").Int(0).Int(0).Int(0).Int(0);
        TableWriter effects = new TableWriter();
        effects.Row().Int(1).Int(2).Utf8Len1("seed").Int(0);
        // The row with 3 matches only 3; other values fall back to the row with 0.
        effects.Row().Int(1).Int(2).Utf8Len1("seed+3").Int(3);
        TableWriter placements = new TableWriter();
        Ints(placements.Row(), 42, 1, 0, 500);
        Ints(placements.Row(), 42, 2, 0, 501);
        TableWriter facilityLevels = new TableWriter();
        Ints(facilityLevels.Row(), 8, 1, 4, 50).Utf8Len1("x");
        Start(SystemLanguage.Japanese,
            ("guildRoomFacilityData", RoomFacilities(42)),
            ("guildRoomFarmLevelUpData", farmLevels.ToBytes()),
            ("guildRoomFarmEffectData", effects.ToBytes(0, 1)),
            ("guildRoomFarmPlacementData", placements.ToBytes()),
            ("guildRoomRentalSectionData", Ints(new TableWriter().Row(), 3, 800).ToBytes()),
            ("guildRoomFacilityLevelUpData", facilityLevels.ToBytes()));

        GuildRoomFacilityElement room = G.guildRoomFacilityData.Find(42);
        Assert.Equal("desc", room.description);
        Assert.False(room.is_permanent_open);
        Assert.Equal(11, G.guildRoomFacilityData.GetSectionID(42, (int)GuildRoomData.FarmKind.kFarm));
        Assert.Equal(0, G.guildRoomFacilityData.GetSectionID(42, 0));
        Assert.Equal(0, G.guildRoomFacilityData.GetSectionID(43, 1));

        // 299 is at least 200 but below 300, so level 2; 99 is below every row, and the result is
        // an element with level 0 rather than null.
        Assert.Equal(2, room.GetLevelUpTableInExp(299).level);
        Assert.Equal(3, room.GetLevelUpTableInExp(1000).level);
        Assert.Equal(0, room.GetLevelUpTableInExp(99).level);
        // The level-2 row's third count is 2 * 3 = 6.
        Assert.Equal(6, room.GetLevelUpTableInLevel(2).GetSectionCount((int)GuildRoomData.FarmKind.kMine));
        Assert.Null(room.GetLevelUpTableInLevel(4));
        Assert.Equal(4, G.guildRoomFacilityLevelUpData.FindInExp(8, 60).section_count);
        // Exp 10 is below the only row's 50, and the element returned has an empty script.
        Assert.Equal(string.Empty, G.guildRoomFacilityLevelUpData.FindInExp(8, 10).script);

        Assert.Equal("seed+3", G.guildRoomFarmEffectData.Find(1, 2, 3).effect_id);
        Assert.Equal("seed", G.guildRoomFarmEffectData.Find(1, 2, 5).effect_id);
        Assert.Null(G.guildRoomFarmEffectData.Find(1, 3, 5));
        Assert.Equal(501, G.guildRoomFarmPlacementData.Find(42, 2, 0).npc_id);
        Assert.Equal(800, G.guildRoomRentalSectionData.Find(3).guild_point);
    }

    [Fact]
    public void RoomFacilityNamesTakePaddedKeyThenPlainKey()
    {
        // languageType is static and shared across tests, so it is set back to Japanese at the
        // end.
        StringTable.languageType = StringTable.LanguageType.ENGLISH;
        // Facility 42 gets the zero-padded key before the plain one and keeps its table
        // description. Facility 43 has only plain keys and takes its description from the _2
        // entry.
        StringTable.SetTexts("GuildFacility000000042_1\tPadded\nGuildFacility42_1\tPlain\nGuildFacility43_1\tPlain43\nGuildFacility43_2\tD43", null);
        GuildRoomFacilityData data = new GuildRoomFacilityData();
        byte[] bytes = RoomFacilities(42, 43);
        data.create(bytes, bytes.Length);
        Assert.Equal("Padded", data.Find(42).name);
        Assert.Equal("desc", data.Find(42).description);
        Assert.Equal("Plain43", data.Find(43).name);
        Assert.Equal("D43", data.Find(43).description);
        StringTable.languageType = StringTable.LanguageType.JAPANESE;
    }

    static void Skill(TableWriter w, int no, int kind, int level)
    {
        w.Row().Int(no).Utf8Len1("jp").Int(10).Short(kind).Byte(level).Int(5).Utf8Len2("d").Utf8Len1("icon")
            .Byte(1).Int(2).Byte(3).Int(60).Int(4);
    }

    [Fact]
    public void SkillsStylesAndStyleLevelsLoadedAtStartAnswerLookups()
    {
        TableWriter skills = new TableWriter();
        Skill(skills, 12, 3, 1);
        Skill(skills, 13, 3, 2);
        // Skill 12 is written twice; find(12) answers from this later row (kind 4), while find(3,
        // 1) still finds the first row.
        Skill(skills, 12, 4, 1);
        TableWriter styles = new TableWriter();
        styles.Row().Int(5).Utf8Len1("jp").Int(1).Int(30).Int(100).Byte(2).Float(1f).Float(2f).Utf8Len2("d").Int(4).Int(3);
        TableWriter levels = new TableWriter();
        foreach (var (no, lv, exp) in new[] { (5, 1, 0), (5, 2, 100), (5, 3, 250), (6, 1, 50), (6, 2, 80) })
        {
            Ints(levels.Row(), no, lv, exp).Float(lv).Float(0);
        }
        Start(SystemLanguage.English,
            ("guildSkillData", skills.ToBytes(0, 3)),
            ("guildStyleData", styles.ToBytes(0, 1)),
            ("guildStyleLevelData", levels.ToBytes()));
        StringTable.SetTexts("GuildSkills13_1\tGuard\nGuildStyle5_2\tAbout", null);

        Assert.Equal(4, G.guildSkillData.find(12).effect_kind);
        Assert.Equal("Guard", G.guildSkillData.find(13).skill_name);
        Assert.Equal(13, G.guildSkillData.find(3, 2).skill_no);
        Assert.Equal(12, G.guildSkillData.find(3, 1).skill_no);
        Assert.Null(G.guildSkillData.find(3, 0));
        Assert.Null(G.guildSkillData.find(0));

        GuildStyleElement style = G.guildStyleData.find(5);
        Assert.Equal("About", style.style_description);
        Assert.Equal("4:3", style.unlock_info.ToString());

        int rest, next;
        Assert.Equal(2, G.guildStyleLevelData.find(5, 130, out rest, out next).style_lv);
        // At 130 exp the level-2 row starts at 100 and the next at 250, so rest = 130 - 100 = 30
        // and next = 250 - 100 = 150.
        Assert.Equal((30, 150), (rest, next));
        G.guildStyleLevelData.find(5, 40, out rest, out next);
        Assert.Equal((40, 100), (rest, next));
        Assert.Equal(3, G.guildStyleLevelData.find(5, 900, out rest, out next).style_lv);
        // At the top level there is no next row, so both outputs are -1.
        Assert.Equal((-1, -1), (rest, next));
        // The first row of a style is returned below its exp; the next style's rows are not mixed in.
        Assert.Equal(1, G.guildStyleLevelData.find(6, 10).style_lv);
        Assert.Equal(2, G.guildStyleLevelData.find(6, 80).style_lv);
        Assert.Null(G.guildStyleLevelData.find(7, 10));
    }
}
