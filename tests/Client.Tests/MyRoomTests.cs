/*
 * Checks that the my-room and pet tables load at start, take their names from the archive's
 * translation text and answer their lookups. Each test writes binary rows with TableWriter in the
 * column order the loaders read and hands them to Archive.Start under their table names. It then
 * queries the loaded tables through the shared GlobalResources instance. That instance is
 * process-wide, so every test restarts the archive before reading. Each expected value can be
 * traced from the rows written just above it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MyRoomTests
{
    /// <summary>
    /// Values read through G come from whichever Start ran last, since the resources are one global
    /// instance.
    /// </summary>
    static GlobalResources G { get { return GlobalResources.GLOBAL_RESOURCES; } }

    // An English start whose archive also holds the translations xls.
    static void Start(string xls, params (string, byte[])[] tables)
    {
        // Indexer assignment means a later table with the same name replaces an earlier one.
        var archive = new Dictionary<string, byte[]>();
        foreach (var (name, bytes) in tables) archive[name] = bytes;
        Archive.Start(archive, 1, SystemLanguage.English, xls);
    }

    /// <summary>
    /// Packs a flat list into rows of the given width. With columns 3, the values
    /// 1,1,30,1,2,40,2,1,50 become the rows (1,1,30), (1,2,40) and (2,1,50). A count that does not
    /// divide evenly leaves a shorter last row.
    /// </summary>
    static byte[] Ints(int columns, params int[] v)
    {
        TableWriter w = new TableWriter();
        for (int i = 0; i < v.Length; i++)
        {
            if (i % columns == 0) w.Row();
            w.Int(v[i]);
        }
        return w.ToBytes();
    }

    /// <summary>
    /// The eight floats are 0 through 7, so the asserts can tell which float a member reads:
    /// camera_position.z reads the seventh and camera_rotate_x the eighth.
    /// </summary>
    static void Placement(TableWriter w, int size, int category, int no)
    {
        w.Row().Int(size).Byte(category).Int(no);
        for (int i = 0; i < 8; i++) w.Float(i);
    }

    [Fact]
    public void RoomTablesLoadedAtStartAnswerLookups()
    {
        TableWriter placements = new TableWriter();
        Placement(placements, 1, 0x03, 1);
        Placement(placements, 1, 0x04, 1);
        Placement(placements, 2, 0x02, 1);
        TableWriter levels = new TableWriter();
        levels.Row().Int(1).Int(0).Int(2).Int(5);
        levels.Row().Int(2).Int(100).Int(3).Int(8);
        TableWriter models = new TableWriter();
        models.Row().Int(10).Int(500).Utf8Len1("").Utf8Len1("");
        models.Row().Int(11).Int(501).Utf8Len1("2030-01-01 00:00:00").Utf8Len1("");
        models.Row().Int(12).Int(502).Utf8Len1("").Utf8Len1("2020-01-01 00:00:00");
        Start("",
            ("myRoomFurniturePlacementData", placements.ToBytes()),
            ("myRoomLevelUpTableData", levels.ToBytes(0, 2)),
            ("myRoomHousingStatusData", Ints(3, 1, 1, 30, 1, 2, 40, 2, 1, 50)),
            ("myRoomModelRoomData", models.ToBytes()));

        // In these asserts the category behaves as a bit set. Asking for 0x02 returns the 0x03
        // row, and 0x04 returns the 0x04 row. 0x08 and 0 match nothing.
        MyRoomFurniturePlacementElement slot = G.myRoomFurniturePlacementData.Find(1, 1, 0x02);
        Assert.Equal(0x03, slot.placement_category);
        Assert.Equal(6f, slot.camera_position.z);
        Assert.Equal(7f, slot.camera_rotate_x);
        Assert.Equal(0x04, G.myRoomFurniturePlacementData.Find(1, 1, 0x04).placement_category);
        Assert.Null(G.myRoomFurniturePlacementData.Find(1, 1, 0x08));
        Assert.Null(G.myRoomFurniturePlacementData.Find(1, 1, 0));
        // Counts the two size-1 rows, since 0x03 and 0x04 both share bits with 0x07. The size-2
        // row with 0x02 is excluded by its size.
        Assert.Equal(2, G.myRoomFurniturePlacementData.GetNumberPlaced(1, 0x07));

        // The fourth level column is the friend count, so level 2 reads 8. A level with no row
        // gives 0 rather than failing.
        Assert.Equal(8, G.myRoomLevelUpTableData.GetFriendCount(2));
        Assert.Equal(0, G.myRoomLevelUpTableData.GetFriendCount(3));
        // Housing rows are (first key, second key, maximum). The pair (2, 2) has no row and yields
        // null.
        Assert.Equal(40, G.myRoomHousingStatusData.GetObjCountMax(1, 2).obj_count_max);
        Assert.Null(G.myRoomHousingStatusData.GetObjCountMax(2, 2));

        // An unknown model room number gives product id 0.
        Assert.Equal(501, G.myRoomModelRoomData.GetACShopProductID(11));
        Assert.Equal(0, G.myRoomModelRoomData.GetACShopProductID(13));
        // On 2025-06-01 row 11 has not started (2030) and row 12 ended in 2020, leaving 10. At
        // exactly 2020-01-01 midnight row 12's end still admits it, so the end instant is
        // inclusive.
        DateTime now = new DateTime(2025, 6, 1);
        Assert.Equal(new[] { 10 }, Array.ConvertAll(G.myRoomModelRoomData.FindAll(now), m => m.field_no));
        Assert.Equal(new[] { 10, 12 }, Array.ConvertAll(G.myRoomModelRoomData.FindAll(new DateTime(2020, 1, 1)), m => m.field_no));
    }

    /// <summary>
    /// Writes the id, an untranslated name, the key item, the minimum level and the start and end
    /// strings. The caller then appends the category byte, which the asserts read as 0 for MATERIAL
    /// and 1 for GOLD.
    /// </summary>
    static void Category(TableWriter w, int id, int keyItem, int level, string start, string end)
    {
        w.Row().Int(id).Utf8Len1("jp").Int(keyItem).Int(level).Utf8Len1(start).Utf8Len1(end);
    }

    [Fact]
    public void RecipeAndShopCategoriesOpenForLevelDateItemsAndCategory()
    {
        TableWriter recipe = new TableWriter();
        Category(recipe, 1, 0, 1, "", "");
        recipe.Byte(0);
        Category(recipe, 2, 0, 1, "", "");
        recipe.Byte(1);
        Category(recipe, 3, 77, 1, "20250101", "20250131");
        recipe.Byte(0);
        Category(recipe, 4, 0, 5, "", "");
        recipe.Byte(0);
        TableWriter shop = new TableWriter();
        shop.Row().Int(1).Utf8Len1("jp").Int(2).Utf8Len1("20250110").Utf8Len1("");
        shop.Row().Int(2).Utf8Len1("jp").Int(1).Utf8Len1("").Utf8Len1("bad");
        // Translation keys resolve with a zero-padded id as well as a plain one, so both the
        // padded key and "MyRoomRecipeCategory2_1" name their rows.
        Start("MyRoomRecipeCategory000000001_1\tPadded\nMyRoomRecipeCategory2_1\tPlain\nMyRoomShopItemCategory2_1\tShop",
            ("myRoomRecipeCategoryData", recipe.ToBytes(0, 1)),
            ("myRoomShopItemCategoryData", shop.ToBytes()));

        MyRoomRecipeCategoryData categories = G.myRoomRecipeCategoryData;
        Assert.Equal("Padded", categories.Find(1).name);
        Assert.Equal("Plain", categories.Find(2).name);
        // Projects the categories FindAll opens for a level, a moment, the owned key items and a
        // category onto their ids, in table order.
        Func<int, DateTime, int[], MyRoomRecipeCategoryElement.CATEGORY, int[]> open = (lv, at, items, c) => Array.ConvertAll(categories.FindAll(lv, at, items, c), e => e.id);
        DateTime jan = new DateTime(2025, 1, 15);
        // Trace at level 1 on 15 January with item 77: row 1 is unconditional, and row 3's key and
        // January window both hold. Row 4 needs level 5 and row 2 is GOLD, so the result is 1 and
        // 3. With item 78, row 3 lacks its key.
        Assert.Equal(new[] { 1, 3 }, open(1, jan, new[] { 77 }, MyRoomRecipeCategoryElement.CATEGORY.MATERIAL));
        Assert.Equal(new[] { 1 }, open(1, jan, new[] { 78 }, MyRoomRecipeCategoryElement.CATEGORY.MATERIAL));
        // The period runs to the end of its last day.
        Assert.Equal(new[] { 1, 3 }, open(1, new DateTime(2025, 1, 31, 12, 0, 0), new[] { 77 }, MyRoomRecipeCategoryElement.CATEGORY.MATERIAL));
        // By 1 February row 3's window has closed.
        Assert.Equal(new[] { 1 }, open(1, new DateTime(2025, 2, 1), new[] { 77 }, MyRoomRecipeCategoryElement.CATEGORY.MATERIAL));
        // Level 5 admits row 4, so the level is a minimum. The last day of 2024 is before row 3's
        // start, so the start date binds even when the key item is owned.
        Assert.Equal(new[] { 1, 4 }, open(5, new DateTime(2024, 12, 31), new[] { 77 }, MyRoomRecipeCategoryElement.CATEGORY.MATERIAL));
        // Only row 2 carries category byte 1, and it needs no item.
        Assert.Equal(new[] { 2 }, open(1, jan, new int[0], MyRoomRecipeCategoryElement.CATEGORY.GOLD));

        Assert.Equal("Shop", G.myRoomShopItemCategoryData.Find(2).name);
        // The end string "bad" loads as no end date instead of failing the load.
        Assert.Null(G.myRoomShopItemCategoryData.Find(2).end_date);
        // Row 1 needs level 2, so level 1 sees only row 2. At level 2 on 10 January, exactly row
        // 1's start, both rows open.
        Assert.Equal(new[] { 2 }, Array.ConvertAll(G.myRoomShopItemCategoryData.FindAll(1, jan), e => e.id));
        Assert.Equal(new[] { 1, 2 }, Array.ConvertAll(G.myRoomShopItemCategoryData.FindAll(2, new DateTime(2025, 1, 10)), e => e.id));

        // A machine on another calendar reads the same dates.
        Archive.InCulture("th-TH", () =>
        {
            // The Thai culture's default calendar is the Buddhist one, so Gregorian dates coming
            // back unchanged show that date parsing does not follow the machine culture.
            Start("", ("myRoomRecipeCategoryData", recipe.ToBytes(0, 1)), ("myRoomShopItemCategoryData", shop.ToBytes()));
            Assert.Equal(new DateTime(2025, 1, 31), G.myRoomRecipeCategoryData.Find(3).end_date);
            Assert.Equal(new DateTime(2025, 1, 10), G.myRoomShopItemCategoryData.Find(1).start_date);
        });
    }

    /// <summary>
    /// Writes number, name, description, base number, a byte, rank, a short, three ints, two
    /// strings and the model name. Five (int, short) evolution pairs numbered 1 to 5 follow, then
    /// an icon string, 900 and the preview setting 4.
    /// </summary>
    static void Pet(TableWriter w, int no, int baseNo, int rank, string model)
    {
        w.Row().Int(no).Utf8Len1("jp").Utf8Len1("desc").Int(baseNo).Byte(2).Byte(rank).Short(50).Int(1).Int(2).Int(3)
            .Utf8Len1("s").Utf8Len1(model);
        for (int i = 1; i <= 5; i++) w.Int(i).Short(i);
        w.Utf8Len1("icon").Int(900).Int(4);
    }

    [Fact]
    public void PetTablesLoadedAtStartAnswerLookups()
    {
        TableWriter pets = new TableWriter();
        Pet(pets, 1, 1, 1, "cat");
        Pet(pets, 2, 1, 2, "lion");
        Pet(pets, 3, 3, 2, "dog");
        TableWriter levels = new TableWriter();
        levels.Row().Short(1).Int(0).Int(1).Int(7);
        levels.Row().Short(2).Int(50).Int(2).Int(7);
        levels.Row().Short(2).Int(90).Int(3).Int(8);
        Start("Pets2_1\tLion\nPets2_2\tKing",
            ("petsData", pets.ToBytes(0, 3)),
            ("petFoodItemData", Ints(3, 100, 0, 10, 100, 2, 30, 101, 3, 5, 102, 0, 1)),
            ("petLevelsData", levels.ToBytes()),
            ("petCollectsData", Ints(1, 3, 1)));

        // The name and description come from the "Pets2_1" and "Pets2_2" texts, not from the row's
        // own strings.
        PetsElement lion = G.petsData.find(2);
        Assert.Equal("Lion", lion.pet_name);
        Assert.Equal("King", lion.pet_desc);
        Assert.Equal(4, lion.preview_setting);
        Assert.Equal(5, lion.evo_items[4].need_cnt);
        // Pet 1 and the lion share base number 1 with ranks 1 and 2, so the next rank of pet 1 is
        // the same lion instance. Base 1 has no rank 3, and the dog's base 3 never enters.
        Assert.Same(lion, G.petsData.FindNextRankPet(G.petsData.find(1)));
        Assert.Null(G.petsData.FindNextRankPet(lion));
        Assert.Null(G.petsData.find(4));
        // Both paths are built from the model column "lion"; the low path appends "_low".
        Assert.Equal("Pet/lion/Prefab/lion", lion.FullModelPath);
        Assert.Equal("Pet/lion/Prefab/lion_low", lion.FullLowModelPath);

        // Food rows are (item, pet, exp), with pet 0 acting as a fallback. Item 100 has a pet-2
        // row (30) that wins, and pet 3 falls back to the pet-0 row (10). Item 101 has only a
        // pet-3 row, so pet 2 gets null.
        Assert.Equal(30, G.petFoodItemData.Find(100, 2).exp);
        Assert.Equal(10, G.petFoodItemData.Find(100, 3).exp);
        Assert.Null(G.petFoodItemData.Find(101, 2));
        // The list takes, in file order, each row that is general or for the given pet. Item 100
        // therefore appears twice for pet 2, and 101 appears only for pet 3.
        Assert.Equal(new List<int> { 100, 100, 102 }, G.petFoodItemData.GetUseFoodList(2));
        Assert.Equal(new List<int> { 100, 101, 102 }, G.petFoodItemData.GetUseFoodList(3));

        // find takes the fourth column first and the short first column second. (7, 2) hits the
        // 50-exp row, (8, 2) the row with point 3, and (8, 1) has no row.
        Assert.Equal(50, G.petLevelsData.find(7, 2).total_exp);
        Assert.Equal(3, G.petLevelsData.find(8, 2).point);
        Assert.Null(G.petLevelsData.find(8, 1));

        // Collect rows keep file order, 3 before 1.
        Assert.Equal(new[] { 3, 1 }, Array.ConvertAll(G.petCollectsData.elements, c => c.pet_no));
        Assert.NotNull(G.petCollectsData.find(1));
        Assert.Null(G.petCollectsData.find(2));
    }

    // Zero bytes read as zeros and empty strings, so an item or preview row needs only its leading columns.
    static TableWriter Zeros(TableWriter w, int count)
    {
        for (int i = 0; i < count; i++) w.Byte(0);
        return w;
    }

    [Fact]
    public void SizesAndTypesGiveFurniturePathsAndPreviews()
    {
        TableWriter sizes = new TableWriter();
        // The strings "_a" and "_b" and the trailing ids 11, 12 and 13 drive the path and preview
        // asserts below. first_grid_position.z reads the fourth float, 2.
        sizes.Row().Int(3).Utf8Len1("_L").Int(4).Int(4).Float(1f).Float(0).Float(0).Float(2f).Utf8Len1("_a").Utf8Len1("_b").Int(11).Int(12).Int(13);
        TableWriter types = new TableWriter();
        types.Row().Int(12).Utf8Len1("jp").Utf8Len2("d").Int(1).Int(2).Int(3).Int(4).Int(3);
        TableWriter previews = new TableWriter();
        // Each preview row is only an id followed by zeros, which is enough for the lookups to
        // return that id.
        foreach (int id in new[] { 11, 12, 13, 20 }) Zeros(previews.Row().Int(id), 40);
        Start("MyRoomType000000012_1\tSmall",
            ("myRoomSizeData", sizes.ToBytes(0, 2)),
            ("myRoomTypeData", types.ToBytes(0, 1)),
            ("previewSettingData", previews.ToBytes()));

        // "MyRoomType000000012_1" gives the name. The type's last column, 3, links it to the size
        // row, which comes back as the same instance.
        MyRoomTypeElement type = G.myRoomTypeData.Find(12);
        Assert.Equal("Small", type.type_name);
        MyRoomSizeElement size = type.room_size_element;
        Assert.Same(G.myRoomSizeData.Find(3), size);
        Assert.Equal(2f, size.first_grid_position.z);
        Assert.Null(G.myRoomTypeData.Find(13));

        // A pattern path has "_a" swapped for "_b" and "_L" appended, giving "room_b_L". A
        // non-pattern path returns unchanged, and null furniture gives an empty string.
        FurnitureElement furniture = new FurnitureElement { resource_path = "room_a", is_pattern = true, preview_id = 20 };
        Assert.Equal("room_b_L", size.GetResourcePath(furniture));
        Assert.Equal(string.Empty, size.GetResourcePath(null));
        // A pattern furniture uses its own preview id 20.
        Assert.Equal(20, size.GetPreviewSetting(furniture).id);
        furniture.is_pattern = false;
        Assert.Equal("room_a", size.GetResourcePath(furniture));
        // Without a pattern, category bits pick among the size row's ids. In these cases 1|4 gives
        // 11, so bit 1 outranks 4, and 4|0x20 gives 12, so 4 outranks 0x20.
        foreach (var (category, id) in new[] { (1 | 4, 11), (4 | 0x20, 12), (0x20, 13) })
        {
            furniture.type_category = (short)category;
            Assert.Equal(id, size.GetPreviewSetting(furniture).id);
        }
    }

    /// <summary>
    /// Writes id, category, minimum level, key item and key amount, then the material columns 100,
    /// 2, 101, 0 and four zeros. The created item 500, the hours 1.5 and two more ints close the
    /// row.
    /// </summary>
    static void Recipe(TableWriter w, int id, int category, int level, int key, int amount)
    {
        w.Row().Int(id).Int(category).Int(level).Int(key).Int(amount).Int(100).Int(2).Int(101).Int(0);
        for (int i = 0; i < 4; i++) w.Int(0);
        w.Int(500).Float(1.5f).Int(10).Int(20);
    }

    [Fact]
    public void RecipesAndShopItemsAnswerWithTheirItemRows()
    {
        TableWriter items = new TableWriter();
        // Each item row is the number, an empty two-byte-length string and the name, with zero
        // bytes filling every later column.
        foreach (int no in new[] { 500, 600 }) Zeros(items.Row().Int(no).Utf8Len2("").Utf8Len1("item" + no), 140);
        TableWriter recipes = new TableWriter();
        Recipe(recipes, 1, 7, 1, 0, 0);
        Recipe(recipes, 2, 7, 1, 77, 2);
        Recipe(recipes, 3, 7, 3, 0, 0);
        Recipe(recipes, 4, 8, 1, 0, 0);
        Recipe(recipes, 5, 7, 1, 78, 0);
        Start("",
            ("itemData", items.ToBytes()),
            ("myRoomRecipeData", recipes.ToBytes()),
            ("myRoomShopItemData", Ints(4, 1, 600, 50, 9, 2, 600, 60, 10, 1, 700, 70, 11)));

        MyRoomRecipeElement recipe = G.myRoomRecipeData.Find(2);
        // Only item 100 has a nonzero amount among the material columns, and the count is 1. The
        // hours value 1.5 becomes 90 minutes, and the name comes from item 500's row.
        Assert.Equal(1, recipe.material_item_count);
        Assert.Equal(TimeSpan.FromMinutes(90), recipe.create_time);
        Assert.Equal("item500", recipe.create_item_name);
        Func<MyRoomRecipeElement.MaterialInfo[], int[], int[]> open = (owned, delivered) => Array.ConvertAll(G.myRoomRecipeData.FindAll(7, 1, owned, delivered), r => r.id);
        var none = new MyRoomRecipeElement.MaterialInfo[0];
        // With no materials, recipes 1 and 5 open: 1 has no key, and 5's key 78 asks for amount 0.
        // Recipe 2 needs two of item 77, 3 has level 3, and 4 is category 8.
        Assert.Equal(new[] { 1, 5 }, open(none, new int[0]));
        // Two entries of one 77 each are not summed, so recipe 2 stays shut. A single entry of two
        // opens it.
        Assert.Equal(new[] { 1, 5 }, open(new[] { new MyRoomRecipeElement.MaterialInfo(77, 1), new MyRoomRecipeElement.MaterialInfo(77, 1) }, new int[0]));
        Assert.Equal(new[] { 1, 2, 5 }, open(new[] { new MyRoomRecipeElement.MaterialInfo(77, 2) }, new int[0]));
        // A delivered id opens recipe 2 without its material, while 3 and 4 stay out through level
        // and category.
        Assert.Equal(new[] { 1, 2, 5 }, open(none, new[] { 2, 3, 4 }));

        // Shop rows are (first column, item, price, id). Find(10) looks up by id, and Find(600, 2)
        // by item and first column.
        Assert.Equal(60, G.myRoomShopItemData.Find(10).purchase_price);
        Assert.Equal(10, G.myRoomShopItemData.Find(600, 2).id);
        Assert.Null(G.myRoomShopItemData.Find(600, 3));
        // Row 11 sells item 700, which has no item row, so its item_element is null.
        Assert.Equal(new[] { 9, 11 }, Array.ConvertAll(G.myRoomShopItemData.FindAll(1), e => e.id));
        Assert.Equal("item600", G.myRoomShopItemData.Find(9).item_element.jpName);
        Assert.Null(G.myRoomShopItemData.Find(11).item_element);
    }
}
