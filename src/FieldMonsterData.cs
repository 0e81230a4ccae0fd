using System.Collections.Generic;

/// <summary>
/// フィールドに配置されているモンスター
/// </summary>
public class FieldMonster
{
    /// <summary>
    /// フィールド番号
    /// </summary>
    public int field_no;

    /// <summary>
    /// モンスター番号
    /// </summary>
    public int monster_no;

    /// <summary>
    /// モンスターステータス番号
    /// </summary>
    public int mobstatus_no;

    /// <summary>
    /// モンスターステータスレベル
    /// </summary>
    public int mobstatus_lv;

    /// <summary>
    /// リスポーン時間（フィールド）
    /// </summary>
    public short respawn_interval;

    /// <summary>
    /// リスポーン領域（始点）
    /// </summary>
    public UnityEngine.Vector3 respawn_begin;

    /// <summary>
    /// リスポーン領域（終点）
    /// </summary>
    public UnityEngine.Vector3 respawn_end;

    /// <summary>
    /// グループ番号
    /// </summary>
    public int group_no;

    /// <summary>
    /// 出現率
    /// </summary>
    public float weight;

    /// <summary>
    /// 条件ステート（緊急フラグ）
    /// </summary>
    public int cond_state;
}

/// <summary>
/// フィールドモンスターデータ
/// </summary>
public class FieldMonsterData : Avabel.DataListAbstract<int, FieldMonster>
{
    /// <summary>
    /// 作成（親クラス実装）
    /// </summary>
    public override bool Create(byte[] bytes)
    {
        // Records are grouped under their field number key, so one key maps to a list of monsters.
        return Create(bytes, ReadKey, ReadElement, KeyGet);
    }

    /// <summary>
    /// KEY取得
    /// </summary>
    private int KeyGet(FieldMonster element)
    {
        return element.field_no;
    }
    
    /// <summary>
    /// KEY読み込み
    /// </summary>
    private int ReadKey(Avabel.BinaryStreamReader reader)
    {
        return reader.ReadInt();
    }

    /// <summary>
    /// 要素読み込み
    /// </summary>
    private FieldMonster ReadElement(Avabel.BinaryStreamReader reader)
    {
        FieldMonster element = new FieldMonster();

        // Read order must match the binary layout; note that level comes before status number
        // here, unlike the field order.
        element.field_no = reader.ReadInt(); // フィールド番号（十万の位：1=依頼、2＝フィールド、3＝タワー、4＝公開クエスト 万以下：フィールド番号）
        element.monster_no = reader.ReadInt(); // モンスター番号
        element.mobstatus_lv = reader.ReadShort(); // モンスターステータスレベル
        element.mobstatus_no = reader.ReadInt(); // モンスターステータス番号
        element.respawn_interval = reader.ReadShort(); // リスポーン時間（フィールド）
        element.respawn_begin.x = reader.ReadFloat(); // リスポーン領域（始点）
        element.respawn_begin.y = reader.ReadFloat();
        element.respawn_begin.z = reader.ReadFloat();
        element.respawn_end.x = reader.ReadFloat(); // リスポーン領域（終点）
        element.respawn_end.y = reader.ReadFloat();
        element.respawn_end.z = reader.ReadFloat();
        element.group_no = reader.ReadInt(); // グループ番号
        element.weight = reader.ReadFloat(); // 出現率
        element.cond_state = reader.ReadShort(); // 条件ステート（緊急フラグ）
        // The last two columns are read only to advance the reader.
        reader.ReadInt(); // ゲストユーザー指定フラグ
        reader.ReadShortString(); // ミッションクリアフラグ

        return element;
    }

    /// <summary>
    /// フィールド内に配置されているモンスター情報リストを取得
    /// </summary>
    public List<FieldMonster> GetMobsInField(int field_no)
    {
        return FindInternal(field_no);
    }

    /// <summary>
    /// フィールド内に配置されているモンスター番号リストを取得
    /// </summary>
    public int[] GetMobNosInField(int field_no)
    {
        // Throws if the field has no entry, since a null list is enumerated.
        List<FieldMonster> result = FindInternal(field_no);

        List<int> monster_nos = new List<int>();
        foreach (FieldMonster element in result)
        {
            // Keeps only the first occurrence of each monster number, in table order; the check is
            // linear, so quadratic for large lists.
            if (monster_nos.Exists(item => element.monster_no == item))
            {
                // すでに登録されているデータがあるのでスキップ
                continue;
            }

            // モンスター番号を登録
            monster_nos.Add(element.monster_no);
        }

        return monster_nos.ToArray();
    }
}
