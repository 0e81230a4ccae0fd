using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using UnityEngine;
using Xunit;

public partial class QuestsTests
{
    static GlobalResources G { get { return GlobalResources.GLOBAL_RESOURCES; } }

    /// <summary>The start on an archive of tables, in a language, with that language's translations.</summary>
    static void Start(Dictionary<string, byte[]> tables, SystemLanguage language = SystemLanguage.Japanese, string xls = null)
    {
        EngineLoop.Reset();
        Application.systemLanguage = language;
        string folder = Archive.Write(Archive.NewFolder(), tables);
        if (xls != null)
        {
            using (ZipArchive zip = ZipFile.Open(Path.Combine(folder, "dat.zip"), ZipArchiveMode.Update))
            using (StreamWriter w = new StreamWriter(zip.CreateEntry("xls_en.txt").Open())) w.Write(xls);
        }
        Host.Start(folder, 1);
    }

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

        Assert.Equal(1, G.questGroupData.find(101).groupNo);
        Assert.Null(G.questGroupData.find(9));
        Assert.Equal(new[] { 100, 101 }, G.questGroupData.findSameGroupListFromQuestID(100).Select(e => e.questID));
        Assert.Null(G.questGroupData.findSameGroupListFromQuestID(9));
        Assert.Empty(G.questGroupData.findSameGroupList(9));

        QuestTransportRequestEquipElement[] found = G.questTransportRequestEquipData.find(100);
        Assert.Equal(new[] { 1, 2, 3 }, found.SelectMany(e => e.itemNoList));
        Assert.Empty(G.questTransportRequestEquipData.find(101)[0].itemNoList);
        Assert.Empty(G.questTransportRequestEquipData.find(5));

        // A part that is not a number stops the (lazy) load.
        QuestTransportRequestEquipData bad = new QuestTransportRequestEquipData();
        bad.bytes = new TableWriter().Row().Int(1).Utf8Len2("1,x").ToBytes();
        Assert.Throws<FormatException>(() => bad.find(1));
    }

    static void GuideLine(TableWriter w, int id, string fields, string text)
    {
        w.Row().Int(id).Utf8Len1(fields).Byte(1).Int(7).Byte(2).Float(1).Float(2).Float(3).Byte(255).Byte(0).Byte(51)
            .Byte(3).Int(9).Utf8Len1("fx").Utf8Len1(text).Int(0);
    }

    [Fact]
    public void GuideLinesQueueUnclearedAndLocalize()
    {
        TableWriter w = new TableWriter();
        GuideLine(w, 1, "1|2", "go");
        GuideLine(w, 2, "|3", "come");
        Start(new Dictionary<string, byte[]> { { "guideLineData", w.ToBytes() } }, SystemLanguage.English, "GuideLine2_1\tCome here");

        Queue<GuideLineElement> queue = G.guideLineData.GetElementToQueue();
        Assert.Equal(2, queue.Count);
        GuideLineElement first = queue.Dequeue();
        Assert.Equal(new Vector3(1, 2, 3), first.targetPos);
        Assert.Equal(0.2f, first.lineColor.b, 3);
        Assert.Equal(1f, first.lineColor.a);
        Assert.Equal(GuideLineElement.ProgressCondition.QUEST_CLEAR, first.progressCondition);
        Assert.Equal("go", first.missionDescText);
        Assert.Equal("Come here", queue.Peek().missionDescText);

        first.IsClear = true;
        Assert.Equal(new[] { 2 }, G.guideLineData.GetElementToQueue().Select(e => e.guideID));
        G.guideLineData.ResetClearInfo();
        Assert.Equal(2, G.guideLineData.GetElementToQueue().Count);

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
            w.Row().Int(no).Byte(1).Utf8Len1("block").Int(2).Int(0);
            for (int i = 0; i < 10; i++) w.Int(500 + i).Int(i);
            w.Utf8Len2("").Utf8Len2("").Utf8Len2("").Int(60).Int(5).Utf8Len1("name" + no);
            Ints(w, 1, 2, 3, 4, 5);
        }
        Start(new Dictionary<string, byte[]> { { "missionData", w.ToBytes(0, 1) } }, SystemLanguage.English,
            "Missions000012_2\tFirst\nMissions12_1\tBlock A");

        MissionElement m = G.missionData.find(12);
        Assert.Equal("First", m.mission_name);
        Assert.Equal("Block A", m.category_name);
        Assert.Equal(504, m.mobInfoS[4].mob_no);
        Assert.Equal(505, m.cond_mobInfoS[0].mob_no);
        Assert.Equal(5, m.mobInfoS[4].mobstatus_no);
        Assert.Equal(60, m.target_time);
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

        Assert.Equal(1, G.reachLevelMessageData.Find(10, 1).reincarnation_count);
        Assert.Null(G.reachLevelMessageData.Find(10, 2));

        NPCFilterData f = G.npcFilterData;
        Assert.True(f.IsDisplay(2, 99, 99, 999));
        Assert.True(f.IsDisplay(1, 0, 0, 50));
        Assert.False(f.IsDisplay(1, 0, 0, 51));
        Assert.True(f.IsDisplay(1, 5, 3, 51));
        Assert.False(f.IsDisplay(1, 6, 3, 51));
        Assert.True(new NPCFilterData().IsDisplay(1, 99, 99, 999));

        Assert.Equal("http://a", G.npcUrlData.Find(3));
        Assert.Null(G.npcUrlData.Find(4));
    }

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
        Assert.Equal("Low", t.find(5).text);
        Assert.Null(t.find(6));
        Assert.Equal("Low", t.GetText(5, 10));
        Assert.Equal("", t.GetText(5, 15));
        Assert.Equal("reborn", t.GetText(5, 15, 1));
        Assert.Equal("sp", t.GetText(5, (byte)3));
        Assert.Equal("", t.GetText(5, (byte)4));

        Assert.Contains(t.GetRandomText(5), new[] { "r1", "r2" });
        Assert.Equal("r1", t.GetRandomText(5, 10));
        Assert.Equal("", t.GetRandomText(6));

        Assert.Equal("c1", t.GetCountText(5, 1));
        Assert.Equal("", t.GetCountText(5, 2));
        Assert.Equal("c3", t.GetCountText(5, 9));
        Assert.Equal("", t.GetCountText(6, 1));

        // Version 2 rows have no reincarnation limits.
        TableWriter old = new TableWriter();
        Ints(old.Row(), 9, 5, 1, 10).Utf8Len2("old").Byte(0).Byte(0);
        NpcTextData oldData = new NpcTextData();
        byte[] bytes = old.ToBytes(0, 2);
        oldData.create(bytes, bytes.Length);
        Assert.Equal("old", oldData.GetText(5, 1, 7));
    }
}
