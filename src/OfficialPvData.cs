/*
 * Parses a versioned binary table of official PvP and GvG tournament definitions into
 * OfficialPvElement records and answers date-window queries over them. Each record holds names,
 * descriptions, qualifying and final stage dates with their rule numbers, and fixed sets of
 * ranking and battle-point rewards; fields added in later versions are read or skipped according
 * to the header version. Non-Japanese builds replace the four texts from the string table. The
 * date queries compare a given DateTime against dates parsed at midnight and extend the tournament
 * end by one day, so the whole end date counts.
 */
using System;
using System.Collections.Generic;



//=========================================================================================
/** OfficialPV定義用のデータEntry
 */
public class OfficialPvElement
{
	/// <summary>
	/// オフィシャルPV大会種類
	/// </summary>
	public enum TournamentType
	{
		Pvp		= 1,	// PvP大会
		Gvg		= 2,	// GvG大会
		TPvP	= 3,	// TPvP大会
		TGvG	= 4		// TGvG大会
	}

	/// <summary>
	//! @brief ランキング報酬データ
	/// </summary>
    public struct RankingReward
    {
        public byte			lank_upper_limit;		//!< ランキング上限
        public byte			lank_lower_limit;		//!< ランキング下限
		public int			reward_item_no;			//!< 配布賞品アイテムNO
		public byte			reward_item_num;		//!< 配布賞品アイテム数
    }
	
	/// <summary>
	//! @brief 対戦ポイント報酬データ
	/// </summary>
    public struct BattlePointReward
    {
		public int			need_battle_point;		//!< 必要対戦ポイント
		public int			reward_item_no;			//!< 配布賞品アイテムNO
		public byte			reward_item_num;		//!< 配布賞品アイテム数
    }

    public int				tournament_no;				//!< 大会NO

    public string			tournament_name;			//!< 大会名

    public DateTime			tournament_start_date;		//!< 大会開始日付

    public DateTime			tournament_end_date;		//!< 大会終了日付

    public string			entry_description;			//!< エントリー当説明文

    public DateTime			qualifying_start_date;		//!< 予選開始日付

    public DateTime			qualifying_end_date;		//!< 予選終了日付

    public int				qualifying_rule_no;			//!< ルールデータNO

    public string			qualifying_description;		//!< 予選当説明文

    public DateTime			finalselection_start_date;	//!< 本選開始日付

    public DateTime			finalselection_end_date;	//!< 本選終了日

    public int				finalselection_rule_no;		//!< ルールデータNO

    public string			finalselection_description;	//!< 本選当説明文

	public short			watch_max_num;				//!< 観戦最大数 0:無し

    /// <summary>
    /// Always five slots, matching the five ranking records that create reads for every element.
    /// </summary>
    public RankingReward[] ranking_rewards				//!< ランキング報酬
    = new RankingReward[5];

	/// <summary>
	/// 大会タイプ
	/// </summary>
	public TournamentType	tournament_type;

	public OfficialPvElement() {
		tournament_no				= 0;
		tournament_name				= string.Empty;
		entry_description			= string.Empty;
		qualifying_rule_no			= 0;
		qualifying_description		= string.Empty;
		finalselection_rule_no		= 0;
		finalselection_description	= string.Empty;
		watch_max_num				= 0;
	}

	public bool IsTournament {
		get {
			return GetIsTournament( tournament_type );
		}
	}
	/// <summary>
	/// Only the team types TPvP and TGvG count as tournaments; Pvp, Gvg and any other value,
	/// including the default 0 left on records older than version 5, return false.
	/// </summary>
	public static bool GetIsTournament( TournamentType tournamentType ) {
		switch ( tournamentType ) {
			case TournamentType.Pvp:
			case TournamentType.Gvg:
				return false;
			case TournamentType.TPvP:
			case TournamentType.TGvG:
				return true;
		}
		return false;
	}
    //! @name 上下限レベル設定
    //@{
    public int limit_level_lower          = 0;                                  //!< 下限レベル
    public int limit_level_upper          = 0;                                  //!< 上限レベル

    /// <summary>
    /// 上下限レベルの設定がされているかどうか
    /// </summary>
    /// <returns>上下限レベルが設定されていればtrue</returns>
    public bool IsLimitSetting() {
        // Both limits must be positive, so a record with a lower limit of 10 and an upper limit of
        // 0 counts as unlimited. Both stay 0 for data older than version 7.
        if ( limit_level_lower > 0 && limit_level_upper > 0 )	return true;
        return false;
    }

	/// <summary>
	/// Five slots, read right after the ranking rewards with the same fixed count.
	/// </summary>
	public BattlePointReward[] battle_point_rewards		//!< 対戦ポイント報酬
	= new BattlePointReward[5];
}

//=========================================================================================
/** OfficialPV定義用のデータ一式
 */
public class OfficialPvData
{
    public int				element_count;		//!< 大会の数
    public OfficialPvElement[]		elements;	//!< 大会設定用パラメータ

	public OfficialPvData()
	{
        element_count = 0;
		elements = null;
	}

	/// <summary>
	/// バイナリから解析
	/// </summary>
	public bool create( byte[] bytes, int size )
	{
		ByteArrayInputStream bais = new ByteArrayInputStream( bytes, size );
		if ( bais == null ) return false;
		bool bRet = create ( bais );
		bais = null;
		return bRet;
	}

	/// <summary>
	/// バイナリから解析
	/// </summary>
	public bool create( InputStream ist )
	{
		// Drops earlier records so that reloading replaces the table.
		dispose();
		FileDataInputStream	dis		= new FileDataInputStream( ist );
		short version;
		dis.readHeader( out version );

        element_count					= dis.readInt();
        // With zero records elements stays null; find and the date queries loop by element_count
        // and so never touch it.
        if ( 0 < element_count ) {
            elements					= new OfficialPvElement[ element_count ];
        }

		for ( int i = 0; i < element_count; i++ )
		{
			dis.seekElementAt( i );

			elements[i]				= new OfficialPvElement();
			OfficialPvElement ele	= elements[i];

			ele.tournament_no		= dis.readInt();
			ele.tournament_name		= dis.readUtf8Len1();
			// Dates are stored as yyyyMMdd text and parsed with the invariant culture, giving
			// midnight of that day; text in any other shape makes ParseExact throw and ends the
			// load.
			ele.tournament_start_date = DateTime.ParseExact( dis.readUtf8Len1(), "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture );
			ele.tournament_end_date = DateTime.ParseExact( dis.readUtf8Len1(), "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture );
			ele.entry_description	= dis.readUtf8Len2();
			ele.qualifying_start_date = DateTime.ParseExact( dis.readUtf8Len1(), "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture );
			ele.qualifying_end_date = DateTime.ParseExact( dis.readUtf8Len1(), "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture );
			ele.qualifying_rule_no	= dis.readInt();
			ele.qualifying_description = dis.readUtf8Len2();
			// The final stage end date is read here, but its start date is only stored at the end
			// of the record from version 1 on; on version 0 it keeps DateTime's default value.
			ele.finalselection_end_date = DateTime.ParseExact( dis.readUtf8Len1 (), "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture );
			ele.finalselection_rule_no = dis.readInt();
			ele.finalselection_description = dis.readUtf8Len2();
			ele.watch_max_num		= dis.readShort();

            // Each ranking reward is read as byte, byte, int, byte, in that order.
            for ( int j = 0; j < ele.ranking_rewards.Length; j++ ) {
                // ランキング報酬
                ele.ranking_rewards[j].lank_upper_limit		= dis.readByte();
                ele.ranking_rewards[j].lank_lower_limit		= dis.readByte();
                ele.ranking_rewards[j].reward_item_no		= dis.readInt();
                ele.ranking_rewards[j].reward_item_num		= dis.readByte();
            }

			for ( int j = 0; j < ele.battle_point_rewards.Length; j++ ) {
				// 対戦ポイント報酬
				ele.battle_point_rewards[j].need_battle_point	= dis.readInt();
				ele.battle_point_rewards[j].reward_item_no		= dis.readInt();
				ele.battle_point_rewards[j].reward_item_num		= dis.readByte();
			}
			
			if ( 1 <= version ) {
				ele.finalselection_start_date = DateTime.ParseExact( dis.readUtf8Len1 (), "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture );
			}
			
			// Image names, result text and comment keys from versions 2, 3, 4 and 6 are read and
			// discarded so that the fields after them line up with the stream.
			if ( 2 <= version ) {
				// 大会エントリー画像名
				dis.readUtf8Len2 ();
				// 大会結果画像名
				dis.readUtf8Len2 ();
				// 大会バナー画像名
				dis.readUtf8Len2 ();
			}

			if ( 3 <= version ) {
				// 結果補足文
				dis.readUtf8Len2 ();
			}

			if ( 4 <= version ) {
				// 大会結果コメントキー
				dis.readUtf8Len1 ();
			}

			// The tournament type arrives at version 5; earlier records keep the default 0, which
			// IsTournament treats as false.
			if ( 5 <= version ) {
				// 大会タイプ
				ele.tournament_type		= (OfficialPvElement.TournamentType)dis.readByte();
			}

			if ( 6 <= version )	// 以前のバージョンの場合飛ばす
			{
				// 結果報告メッセージ
				dis.readUtf8Len1();
			}

			if ( 7 <= version ) {
                // 参加制限レベルを取得する
                ele.limit_level_lower	= dis.readInt();
                ele.limit_level_upper	= dis.readInt();
            }

			// Keys are OfficialPv plus the tournament number plus _1 to _4, e.g. tournament 7 uses
			// OfficialPv7_1 for the name and OfficialPv7_4 for the final stage text; missing keys
			// keep the text from the file.
			if ( StringTable.languageType != StringTable.LanguageType.JAPANESE ) {
				string text;
				//大会名
				if ( StringTable.XlsDataDictionary.TryGetValue ( "OfficialPv" + ele.tournament_no + "_1", out text ) ) {
					ele.tournament_name				= text;							// 大会名
				}
				//エントリー説明文
				if ( StringTable.XlsDataDictionary.TryGetValue ( "OfficialPv" + ele.tournament_no + "_2", out text ) ) {
					ele.entry_description			= text;							// エントリー当説明文
				}
				//予選説明文
				if ( StringTable.XlsDataDictionary.TryGetValue ( "OfficialPv" + ele.tournament_no + "_3", out text ) ) {
					ele.qualifying_description		= text;							// 予選当説明文
				}
				//本選説明文
				if ( StringTable.XlsDataDictionary.TryGetValue ( "OfficialPv" + ele.tournament_no + "_4", out text ) ) {
					ele.finalselection_description	= text;							// 本選当説明文
				}
			}
		}

		return true;
	}

	// 格納データの開放.
	public void dispose()
	{
		if (elements != null) {
			for (int i = 0; i < element_count; i++) {
				if (elements[i] != null) {
					elements[i] = null;
				}
			}
			elements = null;
			element_count = 0;
		}
	}

	/// <summary>
	/// 大会番号で大会情報を検索
	/// </summary>
	public OfficialPvElement find(int in_tournament_no)
	{
        // The first record in file order with that number wins; null when there is none.
        for ( int i = 0; i < element_count; i++ ) {
            if ( elements[i].tournament_no == in_tournament_no ) {
                return elements[i];
            }
        }
        return null;
	}

	/// <summary>
	/// 開催中の大会で引数に一致した大会を返す
	/// </summary>
	public OfficialPvElement GetTournamentBeingHeld( DateTime dateTime ) {
		OfficialPvElement result = null;
		for ( int i = 0; i < element_count; i++ ) {
			DateTime startDate = elements[i].tournament_start_date;
			// The end date parses to midnight, so adding a day covers the whole end day, and
			// because the test uses <= the following midnight itself still matches.
			DateTime dayAfterEnd = elements[i].tournament_end_date.AddDays ( 1 );
			// 指定日時が大会開始時間以上、大会終了時間(日付単位)の次の日より以下の大会を探す
			if ( dateTime >= startDate && dateTime <= dayAfterEnd ) {
				// Returns the first running tournament in file order and ignores overlapping later
				// ones; GetTournamentsBeingHeld returns all of them.
				return elements [ i ];
			}
		}
		return result;
	}

	/// <summary>
	/// 開催中の大会で引数に一致した大会を返す
	/// </summary>
	public OfficialPvElement[] GetTournamentsBeingHeld( DateTime dateTime ) {
		List<OfficialPvElement> result = new List<OfficialPvElement> ();
		for ( int i = 0; i < element_count; i++ ) {
			if ( dateTime >= elements [ i ].tournament_start_date && dateTime <= elements [ i ].tournament_end_date.AddDays ( 1 ) ) {
				result.Add ( elements [ i ] );
			}
		}
		// Gives an empty array, not null, when nothing matches.
		return result.ToArray ();
	}

	/// <summary>
	/// 大会の猶予期間中の大会を取得
	/// 大会の本戦終了時間以上、大会終了時間(日付単位)の次の日より以下の大会
	/// </summary>
	public OfficialPvElement[] GetTournamentsGracePeriod( DateTime dateTime ) {
		List<OfficialPvElement> result = new List<OfficialPvElement> ();
		for ( int i = 0; i < element_count; i++ ) {
			// The window opens at midnight of the final stage end date, so that whole day already
			// counts as grace period, and it closes with the extended tournament end.
			if ( dateTime >= elements [ i ].finalselection_end_date
				&& dateTime <= elements [ i ].tournament_end_date.AddDays ( 1 ) ) {
				result.Add ( elements [ i ] );
			}
		}
		return result.ToArray ();
	}

	/// <summary>
	/// 大会アイコン表示期間中の大会を取得
	/// 大会の本戦終了時間(日付単位)の次の日以上、大会終了時間(日付単位)の次の日より以下の大会
	/// </summary>
	public OfficialPvElement[] GetTournamentIconPeriod( DateTime dateTime ) {
		List<OfficialPvElement> result = new List<OfficialPvElement> ();
		for ( int i = 0; i < element_count; i++ ) {
			// Opens a day after the grace period does, so the icon window is the grace window
			// without the final stage end date itself.
			if ( dateTime >= elements [ i ].finalselection_end_date.AddDays ( 1 )
				&& dateTime <= elements [ i ].tournament_end_date.AddDays ( 1 ) ) {
				result.Add ( elements [ i ] );
			}
		}
		return result.ToArray ();
	}
}
