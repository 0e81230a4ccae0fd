#define JP_VERSION

using UnityEngine;


/**
 * モンスター情報マスター
 * monster.dat を読み込み、管理するクラス
 **/
public class MonsterData : Avabel.DataDicAbstract<int, Monster>
{

	public MonsterData()
	{
		return;
	}

	// バイナリからモンスター情報マスターを作成する（外部データ用）
	public override bool Create(byte[] bytes)
	{
		return base.Create(bytes, ReadKey, ReadElement, KeyGet);
	}

	/// <summary>
	/// キーを取得する。
	/// </summary>
	/// <returns>キー。</returns>
	/// <param name="element">要素。</param>
	private int KeyGet(Monster element)
	{
		return element.monster_no;
	}

	/// <summary>
	/// キーとなるデータを読み込む。
	/// </summary>
	/// <returns>キー。</returns>
	/// <param name="reader">リーダ。</param>
	private int ReadKey(Avabel.BinaryStreamReader reader)
	{
		return reader.ReadInt();
	}

	/// <summary>
	/// 要素を読み込む。
	/// </summary>
	/// <returns>要素。</returns>
	/// <param name="reader">リーダ。</param>
	private Monster ReadElement(Avabel.BinaryStreamReader reader)
	{
		Monster impl = new Monster();

		// モンスター番号
		impl.monster_no = reader.ReadInt();
		// 名前(モンスター英語名)
		reader.SkipShortString();

		// モンスター日本語名
		impl.monster_jname = reader.ReadShortString();
		// モンスターメッシュ名
		impl.msh_name = reader.ReadShortString();
		// 【未使用】アニメーション名(歩き)
		reader.SkipShortString();
		// 【未使用】アニメーション名(待機)
		reader.SkipShortString();
		// 【未使用】アニメーション名(攻撃)
		reader.SkipShortString();
		// 【未使用】アニメーション名(被ダメージ)
		reader.SkipShortString();
		// 【未使用】アニメーション名(死亡)
		reader.SkipShortString();
		//  サイズ
		impl.scale = reader.ReadByte();
		// 体高
		impl.tall = reader.ReadFloat();
		// 【未使用】エリア-種類
		impl.monstertype_no = reader.ReadSByte();
		// 【未使用】アクション種類
		impl.monsteraction_no = reader.ReadByte();
		// モンスターレベル
		impl.level_no = reader.ReadShort();
		// HP
		impl.status_mhp = reader.ReadInt();
		// 移動速度
		impl.status_mspd = reader.ReadFloat();
		// 攻撃属性
		impl.atk_element_no = reader.ReadSByte();
		// 防御属性
		impl.def_element_no = reader.ReadSByte();
		// 獲得経験値
		impl.status_exp = reader.ReadInt();
		// 獲得Kina
		impl.status_money = reader.ReadInt();
		// 無効化範囲
		impl.invalid_range = reader.ReadShort();
		// 攻撃レンジ
		impl.attack_length = reader.ReadShort();
		// 召喚コスト
		impl.cost = (sbyte)reader.ReadShort();
		// モンスター種族
		impl.race = reader.ReadByte();

		// 攻撃判定情報は読み込んでおくが、仕様が把握できていないので
		// 使用しない方針
		foreach (DamageArea damage_area in impl.damage_area) {
			// 攻撃徹底　半径
			damage_area.damage_radius = reader.ReadFloat();
			// 攻撃徹底　ボーン名
			damage_area.bone_name = reader.ReadShortString();
			// 攻撃徹底　位置(Local)
			damage_area.position_x = reader.ReadFloat();
			// 攻撃徹底　位置(Local)
			damage_area.position_y = reader.ReadFloat();
			// 攻撃徹底　位置(Local)
			damage_area.position_z = reader.ReadFloat();
		}

		// 暫定
		impl.glow = new MobGlowInfo();

		// モンスターのステータス(STR)
		impl.status_str = reader.ReadShort();
		// モンスターのステータス(VIT)
		impl.status_vit = reader.ReadShort();
		// モンスターのステータス(MEN)
		impl.status_men = reader.ReadShort();
		// モンスターのステータス(DEX)
		impl.status_dex = reader.ReadShort();
		// モンスターのステータス(INT)
		impl.status_int = reader.ReadShort();

		/* 実値 */
		// モンスターの武器情報(Physical Attack Point Minimum)
		impl.weapon_min_atk = reader.ReadInt();
		// モンスターの武器情報(Physical Attack Point Maximum)
		impl.weapon_max_atk = reader.ReadInt();
		// モンスターの武器情報(Magical Attack Point Minimum)
		impl.weapon_min_magatk = reader.ReadInt();
		// モンスターの武器情報(Magical Attack Point Maximum)
		impl.weapon_max_magatk = reader.ReadInt();
		// モンスターのプロテクター(Physical Defence Point)
		impl.protector_phydef = reader.ReadInt();
		// モンスターのプロテクター(Magical Defence Point)
		impl.protector_magdef = reader.ReadInt();

		/* 係数 */
		impl.glow.glow_hp		= reader.ReadFloat();
		impl.glow.glow_str		= reader.ReadFloat();
		impl.glow.glow_int		= reader.ReadFloat();
		impl.glow.glow_vit		= reader.ReadFloat();
		impl.glow.glow_men		= reader.ReadFloat();
		impl.glow.glow_dex		= reader.ReadFloat();
		impl.glow.glow_min_atk	= reader.ReadFloat();
		impl.glow.glow_max_atk	= reader.ReadFloat();
		impl.glow.glow_min_magatk	= reader.ReadFloat();
		impl.glow.glow_max_magatk	= reader.ReadFloat();
		impl.glow.glow_phydef	= reader.ReadFloat();
		impl.glow.glow_magdef	= reader.ReadFloat();

		reader.Skip( 4);

		impl.ai_skill_set_id = reader.ReadShortString();

		impl.hit_motion_enabled = reader.ReadByte();

		reader.Skip( 4);
		reader.Skip( 4);
		reader.Skip( 4);
		reader.Skip( 4);
		reader.Skip( 4);

		impl.model_scale = reader.ReadFloat();

		impl.hp_bar_type = reader.ReadByte();

		// ふりかえし属性
		impl.is_reincarnation_mob = reader.ReadBool();

		// 不動属性
		impl.not_slip_through_by_skill = reader.ReadBool();

#if !ASMO_GA_PLATFORM
		// 英語版対応
		if (StringTable.languageType != StringTable.LanguageType.JAPANESE) {
			// モンスター英語名を取得
			string temp;
			if (StringTable.XlsDataDictionary.TryGetValue("Monsters" + string.Format("{0:000000}", impl.monster_no) + "_1", out temp)) {
				impl.monster_jname = temp;
			}
			else if (StringTable.XlsDataDictionary.TryGetValue("Monsters" + impl.monster_no + "_1", out temp)) {
				impl.monster_jname = temp;
			}
		}
#endif

		return impl;
	}

	// モンスター番号でモンスター情報を取得する
	public Monster find(int monster_no)
	{
		return base.FindInternal(monster_no);
	}
}
