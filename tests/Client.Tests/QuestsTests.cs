/*
 * Checks the quest, mission, guideline, filter and NPC tables and the quest helpers built on them.
 * Each test writes rows in loader column order and starts the archive, in Japanese unless stated,
 * with optional translation text. It then reads the data through the global resources. Some checks
 * replace state directly: a table's raw bytes, the UI text table, or the constants table that
 * decides where guerrilla notify flags are kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class QuestsTests
{
    static GlobalResources G { get { return GlobalResources.GLOBAL_RESOURCES; } }

    static void Start(Dictionary<string, byte[]> tables, SystemLanguage language = SystemLanguage.Japanese, string xls = null)
    {
        Archive.Start(tables, 1, language, xls);
    }

    /// <summary>
    /// Writes empty one-byte-length strings to fill columns the asserts ignore.
    /// </summary>
    static TableWriter Blanks(TableWriter w, int count)
    {
        for (int i = 0; i < count; i++) w.Utf8Len1("");
        return w;
    }

    /// <summary>
    /// Returns the writer so calls nest to build whole rows in one expression.
    /// </summary>
    static TableWriter Ints(TableWriter w, params int[] values)
    {
        foreach (int v in values) w.Int(v);
        return w;
    }

    [Fact]
    public void QuestGroupsAndTransportRequirements()
    {
        Start(new Dictionary<string, byte[]> {
            { "questGroupData", Ints(Ints(Ints(new TableWriter().Row(), 100, 1).Row(), 101, 1).Row(), 102, 2).ToBytes() },
            { "questTransportRequestEquipData", new TableWriter().Row().Int(100).Utf8Len2("1,2").Row().Int(100).Utf8Len2("3").Row().Int(101).Utf8Len2("").ToBytes() } });

        // Group rows are (quest, group), and 100 and 101 share group 1, so asking by quest 100
        // returns both in order. An unknown quest gives null, while findSameGroupList returns an
        // empty list for 9.
        Assert.Equal(1, G.questGroupData.find(101).groupNo);
        Assert.Null(G.questGroupData.find(9));
        Assert.Equal(new[] { 100, 101 }, G.questGroupData.findSameGroupListFromQuestID(100).Select(e => e.questID));
        Assert.Null(G.questGroupData.findSameGroupListFromQuestID(9));
        Assert.Empty(G.questGroupData.findSameGroupList(9));

        // Quest 100 has two rows whose lists "1,2" and "3" together give 1, 2, 3. An empty list
        // string yields an empty list, and an unknown quest yields an empty array.
        QuestTransportRequestEquipElement[] found = G.questTransportRequestEquipData.find(100);
        Assert.Equal(new[] { 1, 2, 3 }, found.SelectMany(e => e.itemNoList));
        Assert.Empty(G.questTransportRequestEquipData.find(101)[0].itemNoList);
        Assert.Empty(G.questTransportRequestEquipData.find(5));

        // A part that is not a number stops the (lazy) load.
        QuestTransportRequestEquipData bad = new QuestTransportRequestEquipData();
        // Setting bytes directly skips Start. The rows are parsed on the first find, which is
        // where "x" throws.
        bad.bytes = new TableWriter().Row().Int(1).Utf8Len2("1,x").ToBytes();
        Assert.Throws<FormatException>(() => bad.find(1));
    }

    /// <summary>
    /// Writes the id and field list, then fixed values the asserts barely use, then the mission
    /// text.
    /// </summary>
    static void GuideLine(TableWriter w, int id, string fields, string text)
    {
        w.Row().Int(id).Utf8Len1(fields).Byte(1).Int(7).Byte(2).Float(1).Float(2).Float(3).Byte(255).Byte(0).Byte(51)
            .Byte(3).Int(9).Utf8Len1("fx").Utf8Len1(text).Int(0);
    }

    [Fact]
    public void GuideLinesQueueUnclearedAndLocalize()
    {
        TableWriter w = new TableWriter();
        // The file holds the final guideline first; the queue starts from the earliest.
        GuideLine(w, 2, "|3", "come");
        GuideLine(w, 1, "1|2", "go");
        Start(new Dictionary<string, byte[]> { { "guideLineData", w.ToBytes() } }, SystemLanguage.English, "GuideLine2_1\tCome here");

        // The queue is ordered by guide id rather than file order. Only id 2 has a translation; id
        // 1 keeps its own text.
        Queue<GuideLineElement> queue = G.guideLineData.GetElementToQueue();
        Assert.Equal(new[] { 1, 2 }, queue.Select(e => e.guideID));
        GuideLineElement first = queue.Dequeue();
        Assert.Equal(1f, first.lineColor.a);
        Assert.Equal("go", first.missionDescText);
        Assert.Equal("Come here", queue.Peek().missionDescText);

        // A cleared element is left out of later queues until ResetClearInfo clears the flags.
        first.IsClear = true;
        Assert.Equal(new[] { 2 }, G.guideLineData.GetElementToQueue().Select(e => e.guideID));
        G.guideLineData.ResetClearInfo();
        Assert.Equal(2, G.guideLineData.GetElementToQueue().Count);

        // The list is split on "|": "1|2" shows in field 2 but not 3. "|3", with an empty first
        // part, still shows in 3.
        Assert.True(first.IsShowField(2));
        Assert.False(first.IsShowField(3));
        Assert.True(queue.Peek().IsShowField(3));

        // No table: an empty queue.
        Assert.Empty(new GuideLineData().GetElementToQueue());
    }

    [Fact]
    public void MissionsByNumberWithLocalizedNames()
    {
        TableWriter w = new TableWriter();
        foreach (int no in new[] { 12, 13 })
        {
            // Each mission row holds ten (mob, value) pairs with mobs 500 to 509, then three
            // texts, 60, 5, the fallback name and five trailing ints 1 to 5.
            w.Row().Int(no).Byte(1).Utf8Len1("block").Int(2).Int(0);
            for (int i = 0; i < 10; i++) w.Int(500 + i).Int(i);
            w.Utf8Len2("").Utf8Len2("").Utf8Len2("").Int(60).Int(5).Utf8Len1("name" + no);
            Ints(w, 1, 2, 3, 4, 5);
        }
        Start(new Dictionary<string, byte[]> { { "missionData", w.ToBytes(0, 1) } }, SystemLanguage.English,
            "Missions000012_2\tFirst\nMissions12_1\tBlock A");

        // Trace: the first five pairs fill mobInfoS and the next five cond_mobInfoS, so
        // mobInfoS[4] is 504 and cond_mobInfoS[0] is 505. mobstatus_no of mobInfoS[4] reads 5, the
        // fifth trailing int, not the pair's 4. Mission 13 has no text and keeps "name13".
        MissionElement m = G.missionData.find(12);
        Assert.Equal("First", m.mission_name);
        Assert.Equal("Block A", m.category_name);
        Assert.Equal(504, m.mobInfoS[4].mob_no);
        Assert.Equal(505, m.cond_mobInfoS[0].mob_no);
        Assert.Equal(5, m.mobInfoS[4].mobstatus_no);
        Assert.Equal("name13", G.missionData.find(13).mission_name);
        Assert.Null(G.missionData.find(14));
    }

    [Fact]
    public void LevelMessagesFiltersAndUrls()
    {
        Start(new Dictionary<string, byte[]> {
            { "reachLevelMessageData", Ints(Ints(new TableWriter().Row(), 10, 0).Row(), 10, 1).ToBytes() },
            { "npcFilterData", Ints(Ints(new TableWriter().Row(), 1, 0, 5, 0, 0, 1, 50).Row(), 1, 0, 5, 1, 3, 1, 99).ToBytes() },
            { "npcUrlData", new TableWriter().Row().Int(3).Utf8Len1("http://a").Row().Int(3).Utf8Len1("http://b").ToBytes() } });

        // Messages are keyed by level and reincarnation count; (10, 2) has no row.
        Assert.Equal(1, G.reachLevelMessageData.Find(10, 1).reincarnation_count);
        Assert.Null(G.reachLevelMessageData.Find(10, 2));

        // The asserts agree with reading each NPC-1 row as three ranges: (0..5, 0..0, 1..50) and
        // (0..5, 1..3, 1..99). The NPC shows when one row holds all three values. (0, 0, 51) fails
        // both rows, (5, 3, 51) fits the second, and 6 falls outside both. An NPC with no rows, or
        // an empty filter, always shows.
        NPCFilterData f = G.npcFilterData;
        Assert.True(f.IsDisplay(2, 99, 99, 999));
        Assert.True(f.IsDisplay(1, 0, 0, 50));
        Assert.False(f.IsDisplay(1, 0, 0, 51));
        Assert.True(f.IsDisplay(1, 5, 3, 51));
        Assert.False(f.IsDisplay(1, 6, 3, 51));
        Assert.True(new NPCFilterData().IsDisplay(1, 99, 99, 999));

        // With two rows for NPC 3 the first row's URL wins; NPC 4 gives null.
        Assert.Equal("http://a", G.npcUrlData.Find(3));
        Assert.Null(G.npcUrlData.Find(4));
    }

    /// <summary>
    /// The reincarnation limits default to -1, which the asserts read as no bound on that side.
    /// </summary>
    static void NpcText(TableWriter w, int textNo, int npc, int lvMin, int lvMax, string text, int special, NpcTextType type, int reincMin = -1, int reincMax = -1)
    {
        Ints(w.Row(), textNo, npc, lvMin, lvMax).Utf8Len2(text).Byte(special).Byte((byte)type).Int(reincMin).Int(reincMax);
    }

    [Fact]
    public void NpcTextsByLevelConditionRandomAndCount()
    {
        TableWriter w = new TableWriter();
        NpcText(w, 1, 5, 1, 10, "low", 0, NpcTextType.Normal);
        NpcText(w, 2, 5, 11, 20, "reborn", 0, NpcTextType.Normal, 1);
        NpcText(w, 3, 5, 0, 0, "sp", 3, NpcTextType.Normal);
        NpcText(w, 4, 5, 1, 10, "r1", 0, NpcTextType.Rundom);
        NpcText(w, 5, 5, 50, 99, "r2", 0, NpcTextType.Rundom);
        NpcText(w, 6, 5, 0, 0, "c1", 1, NpcTextType.CountUp);
        NpcText(w, 7, 5, 0, 0, "c3", 3, NpcTextType.CountUp);
        Start(new Dictionary<string, byte[]> { { "npcTextData", w.ToBytes(0, 3) } }, SystemLanguage.English, "NpcTexts1_1\tLow");

        NpcTextData t = G.npcTextData;
        // "NpcTexts1_1" replaces text number 1's "low" with "Low".
        Assert.Equal("Low", t.find(5).text);
        Assert.Equal("Low", t.GetText(5, 10));
        // Level 15 is in row 2's range, but its minimum reincarnation of 1 is not met by default.
        // Passing 1 returns the row.
        Assert.Equal("", t.GetText(5, 15));
        Assert.Equal("reborn", t.GetText(5, 15, 1));
        // The byte overload matches the special column: 3 picks "sp", and no row has 4.
        Assert.Equal("sp", t.GetText(5, (byte)3));
        Assert.Equal("", t.GetText(5, (byte)4));

        // Without a level either random row may come back. Level 10 fits only r1's 1..10, and NPC
        // 6 has no rows, so it gives an empty string.
        Assert.Contains(t.GetRandomText(5), new[] { "r1", "r2" });
        Assert.Equal("r1", t.GetRandomText(5, 10));
        Assert.Equal("", t.GetRandomText(6));

        // Only CountUp rows answer: 1 gives c1, 2 gives nothing, and 9 gives c3.
        Assert.Equal("c1", t.GetCountText(5, 1));
        Assert.Equal("", t.GetCountText(5, 2));
        Assert.Equal("c3", t.GetCountText(5, 9));

        // Version 2 rows have no reincarnation limits.
        byte[] old = Ints(new TableWriter().Row(), 9, 5, 1, 10).Utf8Len2("old").Byte(0).Byte(0).ToBytes(0, 2);
        // Loads version 2 bytes into the same table instance. That row has no reincarnation
        // columns, so reincarnation 7 still gets its text.
        t.create(old, old.Length);
        Assert.Equal("old", t.GetText(5, 1, 7));
    }

    /// <summary>A quest row, every column of QuestElement in order; targets are (101.., 1..).</summary>
    static void Quest(TableWriter w, int id, int category, int kind = 1, int type = 1, int trigLv = 0, int upper = 999, int shop = 0,
        int graidMin = 0, int graidMax = 0, string start = "", string end = "", byte[] features = null, int show = 99)
    {
        w.Row().Int(id).Byte(category).Utf8Len1("g").Utf8Len1("Q" + id).Utf8Len2("desc");
        Ints(w, shop, 0, 0, 0, 0, trigLv, upper, 0, 0).Byte(type).Utf8Len1("2024/05/06").Utf8Len1("21:30").Int(0).Byte(0).Int(0).Byte(kind);
        // Targets are (101, 1) through (106, 6). q1's targetItem3 reading 106 and its text holding
        // "102x2" pin where they land.
        for (int i = 0; i < 6; i++) w.Int(101 + i).Int(1 + i);
        Ints(w, new int[15]).Float(1).Float(2).Float(3);
        Ints(Ints(w, new int[13]).Bool(false), graidMin, graidMax, 0, 0).Float(0).Float(0).Float(0);
        Ints(w, new int[6]).Bool(true).Utf8Len1("").Utf8Len1("2030/01/02 03:04:05").Int(0).Int(0);
        // A null list writes a zero count, so the quest has no features.
        features = features ?? new byte[0];
        w.Byte(features.Length);
        foreach (byte f in features) w.Byte(f);
        // The last byte drives the reward-visibility asserts: 1 shows experience, 2 items and
        // currencies, and 0 nothing.
        w.Bool(false).Bool(false).Utf8Len1(start).Utf8Len1(end).Utf8Len1("").Utf8Len1("").Byte(show);
    }

    static byte[] Quests()
    {
        TableWriter w = new TableWriter();
        // Quest 1 has a level minimum, both time ends and a first feature of 5. Quest 2 has shop
        // 3, only a start and a leading zero feature. Quests 3 and 5 are category 6, and 4 caps
        // the level at 50.
        Quest(w, 1, 1, kind: 1, type: 2, trigLv: 10, start: "2024/01/02 03:04", end: "2024/02/01", features: new byte[] { 5, 0 }, show: 1);
        Quest(w, 2, 7, kind: 2, type: 3, shop: 3, start: "2024/01/02", features: new byte[] { 0, 5 }, show: 2);
        Quest(w, 3, 6, graidMin: 20, graidMax: 30, show: 0);
        Quest(w, 4, 4, upper: 50);
        Quest(w, 5, 6);
        return w.ToBytes();
    }

    [Fact]
    public void QuestsLoadedAtStartAnswerPredicatesAndDescriptions()
    {
        TableWriter jobs = new TableWriter();
        // Job rows begin with the job and end with the job it came from: 6 comes from 5, while 5
        // and 7 have 0.
        foreach (int[] j in new[] { new[] { 5, 0 }, new[] { 6, 5 }, new[] { 7, 0 } })
            Blanks(Blanks(jobs.Row().Byte(j[0]), 4).Float(0).Float(0).Float(0).Float(0), 5).Byte(1).Int(0).Byte(j[1]);
        Start(new Dictionary<string, byte[]> { { "questData", Quests() }, { "jobData", jobs.ToBytes(0, 0) } });
        // Replaces the UI texts so the level line can be traced: "QuestDataUI1" when no range is
        // shown, and "QuestDataUI2" formatted with minimum and maximum.
        StringTable.SetTexts(null, "QuestDataUI1\t[A]\nQuestDataUI2\t Lv{0}-{1}");

        QuestElement q1 = G.questData.find(1), q2 = G.questData.find(2), q3 = G.questData.find(3);
        // Categories 1, 7, 6 and 4 map to the normal, account, guerrilla raid and world
        // predicates. Kinds 1 and 2 map to defeat and collect, and types 2 and 3 to repeat and
        // daily.
        Assert.True(q1.isNormalQuest && q1.isDefeatKind && q1.isRepeatType);
        Assert.True(q2.isAccountQuest && q2.isCollectKind && q2.isDailyType);
        Assert.True(q3.isGuerrillaRaidQuest && !q3.isGuerrillaRaidLimitQuest);
        Assert.True(G.questData.find(4).isWorldQuest);
        Assert.Null(G.questData.find(9));
        // Lists the category-6 quests 3 and 5 in file order.
        Assert.Equal(new[] { 3, 5 }, G.questData.guerrillaRaidQuestIdArray);
        Assert.Equal(106, q1.targetItem3.id);
        Assert.Equal(new Vector3(1, 2, 3), q1.portalPos);
        Assert.Equal(new DateTime(2030, 1, 2, 3, 4, 5), q1.dispEndDate);
        // A time-only column parses onto day 1 of year 1.
        Assert.Equal(new DateTime(1, 1, 1, 21, 30, 0), q1.guerrillaStartTime);
        Assert.Contains("102x2", q1.ToString());

        // Level line: a set minimum (maximum capped at 100), a raid's own range, a maximum up to 100.
        Assert.Equal("desc Lv10-100", q1.quest_description);
        // Quest 2 has minimum 0 and maximum 999, so no range is printed and "[A]" is appended.
        // Quest 4's minimum 0 prints as 1.
        Assert.Equal("desc[A]", q2.quest_description);
        Assert.Equal("desc Lv20-30", q3.quest_description);
        Assert.Equal("desc Lv1-50", G.questData.find(4).quest_description);

        // Time limit needs both ends; feature check looks at the first number only.
        Assert.True(q1.isTimeLimitSet);
        // The start string without seconds parses to 03:04:00.
        Assert.Equal(new DateTime(2024, 1, 2, 3, 4, 0), q1.startDateTime);
        Assert.False(q2.isTimeLimitSet);
        Assert.True(q1.isFeatureCheck);
        // A feature matches the job or the job it came from; zeros never match; an unknown job fails.
        Assert.True(q1.checkFeature(5) && q1.checkFeature(6) && q2.checkFeature(6));
        Assert.False(q1.checkFeature(7) || q1.checkFeature(9));
        // q2 fails this check, yet checkFeature(6) passed above through its second feature 5, so
        // checkFeature looks at every feature.
        Assert.False(q2.isFeatureCheck);
        Assert.False(q3.isFeatureCheck);

        Assert.True(q1.isShowRewardExp && q1.isShowRewardJexp && !q1.isShowRewardItem && !q1.isShowRewardMoney);
        Assert.True(!q2.isShowRewardExp && q2.isShowRewardItem && q2.isShowRewardTicket && q2.isShowRewardCurrency);
        Assert.False(q3.isShowRewardExp || q3.isShowRewardItem);
    }

    [Fact]
    public void QuestSortNameAndShopMatch()
    {
        Start(new Dictionary<string, byte[]> { { "questData", Quests() } });
        QuestElement normal = G.questData.find(1), shop3 = G.questData.find(2), world = G.questData.find(4);

        // The id pads to ten digits after two two-digit fields. For quest 2, passing its own shop
        // 3 as the third argument turns the first field from 01 to 00.
        Assert.Equal("00-00:0000000004", QuestUtilBase.GetQuestSortName(world, 3));
        Assert.Equal("01-01:0000000002", QuestUtilBase.GetQuestSortName(shop3, 4));
        Assert.Equal("00-01:0000000002", QuestUtilBase.GetQuestSortName(shop3, 4, 3));
        Assert.False(QuestUtilBase.isEqualShopNo(normal));
        Assert.True(QuestUtilBase.isEqualShopNo(normal, 4));
        Assert.True(QuestUtilBase.isEqualShopNo(shop3, 0, 9));
    }

    [Fact]
    public void GuerrillaNotifyFlagsInPlayerPrefs()
    {
        // The constants table lacks the new-notify entry, so flags go to PlayerPrefs under
        // "GueAcc-" plus both numbers. With no key a quest notifies, and the value 1 silences it.
        Start(new Dictionary<string, byte[]> { { "questData", Quests() }, { "constData", StartTests.ConstTable(new[] { "Other", "1" }) } });

        Assert.True(QuestUtilBase.isGuerrillaAcceptNotify(7, 3));
        Assert.False(QuestUtilBase.isExistGuerrillaAcceptNotifyKey(7, 3));
        QuestUtilBase.SetIntGuerrillaAccept(7, 3, 1);
        QuestUtilBase.SetIntGuerrillaAccept(7, 1, 1);
        Assert.False(QuestUtilBase.isGuerrillaAcceptNotify(7, 3));
        Assert.Equal(1, PlayerPrefs.GetInt("GueAcc-7-3"));

        // Clearing resets the guerrilla quests' keys to 0, makes none and leaves other quests alone.
        QuestUtilBase.GuerrillaAcceptNotifyClear(7);
        Assert.True(QuestUtilBase.isGuerrillaAcceptNotify(7, 3));
        Assert.True(QuestUtilBase.isExistGuerrillaAcceptNotifyKey(7, 3));
        Assert.False(QuestUtilBase.isExistGuerrillaAcceptNotifyKey(7, 5));
        Assert.False(QuestUtilBase.isGuerrillaAcceptNotify(7, 1));
    }

    [Fact]
    public void GuerrillaNotifyFlagsInMemory()
    {
        // With the constant at "1", flags stay in memory and nothing reaches PlayerPrefs; 1
        // silences and 2 notifies again. Clearing in this mode removes the key instead of writing
        // 0, and only for the first number given, so 9 stays silenced.
        Start(new Dictionary<string, byte[]> { { "questData", Quests() }, { "constData", StartTests.ConstTable(new[] { GameConstants.USE_NEW_GUERRILLA_QUEST_NOTIFY, "1" }) } });

        QuestUtilBase.SetIntGuerrillaAccept(8, 3, 1);
        Assert.False(QuestUtilBase.isGuerrillaAcceptNotify(8, 3));
        Assert.True(QuestUtilBase.isExistGuerrillaAcceptNotifyKey(8, 3));
        Assert.False(PlayerPrefs.HasKey("GueAcc-8-3"));
        QuestUtilBase.SetIntGuerrillaAccept(8, 3, 2);
        Assert.True(QuestUtilBase.isGuerrillaAcceptNotify(8, 3));
        QuestUtilBase.SetIntGuerrillaAccept(8, 3, 1);
        QuestUtilBase.SetIntGuerrillaAccept(9, 3, 1);

        QuestUtilBase.GuerrillaAcceptNotifyClear(8);
        Assert.False(QuestUtilBase.isExistGuerrillaAcceptNotifyKey(8, 3));
        Assert.True(QuestUtilBase.isGuerrillaAcceptNotify(8, 3));
        Assert.False(QuestUtilBase.isGuerrillaAcceptNotify(9, 3));

        // A mode constant that is not a number fails.
        Start(new Dictionary<string, byte[]> { { "constData", StartTests.ConstTable(new[] { GameConstants.USE_NEW_GUERRILLA_QUEST_NOTIFY, "on" }) } });
        // Start accepts "on"; the constant is parsed when a flag is read, and that read throws.
        Assert.Throws<FormatException>(() => QuestUtilBase.isGuerrillaAcceptNotify(8, 3));
    }

    /// <summary>A version 10 NPC row (version 9 without v10); trailing is the optional extra shop list.</summary>
    static void Npc(TableWriter w, int no, int type, int shop, string trailing = null, string lang = "", int questId = 0, int customId = 0,
        string startDate = "", string startTime = "", string endDate = "", string endTime = "", bool v10 = true)
    {
        // Columns run number, type, name, positions, the main shop, model and message strings, a
        // language list, then the quest and custom ids. v10 adds two ints, two shorts and the
        // display start and end date and time strings.
        w.Row().Int(no).Byte(type).Utf8Len1("N" + no).Int(1).Float(0).Float(0).Float(0).Float(0).Int(shop).Int(0).Int(0).Float(1)
            .Utf8Len2("m1").Utf8Len2("m2").Utf8Len2("m3").Utf8Len1("model").Byte(0).Utf8Len1("").Utf8Len1("").Utf8Len1("").Utf8Len1("icon")
            .Float(0).Float(0).Byte(2).Utf8Len1(lang).Byte(1).Bool(false).Int(questId).Int(customId);
        if (v10) w.Int(0).Int(0).Short(0).Short(0).Utf8Len1(startDate).Utf8Len1(startTime).Utf8Len1(endDate).Utf8Len1(endTime);
        if (trailing != null) w.Utf8Len1(trailing);
    }

    /// <summary>
    /// NPC 1 has extra shops "11,,12". NPC 3 is limited to "en, KO", has quest 5 and a custom id,
    /// and shows from the partial date "2020/4/" at "9:" with an end date but no end time.
    /// </summary>
    static byte[] Npcs(int customId = 0)
    {
        TableWriter w = new TableWriter();
        Npc(w, 1, 2, 10, "11,,12");
        Npc(w, 2, 3, 11);
        Npc(w, 3, 2, 11, lang: "en, KO", questId: 5, customId: customId, startDate: "2020/4/", startTime: "9:", endDate: "2020/5/1");
        return w.ToBytes(0, 10);
    }

    [Fact]
    public void NpcsByNumberAndShopWithLocaleAndDisplayTime()
    {
        Start(new Dictionary<string, byte[]> { { "npcData", Npcs() } });

        NPCElement n1 = G.npcData.find(1), n3 = G.npcData.find(3);
        // The extra list follows the main shop, and its empty part is skipped. Shop 11 of type 2
        // finds NPC 1 through its extra list and NPC 3 through its main shop.
        Assert.Equal(new[] { 10, 11, 12 }, n1.shopNos);
        Assert.Equal(new[] { 11 }, G.npcData.find(2).shopNos);
        Assert.Equal(10, n1.shopNo);
        Assert.Null(G.npcData.find(9));
        Assert.Equal(new[] { 1, 3 }, G.npcData.find(11, (NPCType)2).Select(n => n.npcNo));
        Assert.Equal(new[] { 2 }, G.npcData.find(11, (NPCType)3).Select(n => n.npcNo));
        Assert.True(n1.textType == NpcTextType.CountUp && n1.receive_damage);
        Assert.Equal(5, n3.hideQuestID);
        Assert.False(n3.is_custom_npc);

        // An empty language list permits every locale. "en, KO" fails under the Japanese start
        // and, in the English test below, passes.
        Assert.True(n1.isPermitLocale);
        Assert.False(n3.isPermitLocale);

        // Start 2020-04-01 09:00 inclusive; an end date without a time leaves no end.
        Assert.False(n3.CheckDispTime(new DateTime(2020, 4, 1, 8, 59, 0)));
        Assert.True(n3.CheckDispTime(new DateTime(2020, 4, 1, 9, 0, 0)));
        Assert.True(n3.CheckDispTime(new DateTime(2030, 1, 1)));
        Assert.True(n1.CheckDispTime(DateTime.MinValue));

        // A version 9 row keeps its quest id as the hide condition.
        TableWriter v9 = new TableWriter();
        Npc(v9, 4, 2, 10, questId: 1005, v10: false);
        Start(new Dictionary<string, byte[]> { { "npcData", v9.ToBytes(0, 9) } });
        Assert.Equal(new[] { 0, 1005 }, new[] { G.npcData.find(4).showQuestID, G.npcData.find(4).hideQuestID });
    }

    [Fact]
    public void NpcsInEnglishTakeTextsAndLocaleAndLinkCustomLooks()
    {
        // The custom table is one blank row with id 4, so NPC 3 links to it and NPC 1, with id 0,
        // links to nothing. "NPCs3_1" and "NPCs3_4" translate the name and third message, while
        // message 1 keeps "m1".
        Start(new Dictionary<string, byte[]> { { "npcData", Npcs(4) }, { "customNPCData", Blanks(new TableWriter().Row().Int(4), 19).ToBytes(0, 0) } },
            SystemLanguage.English, "NPCs3_1\tKeeper\nNPCs3_4\tBye");
        NPCElement n3 = G.npcData.find(3);
        Assert.Equal(new[] { "Keeper", "m1", "Bye" }, new[] { n3.name, n3.message1, n3.message3 });
        Assert.True(n3.isPermitLocale);
        Assert.True(n3.is_custom_npc);
        Assert.Equal(4, n3.custom_element.id);
        Assert.Null(G.npcData.find(1).custom_element);
    }
}
