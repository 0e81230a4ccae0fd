/*
 * Tests the monster tables that Archive.Start loads into the shared GlobalResources, plus the
 * capsule, cylinder and cone hit helpers. Each test builds rows with writer helpers whose call
 * order is the column order, then starts the archive and reads through G. A second ToBytes
 * argument sets the table version the loader sees, and some columns are read only from a given
 * version, as the version tests show. Every Start replaces the global tables, so each test starts
 * its own set before reading.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MonstersTests
{
    /// <summary>
    /// Reads the static global instance, which each Archive.Start call replaces.
    /// </summary>
    static GlobalResources G { get { return GlobalResources.GLOBAL_RESOURCES; } }

    /// <summary>
    /// Writes one monsterData row: three names, five animation strings, the stats, defence element
    /// and race, then ten damage areas. Each damage area is a float, a bone name and three floats.
    /// Five Shorts, six Ints (100 to 105), twelve floats and the AI columns follow.
    /// </summary>
    static void MonsterRow(TableWriter w, int no, string jname, string mesh, int defElement, int race)
    {
        w.Row().Int(no).Utf8Len2("en").Utf8Len2(jname).Utf8Len2(mesh);
        for (int i = 0; i < 5; i++) w.Utf8Len2("anim");
        w.Byte(1).Float(3f).Byte(0).Byte(0).Short(20).Int(900).Float(1.5f).Byte(1).Byte(defElement).Int(50).Int(60).Short(1).Short(7).Short(2).Byte(race);
        for (int i = 0; i < 10; i++) w.Float(i).Utf8Len2("bone" + i).Float(0f).Float(1f).Float(2f);
        for (int i = 0; i < 5; i++) w.Short(10 + i);
        for (int i = 0; i < 6; i++) w.Int(100 + i);
        for (int i = 0; i < 12; i++) w.Float(0.5f);
        w.Int(0).Utf8Len2("ai" + no).Byte(0).Int(0).Int(0).Int(0).Int(0).Int(0).Float(1.25f).Byte(2).Bool(true).Bool(false);
    }

    /// <summary>
    /// Unity's Vector3 == compares approximately, so positions produced by rotations pass where
    /// exact Assert.Equal could fail on rounding.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True(expected == actual, expected + " != " + actual);
    }

    /// <summary>
    /// The book flag is read only from table version 1, so races saved at version 0 never show in
    /// the mob book.
    /// </summary>
    static void Race(TableWriter w, int id, string name, bool book)
    {
        w.Row().Byte(id).Utf8Len1(name).Bool(book);
    }

    /// <summary>
    /// Field and monster come first; the same pair may be written more than once to test duplicate
    /// handling.
    /// </summary>
    static void Placement(TableWriter w, int field, int monster)
    {
        w.Row().Int(field).Int(monster).Short(3).Int(4).Short(30);
        for (int i = 0; i < 6; i++) w.Float(i);
        w.Int(1).Float(0.5f).Short(1).Int(0).Utf8Len2("m");
    }

    /// <summary>
    /// Ten mob slots are padded with 0, and six floats 0 to 5 follow. Version 1 adds a Short
    /// (cond_state) and version 2 adds a string, matching the version passed to ToBytes.
    /// </summary>
    static void Spawn(TableWriter w, int start, int last, int[] mobs, int version)
    {
        w.Row().Int(start).Int(last);
        for (int i = 0; i < 10; i++) w.Int(i < mobs.Length ? mobs[i] : 0);
        for (int i = 0; i < 6; i++) w.Float(i);
        if (version >= 1) w.Short(1);
        if (version >= 2) w.Utf8Len1("bandit");
    }

    /// <summary>
    /// Writes a hit area: group, area number, position type with three floats, direction type with
    /// two angle floats, then movement columns ending in the option text.
    /// </summary>
    static void Attack(TableWriter w, int group, int area, int positionType, float x, float y, float z, int directionType)
    {
        w.Row().Int(group).Int(area).Float(100f).Byte(1).Byte(positionType).Float(x).Float(y).Float(z)
            .Byte(directionType).Float(15f).Float(30f).Byte(2).Float(500f).Byte(1).Utf8Len2("opt");
    }

    static byte[] Monsters()
    {
        TableWriter w = new TableWriter();
        MonsterRow(w, 12, "Slime", "slime_a", 3, 2);
        MonsterRow(w, 13, "Wolf", "wolf_a", 5, 1);
        return w.ToBytes();
    }

    [Fact]
    public void MonsterTablesLoadedAtStartAnswerLookups()
    {
        TableWriter races = new TableWriter();
        Race(races, 1, "Animal", true);
        Race(races, 2, "Insect", false);
        TableWriter drops = new TableWriter();
        // Drop rows are keyed by mesh name; Find(13) reaches "wolf_a" through monster 13's mesh,
        // and monster 12's "slime_a" has no row.
        drops.Row().Utf8Len1("bat_a").Int(2);
        drops.Row().Utf8Len1("wolf_a").Int(4);
        TableWriter places = new TableWriter();
        Placement(places, 200001, 13);
        Placement(places, 200001, 12);
        Placement(places, 200001, 13);
        Placement(places, 200002, 12);
        TableWriter spawns = new TableWriter();
        Spawn(spawns, 5, 9, new[] { 12, 13 }, 2);
        TableWriter collects = new TableWriter();
        // Preview id 5 links this row to the previewSettingData row 5 written below.
        collects.Row().Utf8Len1("wolf_a").Int(13).Int(-2).Int(250).Int(5);
        TableWriter previews = new TableWriter();
        previews.Row().Int(5).Bool(true).Float(30f).Float(1f).Float(2f).Float(3f).Float(0f).Float(0f).Float(0f);
        Archive.Start(new Dictionary<string, byte[]> {
            { "monsterData", Monsters() }, { "monsterRaceData", races.ToBytes(0, 1) }, { "monsterDropData", drops.ToBytes() },
            { "fieldMonsterData", places.ToBytes() }, { "randomFieldMonster", spawns.ToBytes(0, 2) },
            { "monsterCollectsData", collects.ToBytes(0, 2) }, { "previewSettingData", previews.ToBytes(0, 0) } });

        Monster wolf = G.monsterData.find(13);
        Assert.Equal("Wolf", wolf.monster_jname);
        Assert.Equal("wolf_a", wolf.msh_name);
        Assert.Equal(ElementType.Light1, wolf.GetElementType());
        Assert.Equal("Animal", wolf.GetRaceElement().name);
        Assert.Equal(2, wolf.cost);
        // The tenth damage area keeps its own bone name, which shows all ten groups are read in
        // order.
        Assert.Equal("bone9", wolf.damage_area[9].bone_name);
        // The last of the six Ints (100 + 5) lands in protector_magdef.
        Assert.Equal(105, wolf.protector_magdef);
        Assert.Equal("ai13", wolf.ai_skill_set_id);
        Assert.Equal(1.25f, wolf.model_scale);
        Assert.True(wolf.is_reincarnation_mob);
        Assert.Null(G.monsterData.find(99));

        Assert.Null(G.monsterDropData.Find(12));
        Assert.Equal(4, G.monsterDropData.Find(13).item_kind_num);

        Assert.Equal("Insect", G.monsterRaceData.find(2).name);
        Assert.Null(G.monsterRaceData.find(3));
        // Only race 1 was written with the book flag set.
        Assert.Equal(new byte[] { 1 }, G.monsterRaceData.GetDisplayMobBookElements().Select(e => e.id));

        MonsterCollectsElement collect = G.monsterCollectsData.find(13);
        Assert.Equal("wolf_a", collect.mesh_name);
        Assert.Equal(-2f, collect.y_correction);
        Assert.Equal(250f, collect.scale);
        // The collect row follows its preview id to previewSettingData and finds view size 30.
        Assert.Equal(30f, collect.GetPreviewElement().view_size);
        Assert.Null(G.monsterCollectsData.find(12));

        // Field 200001 has three placement rows, and duplicates are kept in the count. The number
        // list drops the repeat of 13 and keeps first-seen order.
        Assert.Equal(3, G.fieldMonsterData.GetMobsInField(200001).Count);
        Assert.Equal(new[] { 13, 12 }, G.fieldMonsterData.GetMobNosInField(200001));
        Assert.Equal(new[] { 12 }, G.fieldMonsterData.GetMobNosInField(200002));

        RandomFieldMonster spawn = Assert.Single(G.randomFieldMonster);
        Assert.Equal(9, spawn.field_no_last);
        Assert.Equal(2, spawn.mob_noS_num);
        // The respawn end is the last three of the six floats, 3, 4 and 5.
        Assert.Equal(new Vector3(3f, 4f, 5f), spawn.respawn_end);
    }

    [Fact]
    public void NamesFollowLanguage()
    {
        TableWriter races = new TableWriter();
        Race(races, 1, "Animal", true);
        Race(races, 2, "Insect", true);
        Dictionary<string, byte[]> tables = new Dictionary<string, byte[]> {
            { "monsterData", Monsters() }, { "monsterRaceData", races.ToBytes(0, 0) } };
        Archive.Start(tables, 1, SystemLanguage.English, "Monsters000012_1\tBlue slime\nMonsters13_1\tGrey wolf\nMonsterRaces2_1\tBug\n");
        // Padded key first, then the plain number; no text keeps the stored name.
        Assert.Equal("Blue slime", G.monsterData.find(12).monster_jname);
        Assert.Equal("Grey wolf", G.monsterData.find(13).monster_jname);
        Assert.Equal("Bug", G.monsterRaceData.find(2).name);
        Assert.Equal("Animal", G.monsterRaceData.find(1).name);
        // Before version 1 the book flag is not read.
        Assert.Empty(G.monsterRaceData.GetDisplayMobBookElements());

        // With Japanese the text entries are ignored, and the stored names come back.
        Archive.Start(tables, 1, SystemLanguage.Japanese, "Monsters000012_1\tBlue slime\nMonsterRaces2_1\tBug\n");
        Assert.Equal("Slime", G.monsterData.find(12).monster_jname);
        Assert.Equal("Insect", G.monsterRaceData.find(2).name);
    }

    [Fact]
    public void CollectionColumnsByVersion()
    {
        TableWriter w = new TableWriter();
        w.Row().Utf8Len1("slime_a").Int(12).Int(-2).Int(250).Int(5);
        // create can be called again on the same instance; the second call reads the row again
        // under the newer version.
        MonsterCollectsData data = new MonsterCollectsData();
        byte[] bytes = w.ToBytes(0, 0);
        data.create(bytes, bytes.Length);
        MonsterCollectsElement old = data.find(12);
        // At version 0 only the mesh and number are read; y correction defaults to 0, scale to 400
        // and preview to 0.
        Assert.Equal(new[] { 0f, 400f, 0f }, new[] { old.y_correction, old.scale, old.preview_id });
        bytes = w.ToBytes(0, 1);
        data.create(bytes, bytes.Length);
        MonsterCollectsElement v1 = data.find(12);
        // Version 1 reads y correction and scale, but the preview id still stays 0; the first
        // test, at version 2, does get it.
        Assert.Equal(new[] { -2f, 250f, 0f }, new[] { v1.y_correction, v1.scale, v1.preview_id });
    }

    [Fact]
    public void SpawnRulesByVersion()
    {
        TableWriter w = new TableWriter();
        Spawn(w, 7, 0, new[] { 12, 0, 13, -1 }, 0);
        byte[] bytes = w.ToBytes(0, 0);
        RandomFieldMonster old = RandomFieldMonster.CreateList(new ByteArrayInputStream(bytes, bytes.Length))[0];
        // A last field of 0 is the start field; every filled slot counts, gaps too.
        Assert.Equal(7, old.field_no_last);
        Assert.Equal(2, old.mob_noS_num);
        // Version 0 has no cond_state column, so it stays 0.
        Assert.Equal(0, old.cond_state);

        w = new TableWriter();
        Spawn(w, 1, 2, new[] { 5 }, 1);
        Spawn(w, 3, 4, new[] { 6 }, 1);
        bytes = w.ToBytes(0, 1);
        List<RandomFieldMonster> list = RandomFieldMonster.CreateList(new ByteArrayInputStream(bytes, bytes.Length));
        // At version 1 every row reads its Short(1) cond_state, and the row boundaries stay
        // aligned.
        Assert.Equal(new[] { 1, 1 }, list.Select(e => e.cond_state));
        Assert.Equal(4, list[1].field_no_last);
    }

    [Fact]
    public void AttackGroupsLoadedAtStartGiveOffsetsAndAngles()
    {
        TableWriter w = new TableWriter();
        Attack(w, 3, 1, AttackCollisionGroupElement.POSITION_TYPE_COORDINATES, 1f, 2f, 3f, AttackCollisionGroupElement.DIRECTION_TYPE_SPECIFIED);
        Attack(w, 4, 9, AttackCollisionGroupElement.POSITION_TYPE_VECTOR_LENGTH, 0f, 90f, 2f, AttackCollisionGroupElement.DIRECTION_TYPE_TARGET);
        Attack(w, 3, 2, AttackCollisionGroupElement.POSITION_TYPE_VECTOR_LENGTH, 90f, 0f, 2f, AttackCollisionGroupElement.DIRECTION_TYPE_CAMERA);
        // Groups 3 and 4 are interleaved in the rows; find(3) must still collect areas 1 and 2 in
        // row order.
        Archive.Start(new Dictionary<string, byte[]> { { "attackCollisionGroupData", w.ToBytes() } }, 1);

        AttackCollisionGroupElement[] group = G.attackCollisionGroupData.find(3);
        Assert.Equal(new[] { 1, 2 }, group.Select(e => e.hit_area_no));
        Assert.Equal("opt", group[0].move_type_opt);
        Assert.Equal(500f, group[0].move_speed);
        Assert.Equal(new Vector3(1f, 2f, 3f), group[0].getPosition());
        // The two angle floats become x and y, and z is 0.
        Assert.Equal(new Vector3(15f, 30f, 0f), group[0].getAngle());
        Assert.False(group[0].IsSpecifiedDirectionByUser);

        // Polar: y turns the forward axis toward +x, x tilts it down; z is the length.
        Near(new Vector3(0f, -2f, 0f), group[1].getPosition());
        Assert.Equal(Vector3.zero, group[1].getAngle());
        Assert.True(group[1].IsSpecifiedDirectionByUser);
        AttackCollisionGroupElement turned = G.attackCollisionGroupData.find(4)[0];
        // A y angle of 90 turns the forward length 2 onto +x, giving (2, 0, 0).
        Near(new Vector3(2f, 0f, 0f), turned.getPosition());
        Assert.Equal(Vector3.zero, turned.getAngle());
        Assert.Empty(G.attackCollisionGroupData.find(5));

        // A position type matching neither constant gives the zero vector.
        turned.position_type = 0;
        Assert.Equal(Vector3.zero, turned.getPosition());
    }

    [Fact]
    public void CapsuleAgainstSphere()
    {
        // A capsule along x from 0 to 10 with radius 1. A sphere of radius 1 hits when its centre
        // lies within 2 of the axis segment: 1.5 hits, 2.5 misses.
        Capsule capsule = new Capsule(Vector3.zero, new Vector3(10f, 0f, 0f), 1f);
        Sphere3 sphere = new Sphere3(new Vector3(5f, 1.5f, 0f), 1f);
        Assert.True(capsule.Hit(sphere));
        // Reset returns the same sphere after moving it, which the Center check confirms.
        Assert.False(capsule.Hit(sphere.Reset(new Vector3(5f, 2.5f, 0f), 1f)));
        Assert.Equal(new Vector3(5f, 2.5f, 0f), sphere.Center);
        // Before the start and past the end the nearest axis point is an end point.
        Assert.True(capsule.Hit(sphere.Reset(new Vector3(-1.9f, 0f, 0f), 1f)));
        // From the end point (0,0,0), the centre (-1.5,1.5,0) is about 2.12 away, beyond the
        // combined radius of 2. The point 1.9 past the end is within it.
        Assert.False(capsule.Hit(sphere.Reset(new Vector3(-1.5f, 1.5f, 0f), 1f)));
        Assert.True(capsule.Hit(sphere.Reset(new Vector3(11.9f, 0f, 0f), 1f)));
        Assert.False(capsule.Hit(sphere.Reset(new Vector3(11.5f, 1.5f, 0f), 1f)));
        // A capsule without length is a sphere.
        capsule.Reset(Vector3.zero, Vector3.zero, 1f);
        // With both ends at the origin the reach is 2 in any direction: 1.9 hits and 2.1 misses.
        Assert.True(capsule.Hit(sphere.Reset(new Vector3(1.9f, 0f, 0f), 1f)));
        Assert.False(capsule.Hit(sphere.Reset(new Vector3(2.1f, 0f, 0f), 1f)));
    }

    [Fact]
    public void CylinderTests()
    {
        Cylinder cylinder = new Cylinder(Vector3.zero, 1f, 4f);
        // Height 4 gives a half height of 2.
        Assert.Equal(2f, cylinder.HalfHeight);
        Assert.True(cylinder.isHit(new Vector3(1.5f, 0f, 0f), 1f, 2f));
        // Outside the height span.
        Assert.False(cylinder.isHit(new Vector3(0f, 3.1f, 0f), 1f, 2f));
        Assert.False(cylinder.isHit(2f, new Vector3(0f, -3.1f, 0f), 1f, 2f));
        // The first test measures in 3D, the second on the ground and scales the radius.
        Vector3 offset = new Vector3(1.8f, 2.5f, 0f);
        // The offset (1.8, 2.5, 0) is about 3.08 away in 3D, too far; on the ground it is 1.8
        // away, within the combined radius of 2.
        Assert.False(cylinder.isHit(offset, 1f, 2f));
        Assert.True(cylinder.isHit(1f, offset, 1f, 2f));
        Assert.False(cylinder.isHit(1f, new Vector3(2.5f, 0f, 0f), 1f, 2f));
        // At 2.5 on the ground a factor of 1 misses, and a factor of 1.5 widens the reach enough
        // to hit.
        Assert.True(cylinder.isHit(1.5f, new Vector3(2.5f, 0f, 0f), 1f, 2f));
    }

    [Fact]
    public void ConeMeshIsOffsetOnceByItsCentre()
    {
        Vector3 centre = new Vector3(1f, 2f, 3f);
        // The cone is built with length 10 and a 90 degree angle, once at the centre and once at
        // the origin, so the two meshes can be compared vertex by vertex.
        List<Vector3> vertices = HitCone.createCone(centre, 10f, 90f);
        List<Vector3> atOrigin = HitCone.createCone(Vector3.zero, 10f, 90f);
        Assert.Equal(24 * 6, vertices.Count);
        // Turned 90 degrees about x: +y goes to +z, +z to -y.
        Vector3 shift = new Vector3(1f, -3f, 2f);
        for (int i = 0; i < vertices.Count; i++) Near(atOrigin[i] + shift, vertices[i]);
        Near(shift, vertices[0]);
        Near(new Vector3(10f, 0f, 10f), atOrigin[1]);
        Near(new Vector3(0f, 0f, 10f), atOrigin[3]);

        GameObject cone = new GameObject("cone");
        HitCone hitCone = cone.AddComponent<HitCone>();
        // A material with no shader is enough to check that the renderer uses this instance as its
        // shared material.
        hitCone.prefabMaterial = new Material((Shader)null);
        hitCone.createRenderer(centre, 10f, 90f);
        Mesh mesh = cone.GetComponent<MeshFilter>().mesh;
        Assert.Equal(vertices, mesh.vertices);
        // The triangles are indices 0 to count-1 in order, so every three consecutive vertices
        // form one triangle.
        Assert.Equal(Enumerable.Range(0, vertices.Count), mesh.triangles);
        Assert.Same(hitCone.prefabMaterial, cone.GetComponent<MeshRenderer>().sharedMaterial);
    }
}
