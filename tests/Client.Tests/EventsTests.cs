/*
 * Loads event tables through Archive.Start and checks what the lookups on
 * GlobalResources.GLOBAL_RESOURCES return: defense events, challenge dungeons and floors,
 * technical battles, user raids, official tournaments, league rewards, gachas and login bonuses.
 * Each test writes rows with TableWriter and stamps a table version, which decides which columns
 * are read. Tab-separated translation text replaces the written Japanese names when English is
 * selected. Several tests reload their date tables under ar-SA or th-TH and expect the same
 * Gregorian dates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using TB = TechnicalBattleElement;
using LR = LeagueRankingRewardElement;

public class EventsTests
{
    /// <summary>
    /// Shortcut for the shared resources that every Start refills.
    /// </summary>
    static GlobalResources G { get { return GlobalResources.GLOBAL_RESOURCES; } }

    /// <summary>Starts on an archive of the tables (name, writer, version); with translations in English.</summary>
    static void Start(string xls, params object[] tables)
    {
        // tables holds triples of name, writer and version; ToBytes(0, version) writes each table
        // at its version.
        var bytes = new Dictionary<string, byte[]>();
        for (int i = 0; i < tables.Length; i += 3) bytes[(string)tables[i]] = ((TableWriter)tables[i + 1]).ToBytes(0, (int)tables[i + 2]);
        // A null text starts in Japanese with no translations. Any other text, even an empty one,
        // starts in English using that text.
        Archive.Start(bytes, 3, xls == null ? SystemLanguage.Japanese : SystemLanguage.English, xls);
    }

    static TableWriter Ints(TableWriter w, params int[] values)
    {
        foreach (int v in values) w.Int(v);
        return w;
    }

    static TableWriter W() { return new TableWriter(); }

    /// <summary>
    /// Packs values into one array so a single Assert.Equal can compare many fields.
    /// </summary>
    static object[] A(params object[] values) { return values; }

    static void Defense(TableWriter w, int id, string start, string end, string langs)
    {
        // Row layout: id, name "jp" + id, description, a byte of 2 that findArray(2) matches, nine
        // ints ending in key item 77, then a byte, start, end, the locale list and a last int.
        Ints(w.Row().Int(id).Utf8Len1("jp" + id).Utf8Len2("d").Byte(2), 10, 600, 5, 6, 1, 99, 0, 3, 77).Byte(1).Utf8Len1(start).Utf8Len1(end).Utf8Len1(langs).Int(0);
    }

    [Fact]
    public void DefenseEventsMissionsAndRewardsLoadAtStart()
    {
        var d = W();
        // Defense 1 starts at a full timestamp and has no end. Defense 2 has no start and the
        // unparsable end "bad".
        Defense(d, 1, "2024/01/02 03:04:05", "", "en");
        Defense(d, 2, "", "bad", "ja");
        var m = W();
        // id / 12 + 1 puts missions 10 and 11 under defense 1 and mission 12 under defense 2. The
        // byte id - 10 gives 0, 1 and 2, and mission 12 reads isDisableDispType true.
        foreach (int id in new[] { 10, 11, 12 }) m.Row().Int(id).Int(id / 12 + 1).Utf8Len1("m" + id).Byte(id - 10).Byte(1).Utf8Len1("a").Utf8Len1("b").Utf8Len1("c").Int(9);
        var rr = W();
        // Ranking bands: defense 1 ranks 1 to 10 with five item and count pairs, defense 2 ranks 1
        // to 5, and defense 1 ranks 11 to 50.
        Ints(rr.Row(), 1, 1, 10, 100, 1, 101, 2, 102, 3, 103, 4, 104, 5);
        Ints(Ints(rr.Row(), 2, 1, 5), new int[10]);
        Ints(Ints(rr.Row(), 1, 11, 50), new int[10]);
        var rw = W();
        // Reward for defense 1, type 1: a leading 999, exp 1000, jexp 2000, then four item and
        // count pairs. The type 4 row has exp 10.
        Ints(rw.Row().Int(1).Byte(1), 999, 1000, 2000, 300, 1, 301, 2, 302, 3, 303, 4);
        Ints(rw.Row().Int(1).Byte(4), 0, 10, 20, 0, 0, 0, 0, 0, 0, 0, 0);
        // Only the defense table is version 1. The translations rename defense 1 and mission 10,
        // so mission 11 keeps its written name.
        Start("Defense1_1\ten one\nDefense1_2\ten desc\nDefenseMission10_1\ten m10\n", "defenseData", d, 1, "defenseMissionData", m, 0, "defenseRankingRewardData", rr, 0, "defenseRewardData", rw, 0);

        DefenseElement one = G.defenseData.find(1), two = G.defenseData.find(2);
        Assert.Equal(A("en one", "en desc", 77, new DateTime(2024, 1, 2, 3, 4, 5), new DateTime(9999, 1, 1), true),
            A(one.name, one.description, one.key_item, one.start_date, one.end_date, one.isPermitLocale));
        // Empty or unparsable dates fall back to always started, never ending.
        Assert.Equal(A("jp2", false, new DateTime(1, 1, 1), new DateTime(9999, 1, 1)), A(two.name, two.isPermitLocale, two.start_date, two.end_date));
        Assert.Null(G.defenseData.find(4));
        Assert.Equal(new[] { 1, 2 }, G.defenseData.findArray(2).Select(e => e.id));
        Assert.Empty(G.defenseData.findArray(3));

        var dm = G.defenseMissionData;
        Assert.Equal(A("en m10", "m11", true), A(dm.find(10).name, dm.find(11).name, dm.find(12).isDisableDispType));
        Assert.Equal(new[] { 10, 11 }, dm.findArrayFromDefenseID(1).Select(e => e.id));
        Assert.Null(dm.find(13));

        var bands = G.defenseRankingRewardData.findArray(1);
        // The bands for a defense come back in table order; item[4] and item_num[4] come from the
        // fifth pair.
        Assert.Equal(new[] { 1, 11 }, bands.Select(b => b.reward_min_rank));
        Assert.Equal(new[] { 104, 5 }, new[] { bands[0].item[4], bands[0].item_num[4] });
        Assert.Empty(G.defenseRankingRewardData.findArray(3));

        var reward = G.defenseRewardData.find(1, 1);
        Assert.Equal(new[] { 1000, 2000, 303, 4, 10 }, new[] { reward.exp, reward.jexp, reward.item[3], reward.item_num[3], G.defenseRewardData.find(1, 4).exp });
        // Defense 2 has no reward rows.
        Assert.Null(G.defenseRewardData.find(2, 1));

        // A machine with another date separator and calendar reads the same dates.
        Archive.InCulture("ar-SA", () =>
        {
            // An empty translation text still means English, and the start date still reads as the
            // same Gregorian timestamp.
            Start("", "defenseData", d, 1);
            Assert.Equal(new DateTime(2024, 1, 2, 3, 4, 5), G.defenseData.find(1).start_date);
        });
    }

    static void Dungeon(TableWriter w, int version, int id, string langs, int category = 2)
    {
        // Writes a challenge dungeon row. From version 7, the row adds two flags, a count, the
        // locale list, a message and three more columns after the category.
        Ints(w.Row().Int(id).Byte(0).Int(1).Utf8Len1("jp" + id).Int(600).Byte(4).Short(10).Short(20).Int(55).Byte(3)
            .Utf8Len1("10:00").Utf8Len1("12:00").Short(5), 7, 8, 9, 1000).Float(1.5f);
        w.Float(1).Float(2).Float(3).Utf8Len1("x").Bool(true).Utf8Len1("1000").Utf8Len1("1200").Utf8Len1("fx0").Utf8Len1("fx1").Byte(category);
        if (version >= 7) w.Bool(false).Bool(true).Int(2).Utf8Len1(langs).Utf8Len2("msg").Byte(1).Int(300).Byte(1);
    }

    [Fact]
    public void ChallengeDungeonsAndFloorsLoadAtStart()
    {
        var d = W();
        Dungeon(d, 14, 1, "en, ko");
        Dungeon(d, 14, 2, "ja");
        var f = W();
        // Positive floors go to dungeon 1, and the negative one goes to dungeon 2 as floor 4.
        // field_no is 100 plus the written floor, the level is ten times it, and the limit time is
        // 90.
        foreach (int floor in new[] { 3, ChallengeDungeonFloorData.REWARD_FLOOR_NO, 1, 2, -4 })
            Ints(f.Row(), floor < 0 ? 2 : 1, Math.Abs(floor), 100 + floor, 0, 0, 0, 0, floor + 1, 30, 0, 0, 0, 0, 0).Short(floor * 10).Int(90);
        // The dungeon table is version 14, so the extra columns are read.
        Start("ChallengeDungeon1_1\ten one\nChallengeDungeon1_2\ten msg\n", "challengeDungeonData", d, 14, "challengeDungeonFloorData", f, 2);

        ChallengeDungeonElement one = G.challengeDungeonData.Find(1), two = G.challengeDungeonData.Find(2);
        // Category byte 2 reads as SPECIAL. Dungeon 1 lists en and ko; dungeon 2 lists only ja and
        // keeps its name jp2.
        Assert.Equal(A("en one", "en msg", new Vector3(1, 2, 3), ChallengeDungeonElement.Category.SPECIAL, false, true, true, "jp2", false),
            A(one.dungeon_name, one.dispMessage, one.portal_pop_pos, one.category, one.show, one.isGuildOnly, one.isPermitLocale, two.dungeon_name, two.isPermitLocale));
        Assert.Null(G.challengeDungeonData.Find(3));

        var floors = G.challengeDungeonFloorData;
        var floor2 = floors.Find(1, 2);
        // Floor 2 of dungeon 1: field 102, a first destination that opens after 30 seconds, level
        // 20 and limit 90.
        Assert.Equal(A(102, 30, (short)20, 90), A(floor2.field_no, floor2.dest_floors[0].enable_sec, floor2.level, floor2.limit_time));
        Assert.NotNull(floors.Find(1, ChallengeDungeonFloorData.REWARD_FLOOR_NO));
        // Dungeon 2 only has floor 4.
        Assert.Null(floors.Find(2, 2));
        // A dungeon's floor list is sorted by floor and leaves out the reward floor, which Find(1,
        // REWARD_FLOOR_NO) still returns.
        Assert.Equal(new[] { 1, 2, 3 }, floors.Find(1).Select(e => e.floor_id));
        Assert.Empty(floors.Find(3));

        // Version 6 rows stop at the category: shown, every locale.
        var six = W();
        Dungeon(six, 6, 1, "");
        Dungeon(six, 6, 2, "", 4);
        // Assigning bytes loads the table, here as version 6 rows that end at the category.
        G.challengeDungeonData = new ChallengeDungeonData { bytes = six.ToBytes(0, 6) };
        one = G.challengeDungeonData.Find(1);
        // Version 6 gives shown, CREATOR consumption and every locale, and category byte 4 reads
        // as EVENT.
        Assert.Equal(A("fx1", true, ChallengeDungeonElement.ConsumeType.CREATOR, true, ChallengeDungeonElement.Category.EVENT),
            A(one.portal_effect_release, one.show, one.consumeType, one.isPermitLocale, G.challengeDungeonData.Find(2).category));
    }

    static void Battle(TableWriter w, int id, int type, string start, string end, string langs, string start12 = "", string end12 = "", int course = 1)
    {
        // Writes a technical battle row. Course and type are bytes, start and end are the version
        // 6 dates, and start12 and end12 are the version 12 dates.
        Ints(w.Row().Int(id).Utf8Len1("jp" + id).Byte(course).Byte(type).Short(3), 40, 600, 7, 1, 2, 3, 4, 50, 1)
            .Utf8Len1(start).Utf8Len1(end).Int(0).Utf8Len1(langs).Int(88).Byte(1).Utf8Len1("30+").Utf8Len1(start12).Utf8Len1(end12).Int(9).Byte(4).Utf8Len1("about" + id);
    }

    [Fact]
    public void TechnicalBattlesAndTheirRewardsLoadAtStart()
    {
        var b = W();
        // Battle 1 has two rows: course 1 from Jan 10 to Feb 1, and course 2 with no dates.
        Battle(b, 1, 1, "2024/1/10", "2024/2/1", "");
        Battle(b, 1, 1, "", "", "", "", "", 2);
        // A start with only a year and month reads as the first day of that month.
        Battle(b, 2, 1, "2020/5", "", "en");
        Battle(b, 3, 1, "", "", "ja");
        // Battle 4 has a version 12 start and an unparsable version 12 end.
        Battle(b, 4, 1, "", "", "", "2024/01/10 12:00:00", "oops");
        // Battle 5 is type 2 and ends on Mar 1.
        Battle(b, 5, 2, "", "", "", "", "2024/03/01 00:00:00");
        var rank = W();
        // Ranking bands for id 7 are ranks 1 to 1, 2 to 10 and 11 to 100, each with an item and a
        // count, followed by zeroes.
        Ints(Ints(rank.Row(), 7, 1, 1, 500, 1, 2, 10, 501, 2, 11, 100, 502, 3), new int[8]);
        var rw = W();
        // Clear rewards for id 7 sit at judges 60 and 120, each with up to four pairs of an item
        // int and a count byte.
        rw.Row().Int(7).Byte(1).Int(60).Int(901).Byte(1).Int(902).Byte(2).Int(0).Byte(0).Int(0).Byte(0);
        rw.Row().Int(7).Byte(2).Int(120).Int(903).Byte(5).Int(0).Byte(0).Int(0).Byte(0).Int(0).Byte(0);
        Start("TechnicalBattle2_1\ten two\nTechnicalBattle2_2\ten about\n", "technicalBattleData", b, 14, "technicalBattleRankingRewardData", rank, 0, "technicalBattleRewardData", rw, 1);

        var tb = G.technicalBattleData;
        TB first = tb.find(1), two = tb.find(2);
        Assert.Equal(A("jp1", "about1", new DateTime(2024, 1, 10), new DateTime(2024, 2, 1), new DateTime(2020, 5, 1), "en two", "en about"),
            A(first.name, first.description, first.start_date, first.end_date, two.start_date, two.name, two.description));
        // Out of its dates (the end is not in them) the first row gives way to the second.
        Assert.Same(first, tb.find(1, new DateTime(2024, 1, 31, 23, 59, 59)));
        Assert.Equal((byte)2, tb.find(1, new DateTime(2024, 2, 1)).course);
        // Battle 3, whose locale list is ja, gives null.
        Assert.Null(tb.find(3));
        // Version 12 dates replace the version 6 ones; an unparsable end closes the battle.
        Assert.Equal(new DateTime(2024, 1, 10, 12, 0, 0), tb.find(4).start_date);
        Assert.Null(tb.find(4, new DateTime(2024, 6, 1)));
        Func<TB.Type, DateTime, IEnumerable<int>> list = (type, at) => tb.GetList(TB.Course.Single, type, at).Select(e => e.id);
        // On Jan 20, the Rush list holds 1 and 2. Battle 4 has already closed, and battle 3 is not
        // found.
        Assert.Equal(new[] { 1, 2 }, list(TB.Type.Rush, new DateTime(2024, 1, 20)));
        Assert.Equal(new[] { 5 }, list(TB.Type.BossRush, new DateTime(2024, 2, 29)));
        // Mar 1 is battle 5's end, which falls outside its dates.
        Assert.Empty(list(TB.Type.BossRush, new DateTime(2024, 3, 1)));

        var r = G.technicalBattleRankingRewardData.find(7).rewardList[2];
        Assert.Equal(new[] { 11, 100, 502, 3 }, new[] { r.minRank, r.maxRank, r.itemId, r.itemCnt });

        var clear = G.technicalBattleRewardData.find(7);
        Assert.Equal(new[] { 60, 120, 902, 2 }, clear.Select(e => e.judge).Concat(new[] { clear[0].item[1], clear[0].item_num[1] }));
        // An id with no rows gives an empty array.
        Assert.Empty(G.technicalBattleRewardData.find(8));
        // Before version 1 three dropped ints come before the items.
        byte[] old = Ints(W().Row().Int(8).Byte(1), 60, -1, -1, -1, 904).Byte(3).Int(0).Byte(0).Int(0).Byte(0).Int(0).Byte(0).ToBytes(0, 0);
        G.technicalBattleRewardData.create(old, old.Length);
        Assert.Equal(904, G.technicalBattleRewardData.find(8)[0].item[0]);

        // A machine on another calendar reads the same dates.
        Archive.InCulture("th-TH", () => Start(null, "technicalBattleData", b, 14));
        Assert.Equal(new DateTime(2024, 1, 10, 12, 0, 0), G.technicalBattleData.find(4).start_date);
    }

    [Fact]
    public void UserRaidsByIdAtStart()
    {
        var w = W();
        // Rows for raids 1, 2 and 0, each with the same columns.
        foreach (int id in new[] { 1, 2, 0 })
        {
            Ints(w.Row().Int(id).Utf8Len1("jp" + id), 30, 600, 60, 500).Float(1).Float(2).Float(3).Float(4).Float(5).Float(6);
            Ints(w, 100, 200, 300, 1, 1, 11, 1, 2, 5, 12, 2, 6, 10, 13, 3, 14, 4).Float(90);
            Ints(Ints(Ints(w, new int[10]).Utf8Len1("fx"), 501, 502), new int[20]);
            // The last five ints are what use_chr_reward prints as 1:2:3:15*5.
            Ints(w, 1, 2, 3, 15, 5);
        }
        // Version 8; the translation renames raid 2 only.
        Start("UserRaids2_1\ten raid\n", "userRaidData", w, 8);

        var raid = G.userRaidData.find(1);
        Assert.Equal(A("jp1", 90f, "fx", 4, "1:2:3:15*5", "en raid"),
            A(raid.raid_name, raid.reward_rot, raid.portal_effect, raid.ranking_reward4.num, raid.use_chr_reward.ToString(), G.userRaidData.find(2).raid_name));
        Assert.Null(G.userRaidData.find(3));
        // Ids of 0 or less give none, even when a row carries one.
        Assert.Null(G.userRaidData.find(0));
    }

    static void Tournament(TableWriter w, int no, string start, string end, string finalStart, string finalEnd, int type)
    {
        // Tournament row: number, name, dates in yyyyMMdd form, five battle point rewards with
        // item 700 + i, and a type byte that sets IsTournament.
        w.Row().Int(no).Utf8Len1("jp" + no).Utf8Len1(start).Utf8Len1(end).Utf8Len2("entry").Utf8Len1(start).Utf8Len1(finalStart)
            .Int(1).Utf8Len2("q").Utf8Len1(finalEnd).Int(2).Utf8Len2("f").Short(50);
        for (int i = 0; i < 5; i++) w.Byte(i + 1).Byte(i + 2).Int(600 + i).Byte(1);
        for (int i = 0; i < 5; i++) w.Int(100 * i).Int(700 + i).Byte(2);
        w.Utf8Len1(finalStart).Utf8Len2("").Utf8Len2("").Utf8Len2("").Utf8Len2("").Utf8Len1("").Byte(type).Utf8Len1("").Int(10).Int(60);
    }

    [Fact]
    public void OfficialPvTournamentsRulesAndScheduleLoadAtStart()
    {
        var t = W();
        // Tournament 1 is type 3 and tournament 2 is type 1. Their final selections run Jan 5 to 7
        // and Jan 15 to 18.
        Tournament(t, 1, "20240101", "20240110", "20240105", "20240107", 3);
        Tournament(t, 2, "20240105", "20240120", "20240115", "20240118", 1);
        var r = W();
        foreach (int map in new[] { 300, 301 })
            r.Row().Int(5).Int(map).Utf8Len2("jp").Int(600).Byte(8).Byte(2).Utf8Len1("10").Utf8Len1("20").Short(3).Float(1).Float(2).Float(3).Float(4).Float(5).Float(map);
        var s = W();
        // Schedule for tournament 1: wait 15 and two games, each with a start and an end written
        // as yyyy/MM/dd-HH:mm.
        s.Row().Int(1).Int(15).Int(0).Int(0).Int(2).Utf8Len1("2024/01/05-10:00").Utf8Len1("2024/01/05-12:30").Utf8Len1("2024/01/06-10:00").Utf8Len1("2024/01/06-11:00");
        // OfficialPv2_4 supplies the final selection description of tournament 2.
        Start("OfficialPv2_1\ten two\nOfficialPv2_4\ten final\nOfficialPvRules5_1\ten rule\n", "officialPvData", t, 7, "officialPvRulesData", r, 2, "officialPvTournamentData", s, 0);

        var pv = G.officialPvData;
        OfficialPvElement one = pv.find(1), two = pv.find(2);
        Assert.Equal(A("jp1", new DateTime(2024, 1, 5), new DateTime(2024, 1, 7), true, true, 704, "en two", "en final", false),
            A(one.tournament_name, one.finalselection_start_date, one.finalselection_end_date, one.IsTournament, one.IsLimitSetting(),
                one.battle_point_rewards[4].reward_item_no, two.tournament_name, two.finalselection_description, two.IsTournament));
        Assert.Null(pv.find(3));

        Func<OfficialPvElement[], int[]> nos = a => a.Select(e => e.tournament_no).ToArray();
        // A tournament runs until the day after its end date.
        Assert.Equal(new[] { 1, 2 }, nos(pv.GetTournamentsBeingHeld(new DateTime(2024, 1, 11))));
        Assert.Equal(new[] { 2 }, nos(pv.GetTournamentsBeingHeld(new DateTime(2024, 1, 11, 0, 0, 1))));
        Assert.Equal(1, pv.GetTournamentBeingHeld(new DateTime(2024, 1, 6)).tournament_no);
        Assert.Null(pv.GetTournamentBeingHeld(new DateTime(2023, 12, 31)));
        // On Jan 7, the last final selection day of tournament 1, it is in its grace period. Its
        // icon period has not begun at noon that day and holds it on Jan 8.
        Assert.Equal(new[] { 1 }, nos(pv.GetTournamentsGracePeriod(new DateTime(2024, 1, 7))));
        Assert.Empty(pv.GetTournamentIconPeriod(new DateTime(2024, 1, 7, 12, 0, 0)));
        Assert.Equal(new[] { 1 }, nos(pv.GetTournamentIconPeriod(new DateTime(2024, 1, 8))));
        // No tournaments: no periods.
        Assert.Empty(new OfficialPvData().GetTournamentsGracePeriod(new DateTime(2024, 1, 7)));
        Assert.Empty(new OfficialPvData().GetTournamentIconPeriod(new DateTime(2024, 1, 8)));

        // The last row of a rule number wins.
        var rule = G.officialPvRulesData.find(5);
        // Rule 5 has rows for maps 300 and 301. The 301 row wins, and portal 2's z value is the
        // map number.
        Assert.Equal(A(301, "en rule", (short)3, new Vector3(1, 2, 3), new Vector3(4, 5, 301)),
            A(rule.mapNo, rule.description, rule.battle_number_possible, rule.portal1_pop_pos, rule.portal2_pop_pos));
        Assert.Null(G.officialPvRulesData.find(6));

        var plan = G.officialPvTournamentData.Find(1);
        Assert.Equal(A(15, 2, new DateTime(2024, 1, 5, 12, 30, 0), new DateTime(2024, 1, 6, 10, 0, 0)),
            A(plan.wait_time, plan.games_num, plan.tournament_dates[0].end_dates, plan.tournament_dates[1].start_dates));
        // Only tournament 1 has a schedule.
        Assert.Null(G.officialPvTournamentData.Find(2));

        // A machine with another date separator and calendar reads the same dates.
        Archive.InCulture("ar-SA", () =>
        {
            // Under ar-SA, whose default calendar is not Gregorian, both the dashed schedule dates
            // and the compact dates still read as Gregorian.
            Start(null, "officialPvData", t, 7, "officialPvTournamentData", s, 0);
            Assert.Equal(new DateTime(2024, 1, 5, 12, 30, 0), G.officialPvTournamentData.Find(1).tournament_dates[0].end_dates);
            Assert.Equal(new DateTime(2024, 1, 5), G.officialPvData.find(1).finalselection_start_date);
        });
    }

    [Fact]
    public void LeagueRewardsLoadAtStart()
    {
        var p = W();
        // Point rewards: ids 1 and 3 have mode byte 1 and id 2 has mode 2. Each row has need point
        // 10 * id, item 500 + id, count 1 and gain gp equal to the id.
        foreach (int id in new[] { 1, 2, 3 }) Ints(p.Row().Int(id).Byte(id == 2 ? 2 : 1), 10 * id, 500 + id, 1, id);
        var pv = W();
        // Rows for modes 1, 2 and 1, with the mode as the last byte. The WEEK lookup returns both
        // mode 1 rows, with item 601.
        foreach (int mode in new[] { 1, 2, 1 }) Ints(pv.Row(), mode * 10, mode * 20, 600 + mode, 1).Byte(mode);
        var lr = W();
        // League ranking rows use league byte 1 with ranking modes 1 and 2, ranks 1 to 10, three
        // item pairs, shop coin 50 and a gacha ticket count equal to the mode. One more row is all
        // zero with league byte 0.
        foreach (int mode in new[] { 1, 2 }) Ints(lr.Row().Byte(1).Byte(mode), 1, 10, 701, 1, 702, 2, 703, 3, 50, mode);
        Ints(lr.Row().Byte(0).Byte(1), new int[10]);
        Start(null, "leaguePointRewardData", p, 1, "leaguePvRankingRewardData", pv, 1, "leagueRankingRewardData", lr, 0);

        // The PVP lookup returns ids 1 and 3, the rows with mode byte 1.
        var pvp = G.leaguePointRewardData.findArray((byte)LeaguePointRewardElement.LEAGUE_MODE.PVP);
        Assert.Equal(new[] { 1, 3, 30, 503, 3 }, pvp.Select(e => e.reward_id).Concat(new[] { pvp[1].need_point, pvp[1].item_id, pvp[1].gain_gp }));
        Assert.Equal(new[] { 601, 601 }, G.leaguePvRankingRewardData.findArray((byte)LeaguePvRankingRewardElement.RANKING_MODE.WEEK).Select(e => e.reward_item_id));
        var total = G.leagueRankingRewardData.findArray(LR.LEAGUE_MODE.RANK, LR.RANKING_MODE.TOTAL).Single();
        Assert.Equal(new[] { 10, 3, 50, 1 }, new[] { total.reward_max_rank, total.reward_item3_num, total.shop_coin, total.gacha_ticket });
        Assert.Equal(2, G.leagueRankingRewardData.findArray(LR.LEAGUE_MODE.RANK, LR.RANKING_MODE.FEATURE)[0].gacha_ticket);
        // An empty table returns an empty array.
        Assert.Empty(new LeagueRankingRewardData().findArray(LR.LEAGUE_MODE.RANK, LR.RANKING_MODE.TOTAL));
    }

    [Fact]
    public void GachasAndLoginBonusesLoadAtStart()
    {
        var g = W();
        // Gachas 1, 42 and 3. Gacha 3 has shop no 6 and the others have 5, and the last byte is id
        // % 3.
        foreach (int id in new[] { 1, 42, 3 }) g.Row().Int(id).Utf8Len1("jp" + id).Int(10).Int(20).Short(30).Byte(10).Short(270).Utf8Len1("t" + id).Int(id == 3 ? 6 : 5).Bool(true).Byte(id % 3);
        var l = W();
        // Login days 1, 3, 2 and 3, each with point 100 * day and item 800 + day, then 1, 5 and 7.
        foreach (int day in new[] { 1, 3, 2, 3 }) Ints(l.Row().Short(day), 100 * day, 800 + day, 1, 5, 7);
        // For gacha 42, the zero-padded key GameGachas000042_1 wins over GameGachas42_1.
        Start("GameGachas000042_1\ten padded\nGameGachas42_1\ten plain\nGameGachas1_2\ten title\n", "gameGachasData", g, 1, "loginBonussData", l, 1);

        var one = G.gameGachasData.find(1);
        Assert.Equal(A("jp1", "en title", true, true, "en padded", true),
            A(one.name, one.title, one.petGachaFlg, one.isSendLocationGmMail, G.gameGachasData.find(42).name, G.gameGachasData.find(3).isSendLocationInvalid));
        Assert.Null(G.gameGachasData.find(4));
        // Shop 5 returns gachas 1 and 42 in table order.
        Assert.Equal(new[] { 1, 42 }, G.gameGachasData.FindShopNoElements(5).Select(e => e.id));

        var day2 = G.loginBonussData.find(2);
        Assert.Equal(new[] { 200, 802, 5, 7 }, new[] { day2.point, day2.item_no, day2.gain_shop_coin, day2.gain_gacha_ticket });
        Assert.Null(G.loginBonussData.find(4));
        // The last day is the largest; of two rows for it, the first.
        Assert.Same(G.loginBonussData.find(3), G.loginBonussData.getFinalDay());
        // An empty table has no final day.
        byte[] none = W().ToBytes();
        G.loginBonussData.create(none, none.Length);
        Assert.Null(G.loginBonussData.getFinalDay());
    }
}
