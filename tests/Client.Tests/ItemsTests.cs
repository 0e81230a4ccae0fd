/*
 * Tests the client's item, recipe, job and custom NPC tables. Each test writes binary rows with
 * TableWriter, loads them through CharactersTests.Start into a GlobalResources, and asserts what
 * the lookups return. The helpers Item, Recipe, Book, Job and Npc write every column in the order
 * the loader reads it, so each chained writer call is one column; adding or dropping a call shifts
 * every column after it. ItemTables gives a base set of tables that the item, side-table and NPC
 * tests reuse and extend. Texts come from StringTable.SetTexts after start, and the expected
 * strings combine stored text with those entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using U = AvatarDisplayUtil;

public class ItemsTests
{
    /// <summary>
    /// Writes one itemData row and fills only the columns the tests read, leaving the rest zero or
    /// empty. A model starting with "_" goes into two consecutive columns, once with an "m" prefix
    /// and once with an "f" prefix. For example, "_cp_0006_cap1" becomes "m_cp_0006_cap1" and
    /// "f_cp_0006_cap1", and the NPC test expects the "f" one as a head part.
    /// </summary>
    static TableWriter Item(TableWriter w, int no, int kind, int sub, string model = "", bool dual = false, int general1 = 0, int random = 0, bool astra = false)
    {
        // Row() opens a new row; no, name and description come before the kind and sub-kind bytes,
        // which the weapon and slot assertions depend on.
        w.Row().Int(no).Utf8Len2("").Utf8Len1("item" + no).Utf8Len2("desc").Utf8Len1("").Byte(kind).Byte(sub);
        for (int i = 0; i < 10; i++) w.Byte(0);
        w.Short(0).Int(0).Int(0);
        for (int i = 0; i < 15; i++) w.Short(0);
        // The named parameters land in fixed positions in this chain: general1 after the four
        // floats, dual after the Short, and random and astra near the end. Every row ends with the
        // same Int(7).
        return w.Byte(1).Bool(true).Byte(0).Utf8Len1("").Utf8Len1(model.StartsWith("_") ? "m" + model : model).Utf8Len1(model.StartsWith("_") ? "f" + model : model).Utf8Len1("").Byte(0).Bool(false).Int(0).Short(0)
            .Float(0).Float(0).Float(0).Float(0).Int(general1).Int(0).Int(0).Utf8Len1("").Float(0).Short(0).Bool(dual)
            .Utf8Len1("").Utf8Len1("").Utf8Len1("").Int(0).Bool(false).Bool(false).Byte(0).Int(random).Bool(astra).Bool(false).Int(7);
    }

    /// <summary>
    /// Item 100 is the only row with dual, a random value of 5 and astra set. Items 300 and 303
    /// carry general1 values of 9 and 99; 9 matches the slotBuffData row and 99 matches none.
    /// </summary>
    static byte[] Items()
    {
        TableWriter w = new TableWriter();
        Item(w, 100, 2, 2, "w_sw_0005", true, 0, 5, true);
        Item(w, 101, 2, 2, "w_sw_0006");
        Item(w, 102, 2, 8);
        Item(w, 103, 6, 1);
        Item(w, 200, 3, 1, "_cp_0006_cap1");
        Item(w, 300, 1, 50, "", false, 9);
        Item(w, 301, 1, 25);
        Item(w, 302, 1, 23);
        Item(w, 303, 1, 45, "", false, 99);
        return Item(w, 400, 4, 70).ToBytes();
    }

    /// <summary>
    /// The base tables. weaponCategoryData has rows 5 and 2, which the fallback and left-hand
    /// category checks rely on. itemElementFixEquipData ties item 100 to buff 7. buffExData gives
    /// buff 7 two effects and buff 8 one.
    /// </summary>
    static Dictionary<string, byte[]> ItemTables()
    {
        return new Dictionary<string, byte[]> {
            { "itemData", Items() },
            { "weaponCategoryData", new TableWriter().Row().Byte(5).Row().Byte(2).ToBytes() },
            { "slotBuffData", new TableWriter().Row().Int(9).Bool(false).Bool(false).ToBytes() },
            { "constData", StartTests.ConstTable(new[] { "WeightLimitBase", "100" }, new[] { "WeightExtendMax", "50" }, new[] { "GarageLimitExtendMax", "3" }) },
            { "itemElementFixEquipData", new TableWriter().Row().Int(100).Short(7).ToBytes() },
            { "buffExData", new TableWriter().Row().Int(7).Byte(1).Int(12).Int(0).Bool(false).Utf8Len1("")
                .Row().Int(7).Byte(17).Int(30).Int(0).Bool(false).Utf8Len1("").Row().Int(8).Byte(18).Int(1).Int(0).Bool(false).Utf8Len1("").ToBytes() } };
    }

    [Fact]
    public void ItemRowsAnswerKindsDescriptionsAndWeaponRules()
    {
        // Start loads every table in the dictionary before SetTexts supplies the UI text keys that
        // the descriptions append.
        GlobalResources g = CharactersTests.Start(ItemTables());
        StringTable.SetTexts(null, "ItemDataUI1\t[A]\nItemDataUI4\t[R]\nSlotBuffDataUI2\t[once]\nSlotBuffDataUI3\t[nocase]\nItemDataUI2\tmax{0}\nItemDataUI3\tcap{0}");
        ItemElement sword = g.itemData.find(100);

        // Item 100 was written with kind 2, sub 2 and dual set, so it must count as a one-handed,
        // dual-equippable melee sword.
        Assert.True(sword.isSword && sword.isMeleeWeapon && sword.isEquipItem && sword.dualEquip);
        Assert.False(sword.isTwoHandWeapon || sword.isTop || sword.isAvatar);
        Assert.Equal(7, sword.recyclePoint);
        Assert.True(g.itemData.find(102).isTwoHandWeapon && g.itemData.find(102).isMagRangeWeapon);
        Assert.True(g.itemData.find(103).isShortSword && g.itemData.find(103).isAvatarWeapon);
        Assert.True(g.itemData.find(200).isHead && !g.itemData.find(200).isShortSword);
        Assert.True(g.itemData.find(400).isFurniture);
        // An item number with no row returns null rather than throwing.
        Assert.Null(g.itemData.find(1));

        // Reading the description a second time gives the same string, so the appended suffixes
        // are not added again on each read.
        Assert.Equal("desc[A][R]", sword.jpDescription);
        Assert.Equal("desc[A][R]", sword.jpDescription);
        // Item 300's general1 of 9 finds the slotBuffData row, and both slot-buff texts are
        // appended; item 303's 99 finds none, so its description stays plain.
        Assert.Equal("desc[once][nocase]", g.itemData.find(300).jpDescription);
        Assert.Equal("descmax150", g.itemData.find(301).jpDescription);
        Assert.Equal("desccap43", g.itemData.find(302).jpDescription);
        Assert.Equal("desc", g.itemData.find(303).jpDescription);

        // Element-fix trial: buff 7's first effect value is the element (12: water, second tier).
        Assert.True(sword.IsElementFixEquip());
        Assert.Equal((ElementType)12, sword.GetElementFixEquipElement().GetElementType());
        Assert.True(sword.IsSameGroupElementFixEquip(ElementType.Water1));
        Assert.False(sword.IsSameGroupElementFixEquip(ElementType.Fire1));
        Assert.Equal("element_f_2", sword.GetFixElementIconPath());
        // Item 101 has no itemElementFixEquipData row, so its icon path is empty and no element
        // group matches, not even Unattributed1.
        Assert.Equal("", g.itemData.find(101).GetFixElementIconPath());
        Assert.False(g.itemData.find(101).IsSameGroupElementFixEquip(ElementType.Unattributed1));

        // Item 102 gives its sub-kind 8. An unknown item 999 gives 5, the value of the first
        // weaponCategoryData row, while the left-hand lookup for 999 gives 0.
        Assert.Equal(8, ItemUtil.GetWeaponCategory(102));
        Assert.Equal(5, ItemUtil.GetWeaponCategory(999));
        Assert.Equal(new byte[] { 2, 0 }, new[] { ItemUtil.GetLeftWeaponCategory(101), ItemUtil.GetLeftWeaponCategory(999) });
        Assert.True(ItemUtil.IsTwoHandWeapon(8));
        Assert.False(ItemUtil.IsTwoHandWeapon(2));
        // Order matters: 100 then 101 gives 2 because item 100 allows dual equip. The reverse
        // gives 0 because 101 does not. A two-handed partner (102) gives 6, and a non-weapon (200)
        // gives 0.
        Assert.Equal(2, ItemUtil.GetDualType(100, 101));
        Assert.Equal(0, ItemUtil.GetDualType(101, 100));
        Assert.Equal(6, ItemUtil.GetDualType(100, 102));
        Assert.Equal(0, ItemUtil.GetDualType(100, 200));
    }

    /// <summary>
    /// Writes one clientRecipesData row. Each material is an Int item number followed by a Byte(1)
    /// count, then five zeroed groups follow. Every call here passes five materials, so the rows
    /// stay the same width.
    /// </summary>
    static TableWriter Recipe(TableWriter w, int no, int skill, string category, int type, string start, string end, params int[] mats)
    {
        w.Row().Int(no).Utf8Len1("r" + no).Utf8Len1("").Int(skill);
        foreach (int m in mats) w.Int(m).Byte(1);
        for (int j = 0; j < 5; j++) w.Int(0).Byte(0).Byte(0).Float(0);
        for (int j = 0; j < 2; j++) w.Utf8Len1("").Float(0).Float(0).Utf8Len1("").Float(0);
        w.Utf8Len1(category).Int(0).Byte(0).Byte(0).Byte(0).Byte(0).Byte(0).Byte(0).Byte(0).Int(0).Byte(0).Int(0).Byte(type);
        // The start and end dates are stored as text; the tests pass empty strings and an
        // unparsable "bad" to cover open and broken periods.
        return w.Short(0).Short(0).Bool(false).Utf8Len1("").Utf8Len1(start).Utf8Len1(end).Bool(false);
    }

    /// <summary>
    /// Writes a collectBookItemData row whose Short is the category code that the cat1_name and
    /// cat2_name lookups resolve.
    /// </summary>
    static TableWriter Book(TableWriter w, int id, int category)
    {
        return w.Row().Int(id).Byte(0).Byte(0).Utf8Len1("").Int(0).Int(0).Int(0).Int(0).Int(0).Utf8Len1("").Utf8Len1("").Short(category).Utf8Len2("");
    }

    [Fact]
    public void ItemSideTablesAnswerLookups()
    {
        TableWriter sets = new TableWriter();
        // Each set is an id followed by up to seven item numbers, with missing slots padded as 0.
        // Item 11 appears in both sets, and twice in set 1.
        foreach (int[] s in new[] { new[] { 1, 10, 11, 11 }, new[] { 2, 12, 11, 0 } })
        {
            sets.Row().Int(s[0]).Utf8Len1("set" + s[0]);
            for (int i = 1; i <= 7; i++) sets.Int(i < s.Length ? s[i] : 0);
        }
        TableWriter recipes = new TableWriter();
        // Recipe 1 lists material 7 twice, which the duplicate check finds, and it has a closed
        // date range in 2020.
        Recipe(recipes, 1, 0, "smith", 3, "2020/01/01 00:00:00", "2020/12/31 23:59:59", 50, 7, 7, 9, 0);
        Recipe(recipes, 2, 5, "magic", 3, "", "bad", 50, 1, 2, 3, 4);
        Recipe(recipes, 3, 0, "smith", 1, "", "", 50, 1, 2, 3, 4);
        Dictionary<string, byte[]> tables = ItemTables();
        // Both arousal rows belong to item 500; FindFromItem returns the first one, whose type is
        // 3.
        tables["itemArousalsData"] = new TableWriter().Row().Int(500).Short(3).Byte(2).Row().Int(500).Short(4).Byte(5).ToBytes();
        tables["itemAvatarSetsData"] = sets.ToBytes();
        // find(CLOTH, 10, 1) is expected to match the second row (use item 601), and no row
        // matches WEAPON with 10 and 2.
        tables["itemBuildupData"] = new TableWriter().Row().Byte(2).Byte(10).Byte(1).Short(5).Float(0.5f).Float(100f).Int(600).Byte(2)
            .Row().Byte(3).Byte(10).Byte(1).Short(6).Float(0.7f).Float(90f).Int(601).Byte(1).ToBytes();
        // Rows 1 and 2 belong to group 7 and row 3 to group 8, so FindAll(7) yields two entries.
        tables["itemExchangeCategoryData"] = new TableWriter().Row().Int(1).Utf8Len1("t1").Utf8Len1("c1").Int(7)
            .Row().Int(2).Utf8Len1("t2").Utf8Len1("c2").Int(7).Row().Int(3).Utf8Len1("t3").Utf8Len1("c3").Int(8).ToBytes();
        // find(1, false) returns the row whose id is 2. The match uses the two byte columns, not
        // the leading Int.
        tables["buffIconData"] = new TableWriter().Row().Int(1).Byte(1).Byte(1).Utf8Len1("str_up").Row().Int(2).Byte(1).Byte(0).Utf8Len1("str_down").ToBytes();
        tables["elementData"] = new TableWriter().Row().Byte(1).Byte(2).Float(1.5f).Float(1f).Row().Byte(1).Byte(3).Float(0.5f).Float(1f).ToBytes();
        tables["collectBookItemData"] = Book(Book(Book(new TableWriter(), 1, 4002), 2, 1005), 3, 9009).ToBytes();
        tables["clientRecipesData"] = recipes.ToBytes();
        GlobalResources g = CharactersTests.Start(tables);
        // Category 1 has both a zero-padded key and a plain key, and the padded "Padded" text wins
        // over "Plain". Entries with no matching key keep their stored names, such as "c1" and
        // "t2".
        StringTable.SetTexts("ItemExchangeCategory000000001_1\tPadded\nItemExchangeCategory1_1\tPlain\nItemExchangeCategory2_2\tCat2",
            "StatusMainUI12\tSTR\nMypageUI37\tJEXP\nMypageUI15\tDrop {0}\nCollectBookUI17\tMain4\nCollectBookUI13\tSub42\nCollectBookUI15\tMain1\nItemDetailUI16\tSub5");

        Assert.Equal(3, g.itemArousalsData.FindFromItem(500).type);
        Assert.Null(g.itemArousalsData.FindFromItem(501));
        Assert.Equal("set1", g.itemAvatarSetsData.FindFromItemNo(11).setName);
        Assert.Equal(new[] { 1, 2 }, g.itemAvatarSetsData.FindFromItemNoArray(11).Select(s => s.setId));
        Assert.Null(g.itemAvatarSetsData.FindFromItemNoArray(99));
        Assert.Equal(601, g.itemBuildupData.find(ItemBuildupElement.EquipKind.CLOTH, 10, 1).useItemNo);
        Assert.Null(g.itemBuildupData.find(ItemBuildupElement.EquipKind.WEAPON, 10, 2));

        // English is set only around FindAll and then switched back. The names asserted afterwards
        // are the ones resolved during that call.
        StringTable.languageType = StringTable.LanguageType.ENGLISH;
        ItemExchangeCategoryElement[] shop = g.itemExchangeCategoryData.FindAll(7);
        StringTable.languageType = StringTable.LanguageType.JAPANESE;
        Assert.Equal(new[] { "Padded", "c1", "t2", "Cat2" }, new[] { shop[0].ui_title_name, shop[0].category_name, shop[1].ui_title_name, shop[1].category_name });
        Assert.Empty(g.itemExchangeCategoryData.FindAll(9));

        // Buff 7's effects format as a labelled flat value and a labelled percentage; buff 8's
        // single effect goes through the "Drop {0}" format.
        Assert.Equal(new[] { "STR +12", "JEXP +30%" }, g.buffExData.find(7).list.Select(e => e.GetStringEffect()));
        Assert.Equal("Drop 1", g.buffExData.find(8).list[0].GetStringEffect());
        Assert.Null(g.buffExData.find(9));
        Assert.Equal("str_down", g.buffIconData.find(1, false).icon_name);
        Assert.Null(g.buffIconData.find(2, true));

        // Pairs with a row return their stored rate, and the missing pair (2, 1) falls back to 1.
        Assert.Equal(1.5f, g.elementData.get_damage_rate(1, 2));
        Assert.Equal(new[] { 0.5f, 1f }, new[] { g.elementData.get_damage_rate(1, 3), g.elementData.get_damage_rate(2, 1) });

        Assert.Equal(new[] { "Main4", "Sub42", "Main1", "Sub5" }, new[] { g.collectBookItemData.find(1).cat1_name, g.collectBookItemData.find(1).cat2_name, g.collectBookItemData.find(2).cat1_name, g.collectBookItemData.find(2).cat2_name });
        // Category code 9009 has no matching text, so cat1_name stays null instead of empty.
        Assert.Null(g.collectBookItemData.find(3).cat1_name);

        ClientRecipesData r = g.clientRecipesData;
        Assert.Equal("r3", r.find(3).recipe_name);
        // Recipes 1 and 2 both start with material 50 and share type 3. findByMatZero(50) is
        // expected to return recipe 2, and FindAll(50) returns both in row order while leaving out
        // recipe 3 of type 1.
        Assert.Equal(2, r.findByMatZero(50).recipe_no);
        Assert.Equal(new[] { 1, 2 }, r.FindAll(50).Select(e => e.recipe_no));
        Assert.True(r.find(1).isPeriod(new DateTime(2020, 6, 1)));
        Assert.False(r.find(1).isPeriod(new DateTime(2021, 1, 1)));
        // Recipe 2's end date "bad" cannot be parsed, and the recipe counts as never in period.
        // Recipe 3 has both dates empty and stays in period even at the last day of year 9999.
        Assert.False(r.find(2).isPeriod(new DateTime(2020, 6, 1)));
        Assert.True(r.find(3).isPeriod(new DateTime(9999, 12, 31)));
        // A machine with another date separator and calendar reads the same periods.
        Archive.InCulture("ar-SA", () => Assert.True(CharactersTests.Start(new Dictionary<string, byte[]> { { "clientRecipesData", recipes.ToBytes() } })
            .clientRecipesData.find(1).isPeriod(new DateTime(2020, 6, 1))));
        int dupItem, amount;
        // Recipe 1's materials 50, 7, 7, 9, 0 contain item 7 twice, so the out values are item 7
        // and amount 2.
        Assert.True(r.find(1).isMaterialDuplicate(out dupItem, out amount));
        Assert.Equal(new[] { 7, 2 }, new[] { dupItem, amount });
        Assert.False(r.find(2).isMaterialDuplicate(out dupItem, out amount));
        // Two recipes share "smith", yet the NPC list holds it once; "magic" comes from recipe 2,
        // the only row with a nonzero skill, and goes to the skill list.
        Assert.Equal(new[] { "smith" }, r.npc_category_name_list);
        Assert.Equal(new[] { "magic" }, r.skill_category_name_list);
    }

    /// <summary>
    /// Writes one jobData row: id, name, short name "s"+id, then former (the parent job) and rank,
    /// which the job tree queries use.
    /// </summary>
    static TableWriter Job(TableWriter w, int id, int former, int rank)
    {
        w.Row().Byte(id).Utf8Len1("").Utf8Len1("job" + id).Utf8Len1("").Utf8Len1("").Float(0).Float(0).Float(0).Float(0).Utf8Len1("").Utf8Len1("").Utf8Len1("");
        return w.Utf8Len1("").Utf8Len1("s" + id).Byte(2).Int(1000 + id).Byte(former).Int(0).Float(1.5f).Float(1f).Utf8Len2("").Utf8Len2("d").Byte(rank).Byte(0);
    }

    [Fact]
    public void JobTablesAnswerTheJobTreeAndDefaults()
    {
        TableWriter jobs = new TableWriter();
        // The tree: job 0 at rank 0; jobs 1 and 2 at rank 1 under 0; jobs 11 and 12 under 1; job
        // 21 under 2; and job 111 at rank 3 under 11.
        foreach (int[] j in new[] { new[] { 0, 0, 0 }, new[] { 1, 0, 1 }, new[] { 2, 0, 1 }, new[] { 11, 1, 2 }, new[] { 12, 1, 2 }, new[] { 21, 2, 2 }, new[] { 111, 11, 3 } })
            Job(jobs, j[0], j[1], j[2]);
        // After the two key bytes come thirteen Ints numbered 1 to 13, so each avatar slot can be
        // recognised by its value.
        TableWriter example = new TableWriter().Row().Byte(1).Byte(1);
        for (int i = 1; i <= 13; i++) example.Int(i);
        GlobalResources g = CharactersTests.Start(new Dictionary<string, byte[]> {
            { "jobData", jobs.ToBytes() },
            { "jobAvatarData", new TableWriter().Row().Byte(1).Byte(0).Utf8Len1("m_tp_kn_0003_tops").Utf8Len1("m_bt_kn_0003_bottoms").Utf8Len1("w_sw_0005")
                .Row().Byte(1).Byte(1).Utf8Len1("f_tp_kn_0004_tops").Utf8Len1("").Utf8Len1("").Row().Byte(99).Byte(0).Utf8Len1("").Utf8Len1("").Utf8Len1("").ToBytes() },
            { "jobDefaultShortcutData", new TableWriter().Row().Byte(1).Byte(0).Byte(2).Int(300).Row().Byte(2).Byte(0).Byte(2).Int(1).Row().Byte(1).Byte(1).Byte(3).Int(400).ToBytes() },
            { "jobDefaultSkillData", new TableWriter().Row().Byte(1).Int(10).Row().Byte(1).Int(10).Row().Byte(2).Int(20).ToBytes() },
            { "jobExampleAvatarData", example.ToBytes() },
            { "leagueGvRankingRewardData", new TableWriter().Row().Byte(1).Int(1).Int(10).Int(500).Row().Byte(2).Int(1).Int(5).Int(900).Row().Byte(1).Int(11).Int(20).Int(300).ToBytes() } });
        JobData data = g.jobData;

        Assert.Equal("job11", data.FindByJobID(11).name);
        Assert.Null(data.FindByJobID(99));
        Assert.Equal("s12", data.GetShortName(12));
        Assert.Equal(new[] { 11, 12 }, data.FindElementsByFormer(1).Select(j => j.id));
        // The assertions expect only job 11, a rank-2 job, to pass CheckJobTree; rank-1 job 1 and
        // rank-3 job 111 fail.
        Assert.False(data.CheckJobTree(1));
        Assert.True(data.CheckJobTree(11));
        Assert.False(data.CheckJobTree(111));
        // From job 111 the result is its first job 1 and everything under it, in row order. From
        // job 21 it is only job 2 and job 21.
        Assert.Equal(new[] { 1, 11, 12, 111 }, data.GetSecondJobElements(111).Select(j => j.id));
        Assert.Equal(new[] { 2, 21 }, data.GetSecondJobElements(21).Select(j => j.id));
        Assert.Equal(0, data.GetNovice().id);
        Assert.Equal(new[] { 1, 2 }, data.GetFirstJobElements(false).Select(j => j.id));
        // Passing true adds the novice job 0 to the two first jobs.
        Assert.Equal(3, data.GetFirstJobElements(true).Length);

        AvatarDisplay man = data.FindByJobID(1).basicAvatarDisplayMan;
        Assert.Equal(new[] { "m_tp_kn_0003_tops", "m_bt_kn_0003_bottoms", "w_sw_0005" }, new[] { man.tops_id, man.bottoms_id, man.rightweapon_id }.Select(U.PartIdToName));
        Assert.Equal("f_tp_kn_0004_tops", U.PartIdToName(data.FindByJobID(1).basicAvatarDisplayWoman.tops_id));
        // The woman row for job 1 has an empty bottoms name, which gives part id 0.
        Assert.Equal(0L, data.FindByJobID(1).basicAvatarDisplayWoman.bottoms_id);

        Assert.Equal(new[] { 300, 400 }, g.jobDefaultShortcutData.Find(1).Select(s => ((IShortcutElement)s).id));
        Assert.Null(g.jobDefaultShortcutData.Find(5));
        // Both skill rows for job 1 hold 10, and Find keeps both instead of merging them.
        Assert.Equal(new[] { 10, 10 }, g.jobDefaultSkillData.Find(1));
        Assert.Null(g.jobDefaultSkillData.Find(3));
        AvatarDisplay ad = g.jobExampleAvatarData.Find(1).avatarDisplay;
        // The row's Ints 1 to 13 show where each slot reads from: face is the first Int, head the
        // fifth and acce4 the thirteenth.
        Assert.Equal(new[] { 1, 1, 5, 13 }, new[] { ad.sex_no, ad.face_id_org, ad.head_id_org, ad.acce4_id_org });
        Assert.Null(g.jobExampleAvatarData.Find(2));
        // Rows whose first byte is 1 are gathered in table order, and a key with no rows gives an
        // empty array, not null.
        Assert.Equal(new[] { 10, 20 }, g.leagueGvRankingRewardData.findArray(1).Select(e => e.reward_max_rank));
        Assert.Empty(g.leagueGvRankingRewardData.findArray(0));
    }

    /// <summary>
    /// Writes a customNPCData row: id, eleven look cells, base and extra animation names, sex,
    /// sheath and pet. The scale text "0.5" is written only when a pet is given.
    /// </summary>
    static TableWriter Npc(TableWriter w, int id, string[] cells, string baseAnimation, string add, int sex, int sheath, string pet)
    {
        w.Row().Int(id).Utf8Len1("");
        foreach (string c in cells) w.Utf8Len1(c);
        w.Utf8Len1(baseAnimation).Utf8Len1(add).Utf8Len1("").Utf8Len1("").Utf8Len1("").Utf8Len1("").Utf8Len1("");
        return w.Byte(sex).Byte(sheath).Byte(0).Utf8Len1(pet).Utf8Len1(pet == "" ? "" : "0.5");
    }

    [Fact]
    public void CustomNpcLooksFallBackToRowZeroAndBuildTheirAvatar()
    {
        TableWriter npcs = new TableWriter();
        // The cells hold face 10, skin 3, hair 20, hair colour 4 and head 200, with weapons 100
        // and 101 in the eighth and ninth cells.
        Npc(npcs, 1, new[] { "10", "3", "20", "4", "200", "", "", "100", "101", "", "" }, "", "cm_wave", 1, 1, "7");
        // This row leaves face, hair and pet empty; the assertions expect it to take them from the
        // first row while keeping its own hair colour 9.
        Npc(npcs, 2, new[] { "", "", "", "9", "", "", "", "102", "0", "", "" }, "cm_run", "", 2, 5, "");
        TableWriter motions = new TableWriter();
        // Only cm_standby and cm_wave get sysMotionData rows, so the second NPC's cm_run finds no
        // motion.
        foreach (string name in new[] { "cm_standby", "cm_wave" })
            motions.Row().Byte(1).Byte(2).Utf8Len1("p").Utf8Len1("motion/" + name).Utf8Len1(name).Utf8Len1("").Float(0);
        Dictionary<string, byte[]> tables = ItemTables();
        tables["customNPCData"] = npcs.ToBytes();
        tables["sysMotionData"] = motions.ToBytes();
        tables["charaFaceTypeList"] = CharactersTests.Parts(10, 1, U.kSiteCoefficient + 100000 + 2);
        tables["charaSkinColorList"] = new TableWriter().Row().Int(3).Byte(0).Byte(255).Byte(0).Byte(255).ToBytes();
        GlobalResources g = CharactersTests.Start(tables);

        CustomNPCElement first = g.customNPCData.Find(1);
        CustomNPCElement second = g.customNPCData.Find(2);
        // An empty base animation falls back to cm_standby.
        Assert.Equal("cm_standby", first.base_animation);
        Assert.Equal("cm_run", second.base_animation);
        Assert.Equal(new[] { 10, 20, 9, 1, 7 }, new[] { second.face, second.hair, second.hair_color, second.sex, second.pet_id });
        Assert.True(second.is_sheathing_right_weapon);
        Assert.Equal(0.5f, second.add_character_scale);
        Assert.Null(g.customNPCData.Find(3));

        // The weapon types are the sub-kinds of the items in the weapon cells: 100 and 101 are
        // both 2, 102 is 8, and "0" gives 0.
        Assert.Equal(new byte[] { 2, 2, 8, 0 }, new[] { first.right_weapon_type, first.left_weapon_type, second.right_weapon_type, second.left_weapon_type });
        // Skin 3 matches the charaSkinColorList row, whose third colour byte is 255, so the green
        // channel is 1. Hair colour 4 has no row in these tables, and the result is white.
        Assert.Equal(1f, first.GetSkinColor().g);
        Assert.Equal(Color.white, first.GetHairColor());

        AvatarDisplay display = first.avatar_display;
        // Head 200 resolves to the "f" model column. Unset tops give a part id that names null.
        Assert.Equal(new[] { "f_002_face", "f_cp_0006_cap1", "w_sw_0005", "w_sw_0006", null },
            new[] { display.face_id, display.head_id, display.rightweapon_id, display.leftweapon_id, display.tops_id }.Select(U.PartIdToName));

        Assert.Equal(new[] { "cm_standby", "cm_wave" }, first.all_motion_elements.Select(m => m.motion_name));
        // The second NPC's one motion, cm_run, has no row and shows up as a single null entry.
        Assert.Equal(new SysmotionElement[] { null }, second.all_motion_elements);
    }
}
