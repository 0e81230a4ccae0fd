/// <summary>
/// Holds one monster's table values: model and scale, stats, growth, combat ranges and up to ten
/// damage areas. It also looks up the monster's defensive element and its race row. The constructor
/// sets the starting values: small scale, height 2, hit motion on, not a reincarnation mob and ten
/// empty damage areas, while the HP cap starts at 1.
/// </summary>
public class Monster
{
    public enum IconType : int
    {
		MOB,
		BOSS,
		MOB_R,
        CORE
    };

    public enum HitMotionFlag : byte
    {
        HIT_MOTION_FALSE,
        HIT_MOTION_TRUE
    }
    
    public const int MONSTERNO_EMPTY = 0;

	public const int MONSTERMODELSTATUS_EMPTY = 0; // モデル無し
	public const int MONSTERMODELSTATUS_RESERVE = 1; // モデルデータ引当てされている
	public const int MONSTERMODELSTATUS_COMPLETE = 2; // モデルデータ読込み済み

	public const byte SCALE_SMALL = 0; // 小
	public const byte SCALE_BIG = 1; // 大

	public int monster_no;						// 番号
	public string monster_jname;				// 名前
	public string msh_name;						// ボーン（mshファイル名）
	public byte scale;							// スケール（小、大）
	public float tall;							// 身長
	public sbyte monstertype_no;				// モブ種別No
	public byte monsteraction_no;				// モブアクションNo
	public byte hit_motion_enabled;             // ヒットモーション有無フラグ
	public short level_no;					// モブレベル
	public float status_mspd;					// 基本移動速度
	public sbyte atk_element_no;				// 攻撃時属性No
	public sbyte def_element_no;				// 防御時属性No
	public int status_mhp = 1;					// HP上限値
	public int status_msp;
	public int status_exp;						// 経験値
	public int status_money;					// JP
	public int status_str;						// 腕力
	public int status_int;						// 知能
	public int status_vit;						// 体力
	public int status_men;						// 精神力
	public int status_dex;						// 器用
	public int weapon_min_atk;					// 攻撃力（最小）
	public int weapon_max_atk;					// 攻撃力（最大）
	public int weapon_min_magatk;				// 魔法攻撃力（最小）
	public int weapon_max_magatk;				// 魔法攻撃力（最大）
	public int weapon_critical;					// クリティカル補正値
	public int weapon_hit;						// 攻撃命中補正値
	public int protector_phydef;				// 物理防御力
	public int protector_magdef;				// 魔法防御力
	public short invalid_range;                 // 攻撃無効距離
	public short attack_length;					// 攻撃距離
	public sbyte cost;							// コスト
	public byte race;							// 種族
	/// <summary>
	/// The constructor does not create this, so it stays null until assigned.
	/// </summary>
	public MobGlowInfo glow;                    // グロウ情報
	public DamageArea[] damage_area;            // ダメージ判定エリア
	public string ai_skill_set_id;				// AIスキルセットID
    public float model_scale; // 大きさ
    public byte hp_bar_type; // HPバーの表示形式
    public bool is_reincarnation_mob;   // リインカネのモブン

	public bool not_slip_through_by_skill;      // スキルのスルー判定除外（true：除外する、false：除外しない）

	public Monster ()
	{
		monster_no = 0;
		monster_jname = string.Empty;
		msh_name = string.Empty;
		scale = SCALE_SMALL;
		tall = 2f;
		// All ten areas are allocated up front with radius 0 and no bone, so any slot can be
		// indexed without a null check, and unused slots keep radius 0.
		damage_area = new DamageArea[10];
		for (int ii = 0; ii < damage_area.Length; ii++ )
		{
			damage_area[ii] = new DamageArea();

			damage_area[ii].damage_radius = 0f;
			damage_area[ii].bone_name = string.Empty;
			damage_area[ii].position_x = 0f;
			damage_area[ii].position_y = 0f;
			damage_area[ii].position_z = 0f;
		}
		// The byte holds a HitMotionFlag value, 1 for on and 0 for off.
		hit_motion_enabled = (byte)HitMotionFlag.HIT_MOTION_TRUE;
        is_reincarnation_mob = false;
	}

	/**
	 * 属性情報
	 */
	public ElementType GetElementType()
	{
		// Uses the defensive element, not atk_element_no.
		return (ElementType)def_element_no;
	}

	public MonsterRaceElement GetRaceElement()
	{
		// Looks up the race row by the race byte in the global race table.
		return GlobalResources.GLOBAL_RESOURCES.monsterRaceData.find( race );
	}
}
