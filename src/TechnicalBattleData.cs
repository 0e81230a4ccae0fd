/*
 * Loads a versioned binary table of technical-battle records into an array and answers lookups on
 * it. create wraps a byte buffer in a stream, clears any earlier table with dispose, reads the
 * header version and the record count, then reads each record's fields, with later format versions
 * appending more fields. For non-Japanese languages it then swaps in translated names and
 * descriptions. find and GetList filter the loaded array by id, course, type, locale permission
 * and an active date window checked by isEnableDate. TechnicalBattleElement holds one record plus
 * byte-based type and course tests.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TechnicalBattleData {
	public int						element_count;
	public TechnicalBattleElement[]	elements;

	public TechnicalBattleData() {
		element_count = 0;
		elements = null;
	}

	// バイナリからの読み込み
	public bool create( byte[] bytes, int size ) {
		// Builds a stream over bytes and size and returns whatever the stream overload returns.
		ByteArrayInputStream bs = new ByteArrayInputStream( bytes, size );
		if( bs == null )
			return false;
		bool ret = create( bs );
		bs = null;
		return ret;
	}

	/// <summary>
	/// Replaces any previously loaded table, because dispose runs first. Returns true whenever it
	/// reaches the end; the shown code has no path that returns false.
	/// </summary>
	public bool create( InputStream ist ) {
		dispose();

		FileDataInputStream ds = new FileDataInputStream( ist );
		short version;
		ds.readHeader( out version );

		element_count = ds.readInt();
		// A zero or negative count leaves elements null, and the lookups find nothing.
		if( element_count > 0 ) {
			elements = new TechnicalBattleElement[element_count];
		}

		// Format versions are cumulative: a file of version v reads every block whose threshold is
		// at most v, in this order. For example, version 3 reads disp_dungeon_id, limit_time,
		// map_no and the four reward values, but not lv_limit. Fields never read keep their
		// defaults, such as 0 or null. Reordering or dropping a read misaligns every later field
		// of the record.
		for( int i = 0; i < element_count; i++ ) {
			ds.seekElementAt( i );

			TechnicalBattleElement element = elements[i] = new TechnicalBattleElement();
			element.id				= ds.readInt();
			element.name			= ds.readUtf8Len1();
			element.course			= ds.readByte();
			element.type			= ds.readByte();
			element.cost_dp			= ds.readShort();

			if( 1 <= version ) {
				element.disp_dungeon_id = ds.readInt();
			}
			if( 2 <= version ) {
				element.limit_time	= ds.readInt();
				element.map_no		= ds.readInt();
			}
			if( 3 <= version ) {
				element.reward_judge= ds.readInt();
				element.exp			= ds.readInt();
				element.job_exp		= ds.readInt();
				element.money		= ds.readInt();
			}
			if( 4 <= version ) {
				element.lv_limit	= ds.readInt();
			}
			if( 5 <= version ) {
				element.death_penalty = ds.readInt();
			}
			// Dates default to a window from year 1 to year 9999, so records from files before
			// version 6 are active for any time isEnableDate checks.
			element.start_date = new DateTime( 1,1,1 );
			element.end_date = new DateTime( 9999,1,1 );
			string data_tmp = string.Empty;
			if( 6 <= version ) {
				data_tmp = ds.readUtf8Len1();
				// Missing parts of the stored start string fall back to year 1, month 1, day 1.
				// Missing parts of the end string fall back to year 9999, month 1, day 1.
				element.start_date = conv_stringDate( data_tmp, 1,1,1 );
				data_tmp = ds.readUtf8Len1();
				element.end_date = conv_stringDate( data_tmp, 9999,1,1 );
			}

			if( 7 <= version ) {
				element.limit_reincarnation_count_min = ds.readInt();
			}
			if( 8 <= version ) {
				element.permitLangCSV	= ds.readUtf8Len1();
			}
			if (9 <= version )
			{
				element.key_Item		= ds.readInt();
			}
			if (10 <= version)
			{
				element.consumeType = (TechnicalBattleElement.ConsumeType)ds.readByte();
			}
			if( 11 <= version ) {
				element.recommend_level = ds.readUtf8Len1();
			}
			if (12 <= version)
			{
				// Version 12 adds full timestamps in the exact form yyyy/MM/dd HH:mm:ss, parsed
				// with the invariant culture, and these override the version-6 dates. An empty
				// string keeps the earlier value; an unparsable one falls back to midnight of year
				// 1.
				data_tmp = ds.readUtf8Len1();
				if (data_tmp != string.Empty) {
					if ( ! DateTime.TryParseExact( data_tmp, "yyyy/MM/dd HH:mm:ss",
					    System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out element.start_date ) ) {
						element.start_date = new DateTime( 1, 1, 1, 0, 0, 0 );
					}
				}
				data_tmp = ds.readUtf8Len1();
				if (data_tmp != string.Empty) {
					if ( ! DateTime.TryParseExact( data_tmp, "yyyy/MM/dd HH:mm:ss",
					    System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out element.end_date ) ) {
						element.end_date = new DateTime( 1, 1, 1, 0, 0, 0 );
					}
				}
			}
			if( 13 <= version ) {
				element.shop_no = ds.readInt();
			}
			if( 14 <= version ) {
				element.participationNum = ds.readByte();
				element.description = ds.readUtf8Len1();
			}

			// Translations are looked up by id, so id 12 reads TechnicalBattle12_1 for the name
			// and TechnicalBattle12_2 for the description. A missing key keeps the value read from
			// the binary.
			if( StringTable.languageType != StringTable.LanguageType.JAPANESE ) {
				string name;
				if( StringTable.XlsDataDictionary.TryGetValue( "TechnicalBattle" + element.id + "_1", out name ) ) {
					element.name = name;
				}
				string desc;
				if( StringTable.XlsDataDictionary.TryGetValue( "TechnicalBattle" + element.id + "_2", out desc ) ) {
					element.description = desc;
				}
			}
		}
		return true;
	}

	// 終了
	public void dispose() {
		// Clears each slot and then the array, and resets the count so lookups see an empty table.
		// Does nothing when no array is held.
		if( elements != null ) {
			for( int i = 0; i < element_count; i++ ) {
				if( elements[i] != null ) {
					elements[i] = null;
				}
			}
			elements = null;
			element_count = 0;
		}
	}

	//idから見つける
	public TechnicalBattleElement find(int in_id) {
		// Returns the first record in file order that has this id and that the current locale
		// permits, ignoring dates. With duplicate ids, a later row is reached only when the
		// earlier ones are filtered out.
		for (int i = 0; i<element_count; i++) {
			if (elements[i].id == in_id && elements[i].isPermitLocale)
			{
				return elements[i];
			}
		}
	return null;		
	}

	/// <summary>
	/// Same as find(int), but the record must also have nowTime inside its date window.
	/// </summary>
	public TechnicalBattleElement find(int in_id, DateTime nowTime) {
		for (int i = 0; i<element_count; i++) {
			if (elements[i].id == in_id && isEnableDate(elements[i], nowTime) && elements[i].isPermitLocale)
			{
				return elements[i];
			}
		}
		return null;		
	}

	//指定したルート、タイプのリストを取得する
	public List<TechnicalBattleElement> GetList(TechnicalBattleElement.Course course, TechnicalBattleElement.Type type, DateTime nowTime)
	{
		// Always returns a new list, which is empty when nothing is loaded or nothing matches.
		// Course and type are compared as byte values, so Course.Multi with Type.Rush matches
		// records holding 2 and 1.
		List<TechnicalBattleElement> TechElementLists = new List<TechnicalBattleElement>();
		if( elements == null ) {
			return TechElementLists;
		}

		foreach( TechnicalBattleElement element in elements )
		{
			if (element.isPermitLocale && element.course == (byte)course && element.type == (byte)type && isEnableDate(element, nowTime))
			{
				TechElementLists.Add( element );
			}
		}
		return TechElementLists;
	}

	/// <summary>
	/// Builds a date from slash-separated year, month and day parts. Any part that is missing or
	/// empty takes the given default. For example, "7/3" with defaults 1,1,1 gives year 7, month 3,
	/// day 1. A non-numeric part makes int.Parse throw, and an impossible date makes the DateTime
	/// constructor throw.
	/// </summary>
	private DateTime conv_stringDate(string _date_str, int _def_yy, int _def_mm, int _def_dd) {
		DateTime date = new DateTime(_def_yy, _def_mm, _def_dd);
		if( _date_str != string.Empty ) {
			string[] dates = _date_str.Split('/');
			int yy = dates.Length>0 ? ((dates[0] != string.Empty) ? int.Parse(dates[0]) : _def_yy ) : _def_yy;
			int mm = dates.Length>1 ? ((dates[1] != string.Empty) ? int.Parse(dates[1]) : _def_mm ) : _def_mm;
			int dd = dates.Length>2 ? ((dates[2] != string.Empty) ? int.Parse(dates[2]) : _def_dd ) : _def_dd;

			date = new DateTime(yy, mm, dd);
		}

		return date;
	}

	
	/// <summary>
	/// The window is half-open: now equal to start_date counts as active, now equal to end_date
	/// does not.
	/// </summary>
	private bool isEnableDate(TechnicalBattleElement _ele, DateTime now) {
		return (now >= _ele.start_date && now < _ele.end_date);
	}
}


// 要素
public class TechnicalBattleElement {
	public int id;
	public string name;
	public byte course;
	public byte type;
	public short cost_dp;

	public int disp_dungeon_id;
	
	public int limit_time;
	public int map_no;

	public int reward_judge;
	public int exp;
	public int job_exp;
	public int money;
	
	public int lv_limit;
	
	public int death_penalty;

	public DateTime start_date;
	public DateTime end_date;
	public int limit_reincarnation_count_min;
	
	public string permitLangCSV;

	// 対象鍵
	public int key_Item;

	// 消費タイプ
	public enum ConsumeType : byte{
		/// <summary>
		/// Values 0 and 1, cast straight from the byte read in files of version 10 and later.
		/// </summary>
		CREATOR,
		ALL
	}

	public ConsumeType consumeType;
	public string recommend_level;

	/// <summary>
	/// Stored in course as a byte. ELE_MAX follows Guild, so it equals 4.
	/// </summary>
	public enum Course : byte {
		NONE=0,
		Single = 1,
		Multi  = 2,
		Guild  = 3,
		ELE_MAX
	}
	/// <summary>
	/// Stored in type as a byte. ELE_MAX follows Quick, so it equals 5.
	/// </summary>
	public enum Type : byte {
		NONE=0,
		Rush = 1,
		BossRush = 2,
		FreeWay = 3,
		Quick = 4,
		ELE_MAX
	}
	public TechnicalBattleElement() {
		name = string.Empty;
		limit_reincarnation_count_min = 0;
	}
	/// <summary>
	/// Each test compares the stored byte with one enum value, so a byte that matches no member
	/// makes every test false.
	/// </summary>
	public bool isRushType{ get{ return this.type == (byte)Type.Rush; } }
	public bool isBossRushType{ get{ return this.type == (byte)Type.BossRush; } }
	public bool isFreeWayType{ get{ return this.type == (byte)Type.FreeWay; } }
	public bool isQuickType{ get{ return this.type == (byte)Type.Quick; } }

	public bool isSingleCourse{ get{ return this.course == (byte)Course.Single; } }
	public bool isMultiCourse{ get{ return this.course == (byte)Course.Multi; } }
	public bool isGuildCourse{ get{ return this.course == (byte)Course.Guild; } }

	/// <summary>
	/// Combined tests need both conditions; for example, isMultiRush needs type 1 and course 2.
	/// </summary>
	public bool isSingleRush{ get{ return isRushType && isSingleCourse; } }
	public bool isMultiRush{ get{ return isRushType && isMultiCourse; } }

	public bool isSingleBossRush{ get{ return isBossRushType && isSingleCourse; } }
	public bool isMultiBossRush{ get{ return isBossRushType && isMultiCourse; } }

	public bool isSingleQuick{ get{ return isQuickType && isSingleCourse; } }
	public bool isMultiQuick{ get{ return isQuickType && isMultiCourse; } }

    public bool isPermitLocale
    {
        // Re-evaluated on every access by passing permitLangCSV to
        // CommonUtilBase.CheckPermitLocale. permitLangCSV stays null for files before version 8.
        // Every lookup in TechnicalBattleData filters on this property.
        get { return CommonUtilBase.CheckPermitLocale( permitLangCSV ); }
    }

	public int shop_no;

	// パーティーメンバー数(フリーウェイ用)
	public byte participationNum;

	// 説明文
	public string description;
}
