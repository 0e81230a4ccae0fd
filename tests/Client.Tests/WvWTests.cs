/*
 * Tests the WvW tables the client loads at start. Each test writes binary rows with TableWriter,
 * hands the bytes to Archive.Start under the table names, and reads the parsed tables back through
 * GlobalResources. Each row builder writes columns in the order its table expects. Where ToBytes
 * is given arguments, the second is the format version, and the builder's layout must match it.
 * Two checks repeat a load or a read under another culture, to show that numbers and dates do not
 * depend on the machine's settings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using MenuType = WvWControlObjectMenuElement.CONTROL_MENU_TYPE;

public class WvWTests
{
    /// <summary>
    /// The shared holder that Archive.Start fills with the parsed tables.
    /// </summary>
    static GlobalResources G { get { return GlobalResources.GLOBAL_RESOURCES; } }

    static TableWriter Rows(params Action<TableWriter>[] rows)
    {
        TableWriter w = new TableWriter();
        // Each builder writes into a fresh row, in order. With no builders the result is a table
        // with no rows, which the empty-table cases use.
        foreach (Action<TableWriter> row in rows) row(w.Row());
        return w;
    }

    // WvWFieldData, version 3.
    static Action<TableWriter> Field(int no, bool core, int lobbyTeam)
    {
        // The name is "f" plus the number, and the five middle ints are zero. The last two columns
        // are the core flag and the lobby team, which GetLobbyRoomFieldNo matches against.
        return w => w.Int(no).Utf8Len1("f" + no).Int(0).Int(0).Int(0).Int(0).Int(0).Bool(core).Int(lobbyTeam);
    }

    // WvWObjectData, version 5.
    static Action<TableWriter> Obj(int id, string use, int field, int mob, int red = 0, int blue = 0, int green = 0)
    {
        // The default mob number comes before four strings, which are read back as addAttr. Then
        // come the red, blue and green mob numbers, where 0 means none, and two flag bytes.
        return w => w.Int(id).Utf8Len1(use).Int(field).Float(1).Float(2).Float(3).Float(0).Int(0).Int(mob)
            .Utf8Len1("res").Utf8Len1("").Utf8Len1("").Utf8Len1("").Int(red).Int(blue).Int(green).Byte(1).Byte(0);
    }

    // WvWControlObjectMenuData, version 3: type, flags, six add slots, three unread strings, control id, id, texts.
    static Action<TableWriter> Menu(int control, MenuType type, params string[] add)
    {
        return w =>
        {
            // The three flags after the type byte are read back as enable_obelisk true and
            // enable_gatedef false.
            w.Byte((int)type).Bool(true).Bool(false).Bool(true);
            // Nine strings in all; slots past the given values are written empty.
            for (int i = 0; i < 9; i++) w.Utf8Len1(i < add.Length ? add[i] : "");
            w.Int(control).Int(1).Utf8Len1("name").Utf8Len1("explain").Utf8Len1("icon");
        };
    }

    static Action<TableWriter> Rank(int id, int condition)
    {
        // The fifth of the five ints is read back as CostCrystal, and the last column names the
        // rank this one follows.
        return w => w.Int(id).Int(1).Int(2).Int(3).Int(4).Int(5).Utf8Len1("r" + id).Int(condition);
    }

    static Action<TableWriter> Period(int id, int startDate, int endDate, int startTime, int endTime)
    {
        // Dates are written as yyyymmdd ints and times as hhmm ints, so 930 reads as 9:30.
        return w => w.Int(id).Int(startDate).Int(endDate).Int(startTime).Int(endTime);
    }

    static Action<TableWriter> Weapon(int id, int obj, float yUpper)
    {
        // The four ints after the object id hold the mob numbers, and the byte 4 is the weapon
        // skill table id. The first float varies per weapon, and the rotation-limit flags follow
        // from it. The last five floats are the camera settings.
        return w => w.Int(id).Int(obj).Int(100).Int(101).Int(102).Int(103).Byte(4)
            .Float(yUpper).Float(0).Float(1).Float(0).Float(0).Float(1).Int(0).Float(5).Float(9).Float(2).Float(3).Float(1);
    }

    static Action<TableWriter> SkillPage(int table, int team, int page, int firstSkill)
    {
        // Six skill ids per page, with only the first set, so each test can tell pages apart by
        // it.
        return w => w.Byte(table).Byte(team).Byte(page).Int(firstSkill).Int(0).Int(0).Int(0).Int(0).Int(0);
    }

    [Fact]
    public void FieldsObjectsAndForceObjectsLoadedAtStart()
    {
        // Field 2 is the lobby for team 3. Only obelisk 11 has per-force mob numbers. The first
        // force-object row belongs to object 2 with force 1, turned 90.
        Archive.Start(new Dictionary<string, byte[]> {
            { "wvwFieldData", Rows(Field(1, true, 0), Field(2, false, 3), Field(3, false, 0)).ToBytes(0, 3) },
            { "wvwObjectData", Rows(Obj(10, "Core", 1, 500), Obj(11, WvWObjectElement.Obelisk, 2, 501, 601, 602, 603),
                Obj(12, WvWObjectElement.Obelisk, 2, 502), Obj(13, WvWObjectElement.Obelisk, 3, 503)).ToBytes(0, 5) },
            { "wvwForceObjectData", Rows(w => w.Int(2).Int(1).Utf8Len1("flag").Float(1).Float(0).Float(2).Float(90),
                w => w.Int(3).Int(2).Utf8Len1("flag").Float(0).Float(0).Float(0).Float(0)).ToBytes() } }, 1);

        WvWFieldData fields = G.wvwFieldData;
        Assert.Equal("f2", fields.find(2).field_name);
        Assert.Null(fields.find(9));
        // Looks up the field whose lobby team is 3. No field has team 2, so that lookup gives 0.
        Assert.Equal(2, fields.GetLobbyRoomFieldNo(3));
        Assert.Equal(0, fields.GetLobbyRoomFieldNo(2));
        Assert.True(fields.IsLobbyField(2));
        Assert.False(fields.IsLobbyField(1));
        // Only a field marked as core counts, and an unknown field does not.
        Assert.True(fields.IsAffectedByCoreField(1));
        Assert.False(fields.IsAffectedByCoreField(2));
        Assert.False(fields.IsAffectedByCoreField(9));

        WvWObjectData objects = G.wvwObjectData;
        Assert.True(objects.FindByID(10).isCoreObject);
        Assert.Null(objects.FindByID(99));
        // Any of an object's mob numbers, default or per force, finds it.
        Assert.Equal(11, objects.FindByMobNo(602).id);
        Assert.Equal(12, objects.FindByMobNo(502).id);
        Assert.Null(objects.FindByMobNo(999));
        Assert.True(objects.IsWvWMobObject(603));
        Assert.False(objects.IsWvWMobObject(999));
        // The first obelisk of the field; none on a field with only a core.
        Assert.Equal(11, objects.FindObeliskByFieldID(2).id);
        Assert.Null(objects.FindObeliskByFieldID(1));
        Assert.Equal(new List<int> { 11, 12, 13 }, objects.GetObelisks().ConvertAll(o => o.id));
        WvWObjectElement obelisk = objects.FindByID(11);
        // Blue gives 602, and an unknown force falls back to the default, 501.
        Assert.Equal(602, obelisk.GetMobNoOrDefault(WvWForceType.BLUE));
        Assert.Equal(501, obelisk.GetMobNoOrDefault((WvWForceType)9));
        // A force without its own mob number takes the default.
        Assert.Equal(502, objects.FindByID(12).GetMobNoOrDefault(WvWForceType.RED));
        Assert.True(obelisk.isOccupyObject && obelisk.stationaryFlg && !obelisk.passFlg);
        // The four strings come back in file order.
        Assert.Equal(new List<string> { "res", "", "", "" }, obelisk.addAttr);

        WvWForceObjectElement[] force = G.wvwForceObjectData.FindAll(2);
        Assert.Single(force);
        Assert.Equal(1, force[0].force_type);
        // A turn of 90 about the vertical axis points forward along +x.
        Vector3 turned = force[0].rotation * Vector3.forward;
        Assert.Equal(1f, turned.x, 4);
        Assert.Equal(0f, turned.z, 4);
        // An unknown object gives an empty array, while a table that was never loaded gives null.
        Assert.Empty(G.wvwForceObjectData.FindAll(9));
        Assert.Null(new WvWForceObjectData().FindAll(2));
    }

    [Fact]
    public void ControlMenusLoadedAtStartParseTheirValuesByType()
    {
        Archive.Start(new Dictionary<string, byte[]> { { "wvwControlObjectMenuData", Rows(
            Menu(1, MenuType.HEAL, "2.5", "0.1"),
            Menu(1, MenuType.ADD_MHP, "100", "60", "200", "x", "300", "180"),
            Menu(1, MenuType.CHARGE, "1", "50", "30"),
            Menu(2, MenuType.ADD_DEF_MDEF_LV2, "7", "8", "9"),
            Menu(2, MenuType.SP_SUMMON_LV3, "20", "2", "5"),
            Menu(2, MenuType.MOVE, "44"),
            Menu(2, MenuType.CREATE_WEAPON, "31", "32", "33"),
            Menu(3, MenuType.PASS, "1", "2")).ToBytes(0, 3) } }, 1);
        WvWControlObjectMenuData menus = G.wvwControlObjectMenuData;

        // The types come back in file order, and a control with no menus gives an empty list.
        Assert.Equal(new List<byte> { 1, 2, 3 }, menus.findMenuList(1).ConvertAll(m => m.type));
        Assert.Empty(menus.findMenuList(9));
        // MOVE exists, but only under control 2.
        Assert.Null(menus.find(1, MenuType.MOVE));

        WvWControlObjectMenuElement heal = menus.find(1, MenuType.HEAL);
        Assert.True(heal.isHealMenu && heal.enable_obelisk && !heal.enable_gatedef);
        Assert.Equal("name", heal.skill_name);
        // Truncated: 10 * 2.5 * (1 + 2 * 0.1) = 30, 3 * 2.5 = 7.5 -> 7.
        Assert.Equal(30, heal.HealInfo.GetHealPoint(2, 10));
        Assert.Equal(7, heal.HealInfo.GetHealPoint(0, 3));

        // ADD_MHP reads its six slots as (add_max, occupy_time) pairs, and the non-numeric "x"
        // becomes 0.
        AddStatusInfo[] mhp = menus.find(1, MenuType.ADD_MHP).add_info;
        Assert.Equal(new[] { 100, 60, 200, 0, 300, 180 }, new[] { mhp[0].add_max, mhp[0].occupy_time, mhp[1].add_max, mhp[1].occupy_time, mhp[2].add_max, mhp[2].occupy_time });
        WvWControlObjectMenuElement charge = menus.find(1, MenuType.CHARGE);
        // CHARGE reads min, max and interval. The boost reads cost, occupy time and amount. The
        // summon reads cost, rule and option.
        Assert.Equal(new[] { 1, 50, 30 }, new[] { charge.charge_min, charge.charge_max, charge.charge_interval });
        WvWControlObjectMenuElement boost = menus.find(2, MenuType.ADD_DEF_MDEF_LV2);
        Assert.Equal(new[] { 7, 8, 9 }, new[] { boost.add_defmdef_need_cost, boost.add_defmdef_occupy_time, boost.add_defmdef_num });
        WvWControlObjectMenuElement summon = menus.find(2, MenuType.SP_SUMMON_LV3);
        Assert.Equal(new[] { 20, 2, 5 }, new[] { summon.summon_need_cost, summon.summon_rule, summon.summon_rule_option });
        // MOVE uses its first slot as the move id. CREATE_WEAPON reads object id, weapon id and
        // cost.
        Assert.Equal(44, menus.find(2, MenuType.MOVE).WvWMoveId);
        WvWControlObjectMenuElement create = menus.find(2, MenuType.CREATE_WEAPON);
        Assert.Equal(new[] { 31, 32, 33 }, new[] { create.createWeaponObjID, create.createWeaponID, create.summon_need_cost });
        // Types without values ignore the slots.
        WvWControlObjectMenuElement pass = menus.find(3, MenuType.PASS);
        Assert.Equal(0, pass.add_info[0].add_max + pass.charge_min + pass.summon_need_cost);
        Assert.Null(pass.HealInfo);

        // A machine whose decimal mark is a comma reads the same rates.
        Archive.InCulture("de-DE", () => Archive.Start(new Dictionary<string, byte[]> { { "wvwControlObjectMenuData", Rows(Menu(1, MenuType.HEAL, "2.5", "0.1")).ToBytes(0, 3) } }, 1));
        Assert.Equal(30, G.wvwControlObjectMenuData.find(1, MenuType.HEAL).HealInfo.GetHealPoint(2, 10));
    }

    [Fact]
    public void RanksAndTimeTableLoadedAtStart()
    {
        // Ranks are written out of id order. Two ranks, 3 and 4, both name rank 2 as their
        // condition. The second period has an end time of 0.
        Archive.Start(new Dictionary<string, byte[]> {
            { "wvwRankData", Rows(Rank(3, 2), Rank(1, 0), Rank(2, 1), Rank(4, 2)).ToBytes(0, 3) },
            { "wvwTimeTableData", Rows(Period(1, 20240301, 20240302, 1200, 1800),
                Period(2, 20240101, 20240102, 930, 0), Period(3, 20240201, 20240202, 0, 0)).ToBytes(0, 1) } }, 1);

        WvWRankData ranks = G.wvwRankData;
        // Elements come back sorted by id, and rank 1 is the default.
        Assert.Equal(new[] { 1, 2, 3, 4 }, Array.ConvertAll(ranks.Elements, r => r.RankId));
        Assert.Equal(1, ranks.DefaultElement.RankId);
        Assert.True(ranks.IsDefault(1));
        Assert.Equal(new[] { 2, 3, 4 }, Array.ConvertAll(ranks.GetElementsExceptDetault(), r => r.RankId));
        Assert.Equal("r3", ranks.GetOrDefault(3).Name);
        Assert.Equal(5, ranks.GetOrDefault(3).CostCrystal);
        // An unknown id gives null rather than the default.
        Assert.Null(ranks.GetOrDefault(9));
        Assert.False(ranks.IsExist(9));
        // The first rank that names it as its condition.
        Assert.Equal(3, ranks.GetNextRank(2));
        // Nothing names rank 4, so the result is -1. A table that was never loaded has no default.
        Assert.Equal(-1, ranks.GetNextRank(4));
        Assert.Null(new WvWRankData().DefaultElement);

        WvWTimeTableData table = G.wvwTimeTableData;
        // The start combines the period's date with 930, giving 9:30.
        Assert.Equal(new DateTime(2024, 1, 1, 9, 30, 0), table.Find(2).StartDate);
        // A machine on another calendar reads the same schedule.
        Archive.InCulture("th-TH", () => Assert.Equal(new DateTime(2024, 1, 1, 9, 30, 0), table.Find(2).StartDate));
        // Noon on period 2's first day falls inside it.
        Assert.Equal(2, table.FindPeriod(new DateTime(2024, 1, 1, 12, 0, 0)).id);
        // Both ends are outside the period.
        Assert.Null(table.FindPeriod(new DateTime(2024, 1, 1, 9, 30, 0)));
        Assert.Null(table.FindPeriod(new DateTime(2024, 3, 2, 18, 0, 0)));
        // The next period is the earliest start after the time, whatever the file order.
        Assert.Equal(3, table.FindPeriodNext(new DateTime(2024, 1, 5)).id);
        // At the exact start of period 3 that period is skipped, so period 1 comes next. Once the
        // last period has started, nothing follows.
        Assert.Equal(1, table.FindPeriodNext(new DateTime(2024, 2, 1)).id);
        Assert.Null(table.FindPeriodNext(new DateTime(2024, 3, 1, 12, 0, 0)));

        // Version 0 has no times of day: the period runs from midnight to midnight.
        byte[] old = Rows(w => w.Int(5).Int(20240401).Int(20240402)).ToBytes(0, 0);
        // Loads the version-0 rows directly into the already loaded table, after which id 5 can be
        // found.
        table.create(old, old.Length);
        Assert.Equal(new DateTime(2024, 4, 2), table.Find(5).EndDate);

        // A rank table with no rows is empty, and the tables after it still load.
        Archive.Start(new Dictionary<string, byte[]> { { "wvwRankData", Rows().ToBytes(0, 3) },
            { "wvwTimeTableData", Rows(Period(1, 20240301, 20240302, 1200, 1800)).ToBytes(0, 1) } }, 1);
        Assert.True(G.wvwRankData.Empty);
        Assert.Equal(1, G.wvwTimeTableData.Find(1).id);
    }

    [Fact]
    public void TransportWeaponsAndSkillPagesLoadedAtStart()
    {
        // Field 1 has two routes, to fields 2 and 3, with costs 10 and 20. Weapon 8 uses skill
        // table 4. Table 4 holds pages 2 and 0 for team 1 and page 1 for team 2, in that file
        // order.
        Archive.Start(new Dictionary<string, byte[]> {
            { "wvwTransportData", Rows(w => w.Int(1).Int(2).Int(1).Int(10).Bool(true), w => w.Int(1).Int(3).Int(2).Int(20).Bool(false),
                w => w.Int(2).Int(1).Int(1).Int(5).Bool(true)).ToBytes(0, 2) },
            { "wvwWeaponData", Rows(Weapon(7, 70, 0), Weapon(8, 80, 45)).ToBytes() },
            { "wvwWeaponSkillTableData", Rows(SkillPage(4, 1, 2, 12), SkillPage(4, 1, 0, 10), SkillPage(4, 2, 1, 21),
                SkillPage(5, 1, 0, 50)).ToBytes() } }, 1);

        // Only routes from field 1 come back, in file order.
        WvWTransportElement[] routes = G.wvwTransportData.find_list(1);
        Assert.Equal(new[] { 2, 3 }, Array.ConvertAll(routes, r => r.trans_field));
        Assert.True(routes[0].transport_menu_enable);
        Assert.Equal(20, routes[1].cost);
        Assert.Empty(G.wvwTransportData.find_list(9));

        WvWWeaponElement weapon = G.wvwWeaponData.FindUniqueID(8);
        Assert.Equal(80, weapon.wvwObjID);
        // Looking up by the weapon's id and by its object id gives the same element.
        Assert.Same(weapon, G.wvwWeaponData.FindWvWObjID(80));
        Assert.Null(G.wvwWeaponData.FindUniqueID(9));
        Assert.Equal(4, weapon.weaponSkillTableId);
        Assert.Equal(new[] { 5f, 9, 2, 3, 1 }, new[] { weapon.defaultCameraDistance, weapon.maxCameraDistance, weapon.minCameraDistance, weapon.maxCameraHegiht, weapon.minCameraHegiht });
        // Teams 1-3 pick their mob number; any other team gets red's.
        Assert.Equal(new[] { 101, 102, 103, 101 }, new[] { weapon.GetMobNo(1), weapon.GetMobNo(2), weapon.GetMobNo(3), weapon.GetMobNo(0) });
        // Weapon 8, with 45, and weapon 7, with 0, differ in which rotation limit applies.
        Assert.True(weapon.isRotateXLimit);
        Assert.False(weapon.isRotateYLimit);
        Assert.True(G.wvwWeaponData.FindUniqueID(7).isRotateYLimit);

        WvWWeaponSkillTableData skills = G.wvwWeaponSkillTableData;
        // By default pages are sorted by page number across every team the filter accepts; passing
        // false keeps file order.
        Assert.Equal(new List<int> { 10, 12 }, skills.FindTableList(4, team => team == 1).ConvertAll(p => p.skillIDList[0]));
        Assert.Equal(new List<int> { 10, 21, 12 }, skills.FindTableList(4, team => team != 0).ConvertAll(p => p.skillIDList[0]));
        Assert.Equal(new List<int> { 12, 10 }, skills.FindTableList(4, team => team == 1, false).ConvertAll(p => p.skillIDList[0]));
        // An unknown table gives an empty list, and each page carries six skill ids.
        Assert.Empty(skills.FindTableList(6, team => true));
        Assert.Equal(6, skills.FindTableList(5, team => true)[0].skillIDList.Count);

        // A table with no routes has none to give.
        Archive.Start(new Dictionary<string, byte[]> { { "wvwTransportData", Rows().ToBytes(0, 2) } }, 1);
        Assert.Empty(G.wvwTransportData.find_list(1));
    }
}
