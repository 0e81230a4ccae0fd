using Avabel;

/// <summary>
/// フィールドモブステータス
/// </summary>
public class FieldMobStatus
{
    /// <summary>
    /// 番号
    /// </summary>
    public int no;

    /// <summary>
    /// モブアクションNo
    /// </summary>
    public byte mobaction_no;

    /// <summary>
    /// ステータスレベル
    /// </summary>
    public short status_level;

    /// <summary>
    /// HP上限値
    /// </summary>
    public int status_mhp;

    /// <summary>
    /// 腕力
    /// </summary>
    public int status_str;

    /// <summary>
    /// 知能
    /// </summary>
    public int status_int;

    /// <summary>
    /// 体力
    /// </summary>
    public int status_vit;

    /// <summary>
    /// 精神力
    /// </summary>
    public int status_men;

    /// <summary>
    /// 器用
    /// </summary>
    public int status_dex;

    /// <summary>
    /// 攻撃力（最小）
    /// </summary>
    public int weapon_min_atk;

    /// <summary>
    /// 攻撃力（最大）
    /// </summary>
    public int weapon_max_atk;

    /// <summary>
    /// 魔法攻撃力（最小）
    /// </summary>
    public int weapon_min_magatk;

    /// <summary>
    /// 魔法攻撃力（最大）
    /// </summary>
    public int weapon_max_magatk;

    /// <summary>
    /// 物理防御力
    /// </summary>
    public int protector_phydef;

    /// <summary>
    /// 魔法防御力
    /// </summary>
    public int protector_magdef;

    /// <summary>
    /// 経験値
    /// </summary>
    public int drop_exp;

    /// <summary>
    /// JOB経験値
    /// </summary>
    public int drop_jobexp;

    /// <summary>
    /// JP
    /// </summary>
    public int drop_money;
}
