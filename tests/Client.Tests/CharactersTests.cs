/*
 * Writes avatar, character creation, salon, recycle, emotion, motion, camera and shortcut tables
 * with TableWriter, loads them through Archive.Start and checks what
 * GlobalResources.GLOBAL_RESOURCES and AvatarDisplayUtil then answer. Every test loads through
 * Start, which first adds the avatar symbol table, because AvatarDisplayUtil keeps the first
 * symbols it is given for the whole session. The loaded tables, the string table language and the
 * saved emotion files are shared static state, so the tests run one at a time.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;
using U = AvatarDisplayUtil;

public class CharactersTests
{
    /// <summary>
    /// Multiplier that places the site number inside a part id; the tests read the site back as id
    /// / Site % 100.
    /// </summary>
    const long Site = U.kSiteCoefficient;

    /// <summary>The avatar symbols every test loads (AvatarDisplayUtil keeps the first it is given).</summary>
    public static byte[] SymbolTable()
    {
        TableWriter w = new TableWriter();
        // Each row is a type byte, an id int and a string with a one-byte length. The type is the
        // index of the inner array and the id is the index within it, so "f" is type 1 id 1 and
        // "kn" is type 3 id 1.
        string[][] byType = { new[] { "x", "face" }, new[] { "m", "f", "c" }, new[] { "M", "F" }, new[] { "cm", "kn" }, new[] { "C", "K" }, new[] { "w_ax", "w_sw" } };
        for (int type = 0; type < byType.Length; type++)
            for (int id = 0; id < byType[type].Length; id++) w.Row().Byte(type).Int(id).Utf8Len1(byType[type][id]);
        return w.ToBytes();
    }

    /// <summary>
    /// Takes flat triples of id, sex and resource, one row each, so Parts(10, 0, r) writes id 10,
    /// sex byte 0 and resource long r.
    /// </summary>
    public static byte[] Parts(params long[] idSexResource)
    {
        TableWriter w = new TableWriter();
        for (int i = 0; i < idSexResource.Length; i += 3) w.Row().Int((int)idSexResource[i]).Byte((int)idSexResource[i + 1]).Long(idSexResource[i + 2]);
        return w.ToBytes();
    }

    /// <summary>
    /// Overwrites any avatarSymbolData entry the caller passed, then loads every table and returns
    /// the shared resources object.
    /// </summary>
    public static GlobalResources Start(Dictionary<string, byte[]> tables)
    {
        tables["avatarSymbolData"] = SymbolTable();
        Archive.Start(tables);
        return GlobalResources.GLOBAL_RESOURCES;
    }

    /// <summary>
    /// The name for site n sits at index n - 1, covering sites 1 to 13.
    /// </summary>
    static readonly string[] PartNames = { "m_001_face", "f_012_hair", "f_tp_kn_0003_tops_b", "m_bt_cm_0004_bottoms", "w_sw_0005_c",
        "m_cp_0006_cap1", "f_cp_0007_cap2", "c_cp_0008_cap", "c_ac_0009_acc_a", "m_m1_cm_0010_ctb", "f_m2_cm_0011_ct", "m_m3_cm_0012_tb", "c_ac_0013_skin" };

    [Fact]
    public void AvatarPartsFollowTheLoadedSymbolsAndLists()
    {
        // Face 10 is sex 0 and face 11 is sex 1. The resource values are sums of a site part and a
        // serial part that later name the model; for example, 1 * Site + 100000 + 2 names
        // f_002_face.
        GlobalResources g = Start(new Dictionary<string, byte[]> {
            { "charaFaceTypeList", Parts(10, 0, 1 * Site + 1, 11, 1, 1 * Site + 100000 + 2) },
            { "charaHairTypeList", Parts(20, 1, 2 * Site + 100000 + 12) } });

        // Each name must round-trip: the name gives an id, the id gives back the same name, and
        // the id gives a path ending in /Prefabs/ plus the name.
        for (int site = 1; site <= 13; site++)
        {
            string name = PartNames[site - 1];
            long id = U.PartIdFromName(name);
            Assert.Equal(site, id / Site % 100);
            Assert.Equal(name, U.PartIdToName(id));
            Assert.EndsWith("/Prefabs/" + name, U.PartIdToPath(id));
        }
        // Sites 10 to 12 keep the job symbol of their name.
        Assert.Equal("f_m2_kn_0011_ct", U.PartIdToName(U.PartIdFromName("f_m2_kn_0011_ct")));
        long tops = U.PartIdFromName("f_tp_kn_0003_tops_b");
        // In this expected sum, sex 1 and job 1 match the indexes of "f" and "kn" in the symbol
        // table, and the serial is 3.
        Assert.Equal(2 * U.kColCoefficient + 3 * Site + 1 * U.kJobCoefficient + 1 * U.kSexCoefficient + 3, tops);
        // The folder drops the site symbol from the name but keeps the sex, job, serial and
        // trailing letter, under avatar/f/.
        Assert.Equal("avatar/f/f_kn_0003_b/Prefabs/f_tp_kn_0003_tops_b", U.PartIdToPath(tops));
        // Weapon parts go under avatar/weapon/ and use the full name as the folder.
        Assert.Equal("avatar/weapon/w_sw_0005_c/Prefabs/w_sw_0005_c", U.PartIdToPath(U.PartIdFromName("w_sw_0005_c")));
        // Site 14 has no name pattern, so it has no path.
        Assert.Null(U.PartIdToPath(14 * Site));
        Assert.Equal(0L, U.PartIdFromName(null));
        // A null name, or a name without the expected underscores, gives id 0. A non-numeric
        // serial throws instead.
        Assert.Equal(0L, U.PartIdFromName("plain"));
        Assert.Throws<System.FormatException>(() => U.PartIdFromName("m_xx_face"));

        // Face and hair ids resolve through the loaded type lists to model paths. Id 20 is only in
        // the hair list, so it has no face path.
        Assert.Equal("avatar/f/f_002_face/Prefabs/f_002_face", U.GetFaceModelPath(11));
        Assert.Equal("avatar/f/f_012_hair/Prefabs/f_012_hair", U.GetHairModelPath(20));
        Assert.Null(U.GetFaceModelPath(20));

        // SetFromIds turns the list ids in face_id_org and hair_id_org into part ids.
        AvatarDisplay display = new AvatarDisplay { face_id_org = 11, hair_id_org = 20 };
        display.SetFromIds();
        Assert.Equal("f_002_face", U.PartIdToName(display.face_id));
        Assert.Equal("f_012_hair", U.PartIdToName(display.hair_id));

        // The first symbols stay for the session; a table with gaps gives null slots.
        AvatarSymbolData other = new AvatarSymbolData();
        // Three sex rows: id 0 "q", id 2 "r", and a second id 2 "s". The result keeps "r" for id 2
        // and leaves id 1 null. With no type 5 rows, the weapon symbols are empty.
        byte[] bytes = new TableWriter().Row().Byte(1).Int(0).Utf8Len1("q").Row().Byte(1).Int(2).Utf8Len1("r").Row().Byte(1).Int(2).Utf8Len1("s").ToBytes();
        other.create(bytes, bytes.Length);
        Assert.Equal(new[] { "q", null, "r" }, other.getSexSymS());
        Assert.Empty(other.getWepSymS());
        // Handing over the new symbols changes nothing: "m" still resolves for m_001_face, though
        // the new table has no "m".
        U.SetSymbolData(other);
        Assert.Equal("m_001_face", U.PartIdToName(U.PartIdFromName("m_001_face")));
    }

    [Fact]
    public void RecycleCreationAndSalonTablesAnswerLookups()
    {
        TableWriter recycle = new TableWriter();
        // Each row is an id, a base item no and a create item, with fixed middle columns. Ids 1
        // and 2 share base item 100.
        foreach (int[] r in new[] { new[] { 1, 100, 200 }, new[] { 2, 100, 201 }, new[] { 3, 101, 202 } })
            recycle.Row().Int(r[0]).Int(r[1]).Byte(4).Byte(5).Short(30).Int(r[2]);
        byte[] salon = new TableWriter().Row().Int(1).Int(10).Int(20).Int(2).Int(500).Row().Int(1).Int(11).Int(21).Int(3).Int(600).Row().Int(2).Int(0).Int(0).Int(0).Int(0).ToBytes();
        GlobalResources g = Start(new Dictionary<string, byte[]> {
            { "avatarRecycle2Data", recycle.ToBytes() },
            { "charaFaceTypeList", Parts(10, 0, 0, 11, 1, 0, 12, 1, 0) },
            { "charaHairTypeList", Parts(20, 0, 0, 21, 2, 0) },
            { "charaSkinColorList", new TableWriter().Row().Int(3).Byte(255).Byte(0).Byte(51).Byte(255).ToBytes() },
            { "hairSalonTypeListData", salon }, { "hairSalonFaceListData", salon },
            { "hairSalonColorListData", salon }, { "hairSalonSkinColorListData", salon } });

        // Searching by base item returns id 1, the first of the two rows for 100. 200 is a create
        // item, not an id, so the id search for it finds nothing.
        Assert.Equal(201, g.avatarRecycle2Data.find(2, AvatarRecycle2Data.SearchType.eID).create_item);
        Assert.Equal(1, g.avatarRecycle2Data.find(100, AvatarRecycle2Data.SearchType.eBASE_ITEM_NO).id);
        Assert.Null(g.avatarRecycle2Data.find(200, AvatarRecycle2Data.SearchType.eID));

        CharacterCreateSelectionData creation = new CharacterCreateSelectionData();
        // The face ids are split by the sex given in charaFaceTypeList and keep their order: 10 is
        // sex 0, 12 and 11 are sex 1, and 99 is in no list and is dropped.
        creation.SetDatas(new[] { 12, 99, 10, 11 }, new[] { 1 }, new[] { 21, 20 }, new[] { 2 });
        Assert.Equal(new[] { 10 }, creation.playerManFaceTypeList);
        Assert.Equal(new[] { 12, 11 }, creation.playerWomanFaceTypeList);
        // The second argument is a position in that sex's list, so (1, 1) picks 11. Hair 21 has
        // sex 2 in the hair list, so GetHairIdBySex(2, 0) is 21.
        Assert.Equal(11, creation.GetFaceIdBySex(1, 1));
        Assert.Equal(20, creation.GetHairIdBySex(0, 0));
        Assert.Equal(21, creation.GetHairIdBySex(2, 0));
        // Colour bytes 255, 0, 51, 255 become floats over 255, so blue is 51 / 255 = 0.2.
        Assert.Equal(0.2f, g.charaSkinColorList[0].color.b, 4);

        // The four salon tables load from the same bytes and share IHairSatonTypeElement, so one
        // loop checks all of them against the second row for id 1.
        IHairSatonTypeElement[] rows = { g.hairSalonTypeListData.find(1), g.hairSalonFaceListData.find(1), g.hairSalonColorListData.find(1), g.hairSalonSkinColorListData.find(1) };
        foreach (IHairSatonTypeElement row in rows)
        {
            // The last row of a repeated id wins.
            Assert.Equal(new[] { 1, 11, 21, 3, 600 }, new[] { row.ID, row.ClearQuest, row.ItemNo, row.ItemCount, row.Price });
        }
        // Id 3 is absent, so the lookup gives null.
        Assert.Null(g.hairSalonSkinColorListData.find(3));
    }

    /// <summary>
    /// Writes one emotion row. no is the first byte, item is the unlock item, noTwo is the number
    /// find looks up, and effect is the id matched against emotionEffectData.
    /// </summary>
    static TableWriter Emotion(TableWriter w, int no, string name, int item, int noTwo, int effect = 0)
    {
        w.Row().Byte(no).Byte(2).Utf8Len1(name).Utf8Len1("a").Utf8Len1("b").Utf8Len1("c").Float(1f).Utf8Len2("d").Utf8Len1("i")
            .Bool(true).Bool(false).Float(0.5f).Float(2f).Utf8Len1("tag").Bool(false).Int(0).Int(effect).Int(item).Int(noTwo);
        return w;
    }

    [Fact]
    public void EmotionsFindReleaseAndKeepFlagsPerPlayer()
    {
        TableWriter w = new TableWriter();
        // Builds wave (101, item 0, effect 4), bow (102, item 500) and cry (103, item 600).
        Emotion(Emotion(Emotion(w, 1, "wave", 0, 101, 4), 2, "bow", 500, 102), 3, "cry", 600, 103);
        // Effect id 4 has two rows, fx_a with weight 0.5 and fx_b with weight 2.0. No emotion
        // refers to id 5.
        byte[] effects = new TableWriter().Row().Int(4).Utf8Len1("fx_a").Float(1f).Float(0.5f).Row().Int(5).Utf8Len1("fx_x").Float(1f).Float(1f)
            .Row().Int(4).Utf8Len1("fx_b").Float(3f).Float(2f).ToBytes();
        EmotionData data = Start(new Dictionary<string, byte[]> { { "emotionData", w.ToBytes() }, { "emotionEffectData", effects } }).emotionData;

        Assert.Equal(3, data.element_count);
        Assert.Equal("bow", data.find(102).emotion_name);
        Assert.Equal(2f, data.find(101).motion3_playTime);
        // Passing 103 releases cry. Wave also reads true, and bow stays locked.
        data.IsReleaseCheck(new[] { 103 });
        Assert.Equal(new[] { true, false, true }, data.GetReleaseData());
        // find and findShop hide locked emotions unless their second argument is true, while
        // findTargetUnRelease finds them directly.
        Assert.Null(data.find(102));
        Assert.NotNull(data.find(102, true));
        Assert.Equal("bow", data.findTargetUnRelease(102).emotion_name);
        Assert.Null(data.findShop(102, false));
        Assert.NotNull(data.findShop(102, true));
        Assert.Equal("cry", data.findItem(600).emotion_name);
        Assert.Null(data.findItem(1));
        // Debug mode lifts the release filter, so find returns bow and findItem(1) reaches wave.
        data.IsDebugEmotionMode = true;
        Assert.NotNull(data.find(102));
        Assert.Equal("wave", data.findItem(1).emotion_name);
        data.IsDebugEmotionMode = false;

        // Saved once per player under persistentDataPath; an existing save is kept.
        data.SaveReleaseData(7);
        string path = Path.Combine(Application.persistentDataPath, "7_EmotionReleaseData.dat");
        Assert.True(File.Exists(path));
        // The flags now read wave and bow true, cry false. The second save leaves the file from
        // the first save in place.
        data.IsReleaseCheck(new[] { 102 });
        data.SaveReleaseData(7);
        // Player 8 has no file, so loading leaves the current flags as they were.
        data.LoadReleaseData(8);
        Assert.Equal(new[] { true, true, false }, data.GetReleaseData());
        data.LoadReleaseData(7);
        Assert.Equal(new[] { true, false, true }, data.GetReleaseData());
        data.DeleteReleaseData(7);
        Assert.False(File.Exists(path));

        // Weighted start effect: 0.5 covers keys 1..5000 and 2.0 the next 20000.
        EmotionElement wave = data.find(101);
        // Key 4999 falls in fx_a's span and 5000 starts fx_b's. 25000 is past both spans, and cry
        // has no effect id, so both of those give null.
        Assert.Equal("fx_a", wave.GetRandomStartEffect(4999).effect_id);
        Assert.Equal("fx_b", wave.GetRandomStartEffect(5000).effect_id);
        Assert.Equal("fx_b", wave.GetRandomStartEffect(1024999).effect_id);
        Assert.Null(wave.GetRandomStartEffect(25000));
        Assert.Null(data.find(103).GetRandomStartEffect(0));

        // Older tables key translations by emotion_no and lack the later columns.
        StringTable.SetTexts("Emotion2_1\tBow\nEmotion102_1\tNo", null);
        StringTable.languageType = StringTable.LanguageType.ENGLISH;
        // ToBytes(0, 7) writes a version 7 table. Its row stops after the item column, so with no
        // second number, find(2) matches on emotion_no.
        byte[] old = new TableWriter().Row().Byte(2).Byte(0).Utf8Len1("bow").Utf8Len1("").Utf8Len1("").Utf8Len1("").Float(1f).Utf8Len2("d").Utf8Len1("")
            .Bool(false).Bool(false).Float(0f).Float(0f).Utf8Len1("").Bool(false).Int(0).Int(0).Int(500).ToBytes(0, 7);
        data.create(old, old.Length);
        // The language is English only during create, yet the name stays "Bow" after switching
        // back, so the translation is taken at load time.
        StringTable.languageType = StringTable.LanguageType.JAPANESE;
        Assert.Equal("Bow", data.find(2).emotion_name);
        Assert.Equal("d", data.find(2).emotion_Description);
    }

    [Fact]
    public void MotionsAndCameraPresetsLoad()
    {
        TableWriter motions = new TableWriter();
        // Rows are a sex byte and a weapon type byte, then strings ending in the motion path and
        // the motion name, then a voice start time.
        foreach (object[] m in new[] { new object[] { 0, 2, "m_sw_stand" }, new object[] { 1, 2, "f_sw_stand" }, new object[] { 0, 3, "m_ax_stand" } })
            motions.Row().Byte((int)m[0]).Byte((int)m[1]).Utf8Len1("p").Utf8Len1("motion/" + m[2]).Utf8Len1("cm_standby").Utf8Len1("v").Float(0.25f);
        // Preview id 5: orthographic flag, field of view 30, position 1,2,3, rotation 10,20,0,
        // then 0.5 and a dolly-out limit of 4.
        byte[] preview = new TableWriter().Row().Int(5).Bool(true).Float(30f).Float(1f).Float(2f).Float(3f).Float(10f).Float(20f).Float(0f).Float(0.5f).Float(4f).ToBytes();
        GlobalResources g = Start(new Dictionary<string, byte[]> { { "sysMotionData", motions.ToBytes() }, { "previewSettingData", preview } });

        SysmotionElement motion = g.sysMotionData.findElem(1, 2, 0, "cm_standby");
        Assert.Equal("motion/f_sw_stand", motion.file_path);
        Assert.Equal(0.25f, motion.voiceStartTime);
        // Weapon type 3 with a third argument of 6 still finds m_ax_stand. Type 255 has no row.
        Assert.Equal("motion/m_ax_stand", g.sysMotionData.findElem(0, 3, 6, "cm_standby").file_path);
        Assert.Null(g.sysMotionData.findElem(0, 255, 255, "cm_standby"));

        AnimationClip clip = null;
        // The first call returns a non-null value and hands the clip to the callback. The second
        // call returns null but passes the same clip, so the clip is kept after the first load.
        Assert.NotNull(motion.GetAnimationClip(c => clip = c));
        Assert.Equal("f_sw_stand", clip.name);
        AnimationClip again = null;
        Assert.Null(motion.GetAnimationClip(c => again = c));
        Assert.Same(clip, again);

        GameObject obj = new GameObject("PreviewCamera");
        Camera camera = obj.AddComponent<Camera>();
        UIViewport viewport = obj.AddComponent<UIViewport>();
        // PreviewSetting sets the camera and also the UIViewport on the same GameObject, whose
        // fullSize takes the field of view.
        g.previewSettingData.Find(5).PreviewSetting(camera);
        Assert.Equal(new Vector3(1f, 2f, 3f), camera.transform.localPosition);
        Assert.True(new Vector3(10f, 20f, 0f) == camera.transform.eulerAngles);
        Assert.True(camera.orthographic);
        Assert.Equal(30f, camera.fieldOfView);
        Assert.Equal(30f, viewport.fullSize);
        Assert.Equal(4f, g.previewSettingData.Find(5).DollyOutLimit);
    }

    [Fact]
    public void ShortcutTablesLoadAndFieldsChangeFixedShortcuts()
    {
        // Setting 50 has three entries of kind, from id and to id: kind 2 300 to 301, an all-zero
        // entry, and kind 3 999 to 998. Setting 51 holds only zero entries.
        byte[] settings = new TableWriter()
            .Row().Int(50).Byte(2).Int(300).Int(301).Byte(0).Int(0).Int(0).Byte(3).Int(999).Int(998)
            .Row().Int(51).Byte(0).Int(1).Int(2).Byte(0).Int(0).Int(0).Byte(0).Int(0).Int(0).ToBytes();
        // The default shortcut row is index 1, kind 2, id 300 and emotion id 7. The fixed
        // shortcuts are kind 2 id 300 and kind 3 id 400.
        GlobalResources g = Start(new Dictionary<string, byte[]> {
            { "defaultShortcutData", new TableWriter().Row().Byte(1).Byte(2).Int(300).Int(7).ToBytes() },
            { "fixedShortcutData", new TableWriter().Row().Byte(0).Byte(2).Int(300).Row().Byte(1).Byte(3).Int(400).ToBytes() },
            { "fixedShortcutSettingsData", settings } });

        IShortcutElement shortcut = g.defaultShortcutData.elements[0];
        Assert.Equal(new[] { 1, 2, 300 }, new[] { shortcut.index, shortcut.kind, shortcut.id });
        Assert.Equal(7, ((IEmotionShortcutElement)shortcut).emoId);
        FixedShortcutElement[] fixedSlots = g.fixedShortcutData.elements;
        Assert.Equal(400, fixedSlots[1].id);

        FixedShortcutSettingsData data = g.fixedShortcutSettingsData;
        FixedShortcutSettingsElement field = data.find(50).Value;
        // The all-zero entry is not counted in changeList.
        Assert.Equal(2, field.changeList.Count);
        // A change needs both kind and id to match. Kind 2 id 300 becomes 301; kind 3 id 400 and
        // kind 3 id 300 stay as they are; setting 51 changes nothing.
        Assert.Equal(301, data.ChangeShortcutID(fixedSlots[0], field));
        Assert.Equal(400, data.ChangeShortcutID(fixedSlots[1], field));
        Assert.Equal(300, data.ChangeShortcutID(new FixedShortcutElement { kind = 3, id = 300 }, field));
        Assert.Equal(300, data.ChangeShortcutID(fixedSlots[0], data.find(51).Value));
        // find returns a nullable value, which is null for an unknown field.
        Assert.Null(data.find(52));

        // Version 0 tables carry no emotion id.
        byte[] old = new TableWriter().Row().Byte(1).Byte(2).Int(300).ToBytes(0, 0);
        g.defaultShortcutData.create(old, old.Length);
        Assert.Equal(0, g.defaultShortcutData.elements[0].emoId);
    }
}
