/// <summary>
/// Growth values for each mob stat.
/// </summary>
public class MobGlowInfo
{
    public float glow_hp;                   // HPのグロウ
    public float glow_str;                  // STRのグロウ
    public float glow_int;                  // INTのグロウ
    public float glow_vit;                  // VITのグロウ
    public float glow_men;                  // MENのグロウ
    public float glow_dex;                  // DEXのグロウ
    public float glow_min_atk;              // 攻撃力（最小）のグロウ
    public float glow_max_atk;              // 攻撃力（最大）のグロウ
    public float glow_min_magatk;           // 魔法攻撃力（最小）のグロウ
    public float glow_max_magatk;           // 魔法攻撃力（最大）のグロウ
    public float glow_phydef;               // 物理防御力のグロウ
    public float glow_magdef;               // 魔法防御力のグロウ
}
