/*
 * Field tables are tested by writing rows with TableWriter, loading the bytes through
 * Archive.Start or a table's own create method, and checking the lookups on the shared
 * GlobalResources instance. Each helper writes one row in the column order its table reads.
 * ToBytes(0, n) stamps version n, and the version decides which trailing columns are read. Tests
 * that read G call Archive.Start first with only the tables they need. The portal test reloads
 * with an empty table and expects the earlier rows to be gone.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using FieldPlayerControllerInfo;

public class FieldsTests
{
    /// <summary>
    /// Shortcut to the shared singleton, so every test sees whatever the most recent Start call
    /// loaded.
    /// </summary>
    static GlobalResources G { get { return GlobalResources.GLOBAL_RESOURCES; } }

    // One FieldPortalData row of version 11.
    static void Portal(TableWriter w, int field, string effect, int toField, int toSpawn, string noRelease, int id, string name,
        string startDate = "", string startTime = "", string endDate = "", string endTime = "", string langs = "")
    {
        // The position is written as 1, 2, 3, which the lookup test reads back as a Vector3. The
        // two ints after the destination are the unlock quest ids that the version-4 test reads.
        // The last five strings are start date, start time, end date, end time and the language
        // list; all empty means no display window and no locale limit.
        w.Row().Int(field).Utf8Len1(effect).Float(1).Float(2).Float(3).Int(toField).Byte(toSpawn).Float(1.5f).Int(0).Int(0)
            .Utf8Len1(noRelease).Int(id).Float(0).Float(0).Float(0).Float(90).Utf8Len1(name).Float(2).Byte(0).Byte(1)
            .Utf8Len1(startDate).Utf8Len1(startTime).Utf8Len1(endDate).Utf8Len1(endTime).Utf8Len1(langs);
    }

    static byte[] Portals()
    {
        TableWriter w = new TableWriter();
        // Gate has a start date with a time and an end date with none, so its window should run
        // from 2020-01-02 10:30 to midnight on 2030-12-31.
        Portal(w, 1, "fx_a", 20, 2, "pe_portal_field", 100, "Gate", "2020/1/2", "10:30", "2030/12/31", "", "");
        // Door's main effect is a built-in pe_portal_ name and its no-release effect is fx_b. With
        // default and fx_a repeated by Hall, GetEffectNameArray should give fx_a and fx_b, each
        // once.
        Portal(w, 2, "pe_portal_entrance", 20, 2, "fx_b", 101, "Door", langs: "en,ko");
        Portal(w, 3, "fx_a", 30, 1, "", 102, "Hall");
        return w.ToBytes(0, 11);
    }

    static TableWriter Special(TableWriter w, int type, int field, string path, string typeName)
    {
        // Row layout: type, field id, a byte, height-map path, position 1,2,3, a float, then a
        // type name that FieldSpecialInfo statics such as SystemFieldLobyB are resolved by.
        w.Row().Int(type).Int(field).Byte(1).Utf8Len1(path).Float(1).Float(2).Float(3).Float(0).Utf8Len1(typeName);
        return w;
    }

    static TableWriter Camera(TableWriter w, int map, float distance, float run)
    {
        // Columns after the map id, traced through the assertion on map 7: distance, min 10, max
        // 60, run speed, distance min 3, distance max 30, angle 45.
        w.Row().Int(map).Float(distance).Float(10).Float(60).Float(run).Float(3).Float(30).Float(45);
        return w;
    }

    static TableWriter Effect(TableWriter w, string id, bool pvp, string lowAsset, bool sys, bool first)
    {
        // The effect path is built from the asset part, Prefab and the prefab name, so row a gives
        // Effects/Prefab/a_p. The low path uses the low asset and "low" the same way.
        w.Row().Utf8Len1(id).Utf8Len1("Effects").Utf8Len1(id + "_p").Bool(pvp).Utf8Len1(lowAsset).Utf8Len1("low").Bool(sys).Bool(first);
        return w;
    }

    /// <summary>
    /// Each inner array becomes one row of int columns.
    /// </summary>
    static TableWriter Ints(params int[][] rows)
    {
        TableWriter w = new TableWriter();
        foreach (int[] row in rows)
        {
            w.Row();
            foreach (int v in row) w.Int(v);
        }
        return w;
    }

    [Fact]
    public void PortalsLoadedAtStartAnswerLookups()
    {
        Archive.Start(new Dictionary<string, byte[]> { { "fieldPortalData", Portals() } }, 1);
        FieldPortalData data = G.fieldPortalData;

        // The first portal in file order wins a shared destination.
        Assert.Equal(100, data.FindFromDestination(20, 2).portal_id);
        Assert.Equal(102, data.FindFromDestination(30, 1).portal_id);
        // Both portals into field 20 use spawn 2, so spawn 1 there has no match.
        Assert.Null(data.FindFromDestination(20, 1));
        Assert.Equal(2, data.FindFromPortalId(101).field_no);
        Assert.Null(data.FindFromPortalId(999));
        Assert.Equal(new Vector3(1, 2, 3), data.elements[0].position);
        Assert.Equal("Gate", data.elements[0].disp_name);
        // Built-in portal effects and empty names are left out, each name once.
        Assert.Equal(new[] { "fx_a", "fx_b" }, data.GetEffectNameArray());

        FieldPortalElement limited = data.elements[0], open = data.elements[1];
        Assert.True(limited.isDispTimeLimit);
        Assert.Equal(new DateTime(2020, 1, 2, 10, 30, 0), limited.dispStartDate);
        Assert.Equal(new DateTime(2030, 12, 31), limited.dispEndDate);
        Assert.False(open.isDispTimeLimit);
        // Without a window the end date is a far-future year-9999 value, not DateTime.MinValue.
        Assert.Equal(9999, open.dispEndDate.Year);
        Assert.True(limited.isPermitLocale);
        // Under the default language Door's "en,ko" list excludes it, while Gate's empty list
        // allows it.
        Assert.False(open.isPermitLocale);

        // A table with no portals has no effect names.
        Archive.Start(new Dictionary<string, byte[]> { { "fieldPortalData", new TableWriter().ToBytes() } }, 1);
        Assert.Empty(G.fieldPortalData.GetEffectNameArray());
    }

    [Fact]
    public void PortalNamesAndLocalesFollowTheLanguage()
    {
        // The text line is a tab-separated key and value ending in a newline; it renames only
        // portal 100.
        Archive.Start(new Dictionary<string, byte[]> { { "fieldPortalData", Portals() } }, 1, SystemLanguage.English, "FieldPortals100_1\tGate EN\n");

        FieldPortalElement[] portals = G.fieldPortalData.elements;
        Assert.Equal("Gate EN", portals[0].disp_name);
        // No translation: the name in the table stays.
        Assert.Equal("Door", portals[1].disp_name);
        // English matches Door's "en,ko" list, unlike the default-language run above.
        Assert.True(portals[1].isPermitLocale);
    }

    [Fact]
    public void PortalVersionsAndBadDates()
    {
        // Version 4 stops after the portal id: later columns keep their defaults.
        TableWriter w = new TableWriter();
        // Version 4 row: field 1, effect, zero position, destination field 5 and spawn 1, a float,
        // unlock quests 7 and 8, an empty no-release effect and portal id 40.
        w.Row().Int(1).Utf8Len1("fx").Float(0).Float(0).Float(0).Int(5).Byte(1).Float(2).Int(7).Int(8).Utf8Len1("").Int(40);
        FieldPortalData data = new FieldPortalData();
        byte[] bytes = w.ToBytes(0, 4);
        data.create(bytes, bytes.Length);
        Assert.Equal(40, data.FindFromDestination(5, 1).portal_id);
        Assert.Equal(8, data.elements[0].unlock_quest_id2);
        // Columns absent at version 4 keep their defaults: minimap enabled and no display window.
        Assert.True(data.elements[0].is_minimap_enable);
        Assert.False(data.elements[0].isDispTimeLimit);

        w = new TableWriter();
        // Month 13 is expected to make create throw rather than skip the row.
        Portal(w, 1, "fx", 2, 1, "", 1, "x", "2020/13/1");
        bytes = w.ToBytes(0, 11);
        Assert.Throws<ArgumentOutOfRangeException>(() => data.create(bytes, bytes.Length));
    }

    [Fact]
    public void FieldSpecialsStatusAndCameraLoadedAtStart()
    {
        TableWriter specials = new TableWriter();
        Special(specials, 8, 500, "map/a", "SystemFieldLobyB");
        Special(specials, 8, 600, "map/b", "");
        // The assertions below pass only if type 8 is the boss-room type and type 13 the
        // reward-box type, since Find(box, 500) must miss the type-8 row at field 500.
        Special(specials, 13, 600, "", "SystemFieldQueDunReception");
        // Rows in order: map 7 (distance 5, run 6), map 8 (distance 9, run 7), then map 7 again
        // (distance 11, run 8).
        TableWriter cameras = Camera(Camera(Camera(new TableWriter(), 7, 5, 6), 8, 9, 7), 7, 11, 8);
        Archive.Start(new Dictionary<string, byte[]> {
            { "fieldSpecials", specials.ToBytes(0, 3) },
            { "fieldStatusData", Ints(new[] { 30 }, new[] { 31 }).ToBytes() },
            { "fixedCameraSettingsData", cameras.ToBytes(0, 3) } }, 1);

        var boss = FieldSpecialInfo.FieldSpecialType.FIELDSPECIAL_BOSSROOM_POS_FROM;
        var box = FieldSpecialInfo.FieldSpecialType.CHALLE_DUN_REWARD_BOX_CENTER_POS;
        Assert.Equal(500, FieldSpecials.Find(G.fieldSpecials, boss).Value.fieldId);
        Assert.Equal(600, FieldSpecials.Find(G.fieldSpecials, box, 600).Value.fieldId);
        Assert.Null(FieldSpecials.Find(G.fieldSpecials, box, 500));
        // Field 0 or an unknown field falls back to the height-map path; an empty path matches nothing.
        Assert.Equal(600, FieldSpecials.Find(G.fieldSpecials, boss, 0, "map/b").Value.fieldId);
        Assert.Equal(600, FieldSpecials.Find(G.fieldSpecials, boss, 999, "map/b").Value.fieldId);
        Assert.Null(FieldSpecials.Find(G.fieldSpecials, box, 0, ""));
        Assert.Equal(500, FieldSpecialInfo.SystemFieldLobyB.fieldId);
        Assert.Equal(new Vector3(1, 2, 3), FieldSpecialInfo.SystemFieldQueDunReception.pos);
        Assert.Equal(600, FieldSpecialInfo.SystemFieldQueDunReception.fieldId);

        Assert.True(G.fieldStatusData.IsAdjustStatusField(31));
        Assert.False(G.fieldStatusData.IsAdjustStatusField(32));

        FixedCameraSettingsData camera = G.fixedCameraSettingsData;
        Assert.True(camera.IsFixedCameraMap(8));
        Assert.False(camera.IsFixedCameraMap(9));
        // Every output starts at -1, so any value left unchanged shows up.
        float distance = -1, min = -1, max = -1, dMin = -1, dMax = -1, angle = -1;
        // A repeated map id: the last row wins.
        camera.GetFixedCameraSetting(7, ref distance, ref min, ref max, ref dMin, ref dMax, ref angle);
        Assert.Equal(new[] { 11f, 10, 60, 3, 30, 45 }, new[] { distance, min, max, dMin, dMax, angle });
        distance = -1;
        // Map 9 has no row, so the ref outputs are left untouched.
        camera.GetFixedCameraSetting(9, ref distance, ref min, ref max, ref dMin, ref dMax, ref angle);
        Assert.Equal(-1, distance);
        Assert.Equal(7, camera.GetPlayerRunSpeed(8));
        // Unlike the settings, the run speed for map 7 is taken from its first row (6), not the
        // last (8).
        Assert.Equal(6, camera.GetPlayerRunSpeed(7));
        // A map with no row gets the 4.9 default.
        Assert.Equal(4.9f, camera.GetPlayerRunSpeed(9));

        // Version 0 has no run speed column: 4.9.
        byte[] old = new TableWriter().Row().Int(3).Float(1).Float(2).Float(3).ToBytes(0, 0);
        // This reloads the same instance, so map 3 is the only row afterwards.
        camera.create(old, old.Length);
        Assert.Equal(4.9f, camera.GetPlayerRunSpeed(3));
    }

    [Fact]
    public void FieldObjectWindowQuestStateAndLongestRestriction()
    {
        // A fixed date keeps the window checks independent of the clock.
        DateTime now = new DateTime(2024, 6, 1);
        FieldObjectElement obj = new FieldObjectElement { start_date_time = now.AddDays(-1), end_date_time = now.AddDays(1) };
        Assert.True(obj.IsCelarTimeCondition(now));
        Assert.False(obj.IsCelarTimeCondition(now.AddDays(-2)));
        Assert.False(obj.IsCelarTimeCondition(now.AddDays(2)));
        Assert.False(obj.IsPastStartTime(now.AddDays(-2)));
        Assert.True(obj.IsPastEndTime(now.AddDays(2)));
        // An element with no dates set passes the time check.
        Assert.True(new FieldObjectElement().IsCelarTimeCondition(now));

        // With no quest set, any quest id and state pass.
        Assert.True(obj.IsClearQuestStateCondition(5, false));
        obj.quest_id = 5;
        obj.quest_state = (byte)FieldObjectElement.QuestState.kCleared;
        Assert.True(obj.IsClearQuestStateCondition(5, true));
        Assert.False(obj.IsClearQuestStateCondition(5, false));
        // A different quest id gives null, not false.
        Assert.Null(obj.IsClearQuestStateCondition(6, true));

        // The longest rest time is 0 with no dictionary, ignores the negative entry, and otherwise
        // takes the maximum: 4 over 2.5.
        ConditionInfo info = new ConditionInfo();
        Assert.Equal(0, info.longest_restrict_skill_rest_time);
        info.restrictSkill = new CompactDictionary<int, float>();
        info.restrictSkill[1] = -3;
        Assert.Equal(0, info.longest_restrict_skill_rest_time);
        info.restrictSkill[2] = 4;
        info.restrictSkill[3] = 2.5f;
        Assert.Equal(4, info.longest_restrict_skill_rest_time);
    }

    [Fact]
    public void TransportMyMapAndRecoveryInvalidLoadedAtStart()
    {
        TableWriter fields = new TableWriter();
        fields.Row().Int(10).Utf8Len1("Town").Row().Int(20).Utf8Len1("Tower");
        TableWriter transports = new TableWriter();
        // Columns used here: transport id, field number (resolved to a name through fieldData), a
        // third int, unlock quest 1, a fifth int, the group that FindAll matches, and cost_dp as a
        // short.
        transports.Row().Int(1).Int(20).Int(100).Int(0).Int(0).Int(1).Short(5)
            .Row().Int(2).Int(10).Int(50).Int(0).Int(0).Int(2).Short(0)
            .Row().Int(3).Int(10).Int(70).Int(4).Int(0).Int(1).Short(0);
        Archive.Start(new Dictionary<string, byte[]> {
            { "fieldData", fields.ToBytes() },
            { "mainTowerTransportData", transports.ToBytes(0, 3) },
            { "myMapFields", Ints(new[] { 1, 2, 300, 1, 50 }, new[] { 2, 3, 301, 0, 60 }, new[] { 1, 9, 9, 9, 9 }).ToBytes() },
            { "recoveryInvalidFieldData", Ints(new[] { 40 }).ToBytes() } }, 1);

        MainTowerTransportElement[] shop = G.mainTowerTransportData.FindAll(1);
        Assert.Equal(new[] { 1, 3 }, Array.ConvertAll(shop, e => e.transportId));
        Assert.Equal(new[] { "Tower", "Town" }, Array.ConvertAll(shop, e => e.name));
        Assert.Equal(5, shop[0].cost_dp);
        Assert.Equal(4, shop[1].unlock_quest_id1);
        Assert.Empty(G.mainTowerTransportData.FindAll(3));

        // The first row of a repeated number wins.
        Assert.Equal(300, G.myMapFields.find(1).fieldNo);
        Assert.Equal(60, G.myMapFields.find(2).cost);
        Assert.Null(G.myMapFields.find(3));

        Assert.NotNull(G.recoveryInvalidFieldData.find(40));
        Assert.Null(G.recoveryInvalidFieldData.find(41));
        // A table that was never created answers null.
        Assert.Null(new RecoveryInvalidFieldData().find(40));
    }

    [Fact]
    public void EffectsLoadedAtStartAnswerLookupsAndLists()
    {
        TableWriter w = new TableWriter();
        Effect(w, "a", true, "Low", true, true);
        // b is flagged system but not first-load; c has no flags and should appear in none of the
        // lists.
        Effect(w, "b", false, "", true, false);
        Effect(w, "c", false, "Low", false, false);
        Archive.Start(new Dictionary<string, byte[]> { { "effectData", w.ToBytes(0, 4) } }, 1);
        EffectData data = G.effectData;

        Assert.Equal("Effects/Prefab/a_p", data.find("a").effect_path);
        Assert.Equal("Low/Prefab/low", data.find("a").low_effect_path);
        // A missing low asset part leaves the low path empty.
        Assert.Equal(string.Empty, data.find("b").low_effect_path);
        Assert.Null(data.find(""));
        Assert.Null(data.find("x"));
        Assert.Equal(2, data.findIndex("c"));
        Assert.Equal(-1, data.findIndex("x"));
        Assert.Equal("b", data.findElement(1).effect_id);
        Assert.Null(data.findElement(-1));

        Assert.Equal(new[] { "a" }, data.GetNecessaryPvPEffects().ConvertAll(e => e.effect_id));
        Assert.Equal(new[] { "a", "b" }, data.GetSystemEffects().ConvertAll(e => e.effect_id));
        Assert.Equal(new[] { "a" }, data.GetFirstLoadElements().ConvertAll(e => e.effect_id));
        Assert.Equal(new[] { "b" }, data.GetAfterLoadElements().ConvertAll(e => e.effect_id));

        // A reload rebuilds the deferred list; version 3 rows are all preloaded.
        w = new TableWriter();
        // The version 3 row has no first-load column: id d, asset E, prefab d, not PvP, empty low
        // parts, system true.
        w.Row().Utf8Len1("d").Utf8Len1("E").Utf8Len1("d").Bool(false).Utf8Len1("").Utf8Len1("").Bool(true);
        byte[] bytes = w.ToBytes(0, 3);
        data.create(bytes, bytes.Length);
        // The reload must clear b from the deferred list it built on the first load.
        Assert.Empty(data.GetAfterLoadElements());
        Assert.Equal(new[] { "d" }, data.GetFirstLoadElements().ConvertAll(e => e.effect_id));
    }
}
