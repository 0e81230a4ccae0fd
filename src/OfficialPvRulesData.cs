/*
 * Holds the match rules for official tournaments, one OfficialPvRulesElement per rule number,
 * parsed from a versioned binary table through the MasterData base, which hands the stream,
 * version and record count to Create. find returns the rule for a given number.
 */
using UnityEngine;

//=========================================================================================
/** OfficialPV定義用のデータEntry
 */
public class OfficialPvRulesElement
{
    public int            rule_no;                          //!< ルールNO

    public int              mapNo          = 0;            //!< WORLD_NODE MAPNO
    public string           description    = string.Empty; //!< ダンジョンルールの説明
    public int            game_time;                        //!< ゲーム時間（秒単位）

    public byte				team_max_num;                   //!< チーム数(形式上)
    public byte				join_team_max;                  //!< 一度に進入できるパーティ数上限
    /// <summary>
    /// Kept as the raw text from the file; nothing in this file parses it.
    /// </summary>
    public string			game_start_time;                //!< 試合開始時間(秒)
    public string			game_end_time;                  //!< 試合終了時間(秒)
	public short			battle_number_possible;			//!< 挑戦可能回数

	public Vector3			portal1_pop_pos;				//!< Portal1ポップ位置
	public Vector3			portal2_pop_pos;				//!< Portal2ポップ位置

	public OfficialPvRulesElement() {
		rule_no					= 0;
		mapNo					= 0;
		description				= string.Empty;
		game_time				= 0;
		team_max_num			= 0;
		join_team_max			= 0;
		game_start_time			= string.Empty;
		game_end_time			= string.Empty;
		battle_number_possible	= 0;
		portal1_pop_pos			= Vector3.zero;
		portal2_pop_pos			= Vector3.zero;
	}
}

//=========================================================================================
/** OfficialPVRules定義用のデータ一式
 */
public class OfficialPvRulesData : MasterData<OfficialPvRulesElement>
{
	protected override void Create(FileDataInputStream dis, short version, int element_count) {
		// The array is sized by the record count and replaces any earlier one, and it is an empty
		// array rather than null when the count is zero.
		var eles			= new OfficialPvRulesElement [ element_count ];
		this.elements		= eles;

		for ( int i = 0; i < element_count; i++ ) {
			dis.seekElementAt(i);

			OfficialPvRulesElement ele	= eles[i]	= new OfficialPvRulesElement();

			ele.rule_no					= dis.readInt();
			ele.mapNo					= dis.readInt();
			ele.description				= dis.readUtf8Len2();
			ele.game_time				= dis.readInt();

			ele.team_max_num			= dis.readByte();
			ele.join_team_max			= dis.readByte();
			ele.game_start_time			= dis.readUtf8Len1();
			ele.game_end_time			= dis.readUtf8Len1();

			// The challenge count arrives at version 1 and the portal positions, three floats
			// each, at version 2; older records keep 0 and Vector3.zero from the constructor.
			if ( 1 <= version )	{
				ele.battle_number_possible	= dis.readShort();
			}

			if ( 2 <= version )	{
				ele.portal1_pop_pos			= new Vector3 ( dis.readFloat (), dis.readFloat (), dis.readFloat () );
				ele.portal2_pop_pos			= new Vector3 ( dis.readFloat (), dis.readFloat (), dis.readFloat () );
			}

			// Non-Japanese builds take the description from the key OfficialPvRules plus the rule
			// number plus _1, e.g. rule 3 uses OfficialPvRules3_1.
			if ( StringTable.languageType != StringTable.LanguageType.JAPANESE ) {
				string text;
				//テキスト
				if ( StringTable.XlsDataDictionary.TryGetValue ( "OfficialPvRules" + ele.rule_no + "_1", out text ) ) {
					ele.description				= text;						// ダンジョンルールの説明
				}
			}
		}
	}

	/// <summary>
	/// ルール番号でOfficialPVRulesを検索
	/// </summary>
	public OfficialPvRulesElement find(int in_rule_no)
	{
		var eles = this.elements;
		if ( eles == null ) {
			return null;
		}

		// Scans from the end, so with duplicate rule numbers the last record in the file wins,
		// unlike the front-to-back find methods in the other tables here.
		for ( int i = eles.Length - 1; 0 <= i; --i ) {
			if ( eles [ i ].rule_no == in_rule_no ) {
				return eles [ i ];
			}
		}

		return null;
	}
}
