/*
 * Loads several field-related master tables from versioned binary streams and answers lookups on
 * them. The table classes FieldPortalData, FieldStatusData and FixedCameraSettingsData follow the
 * same pattern. create(byte[], int) wraps the bytes in a stream and passes it to
 * create(InputStream). That overload disposes earlier contents, reads the header version and
 * element count, then reads each record, where newer versions add fields after the older ones.
 * Portals also take translated display names from StringTable when the language is not Japanese.
 * FieldSpecials.Create returns a fresh list and also overwrites the static FieldSpecialInfo
 * entries whose type_name matches, so those statics hold loaded values only after it has run.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using System.Xml.Serialization;

#region FieldPortal

/// <summary>
/// FieldPortalデータ
/// </summary>
public class FieldPortalData
{
	/// <summary>
	/// These two effect names, along with the empty string, are left out by GetEffectNameArray, so
	/// they never appear in its result.
	/// </summary>
	private readonly string ENTRANCE_PORTAL_NAME = "pe_portal_entrance";
	private readonly string FIELD_PORTAL_NAME = "pe_portal_field";
	/// <summary>
	/// Mirrors the count read from the stream; the lookups loop up to this value rather than
	/// elements.Length, so it has to stay in step with elements.
	/// </summary>
	public int				element_count;		// 要素数
	public FieldPortalElement[]		elements;	// データエレメント配列 
	
	/// <summary>
	/// FieldPortalDataのコンストラクタ
	/// </summary>
	public FieldPortalData()
	{
		element_count = 0;
		elements = null;
	}
	
	/// <summary>
	/// ファイルから取得したバイナリーデータを読み込んで作る
	/// </summary>
	public bool create( byte[] bytes, int size )
	{
		// Wraps the buffer with the given size and hands it to the stream overload, which does all
		// the parsing; its result is passed straight back.
		ByteArrayInputStream ist = new ByteArrayInputStream( bytes, size );
		
		if ( ist == null )
		{
			return false;
		}
		bool result = create( ist );
		
		ist = null;
		
		return result;
	}
	/// <summary>
	/// バイナリデータをInputStreamから読み込んで作る
	/// </summary>
	public bool create( InputStream ist )
	{
		// 一度破棄
		dispose();
		
		// The header version decides which trailing fields each record holds; the reads below take
		// them in version order, and any field whose version is not reached keeps the constructor
		// default.
		FileDataInputStream	dis = new FileDataInputStream( ist );
		short version;
		
		// ヘッダー読み込み
		dis.readHeader( out version );
		
		// When the count is zero or negative, elements stays null and the lookup loops run zero
		// times.
		element_count = dis.readInt();
		if ( element_count > 0 )
		{
			elements = new FieldPortalElement[element_count];
		}
		
		// 要素分Elementから情報を取得
		for ( int i = 0; i < element_count; ++i )
		{
			// Each record is read after seeking to index i, so records are located by index rather
			// than by how many bytes the previous record used.
			dis.seekElementAt( i );
			// 要素分インスタンスを生成し、データをdisから取得
			FieldPortalElement ele = elements[i] = new FieldPortalElement();
			
			// バイナリーの取り出し
			ele.field_no = dis.readInt();
			ele.effect_file_name = dis.readUtf8Len1();
			ele.position.x = dis.readFloat();
			ele.position.y = dis.readFloat();
			ele.position.z = dis.readFloat();
			ele.to_field_no = dis.readInt();
			// Read as a single byte, so a destination spawn number from the file is limited to 0
			// through 255.
			ele.to_spwan_no = dis.readByte();
			// Files with version 0 leave collided_dist at the constructor's 0.0f; every later
			// block works the same way for its own fields.
			if ( version >= 1 )
			{
				ele.collided_dist = dis.readFloat();	// 衝突距離
			}
			if (version >= 2)
			{
				ele.unlock_quest_id1 = dis.readInt();	// 解放クエストID
				ele.unlock_quest_id2 = dis.readInt();	// 解放クエストID
			}
			if (version >= 3)
			{
				ele.no_release_effect_file_name = dis.readUtf8Len1();	// 未解禁エフェクトのファイル名
			}
			if ( version >= 4 )
			{
				ele.portal_id = dis.readInt();						// ポータルID
			}
			if ( version >= 5 )
			{
				// C# evaluates arguments left to right, so the three floats are taken as x, y and
				// z in stream order.
				ele.to_position = new Vector3( dis.readFloat(), dis.readFloat(), dis.readFloat() );	// 移動先の情報
				ele.to_angle = dis.readFloat();	// 移動先の情報
			}
			if ( version >= 6 )
			{
				ele.disp_name = dis.readUtf8Len1();	// 表示名
				//多言語対応
				string text;
				// For any language other than Japanese, the stored name is replaced when
				// StringTable holds a key built from the portal ID, for example "FieldPortals12_1"
				// for portal_id 12. Without that key the name from the file stays.
				if( StringTable.languageType != StringTable.LanguageType.JAPANESE )
				{
					if( StringTable.XlsDataDictionary.TryGetValue("FieldPortals" + ele.portal_id + "_1", out text) )
					{
						ele.disp_name = text;
					}
				}
			}
			if( version >= 7 )
			{
				ele.disp_name_tall = dis.readFloat();	// 表示名の高さ
			}
			if( version >= 8 )
			{
				ele.return_home = dis.readByte();									// ホームポイントに戻るかどうか
			}
			if (version >= 9)
			{
				// Only a byte of exactly 1 turns the minimap on; 0 or any other value turns it
				// off, while files below version 9 keep the constructor's true.
				ele.is_minimap_enable = dis.readByte() == 1;									// ポータルをミニマップに表示するかどうか
			}
			if (version >= 10)
			{
				string date;
				string[] splitDate;

				// 表示開始日時
				date = dis.readUtf8Len1();
				// Date text is split on '/' into year, month and day. A missing or empty part
				// falls back to 1, so an empty string yields year 1, month 1, day 1, which is
				// DateTime.MinValue with Ticks 0. A part that is not a number makes int.Parse
				// throw out of create.
				splitDate = date.Split('/');
				int dispStartYear = splitDate.Length > 0 && splitDate[0] != string.Empty ? int.Parse(splitDate[0]) : 1;
				int dispStartMonth = splitDate.Length > 1 && splitDate[1] != string.Empty ? int.Parse(splitDate[1]) : 1;
				int dispStartDay = splitDate.Length > 2 && splitDate[2] != string.Empty ? int.Parse(splitDate[2]) : 1;
				
				// 表示開始時刻
				date = dis.readUtf8Len1();
				int dispStartHour = 0;
				int dispStartMinute = 0;
				// Time text is split on ':' into hour and minute; an empty string keeps 0:00, and
				// seconds are always 0.
				if( date != string.Empty )
				{
					splitDate = date.Split(':');
					dispStartHour = splitDate.Length > 0 && splitDate[0] != string.Empty ? int.Parse(splitDate[0]) : 0;
					dispStartMinute = splitDate.Length > 1 && splitDate[1] != string.Empty ? int.Parse(splitDate[1]) : 0;
				}
				// When both the start date and start time are empty, this is Ticks 0, which makes
				// isDispTimeLimit false.
				ele.dispStartDate = new DateTime(dispStartYear, dispStartMonth, dispStartDay, dispStartHour, dispStartMinute, 0);
				
				// 表示終了日時
				date = dis.readUtf8Len1();
				splitDate = date.Split('/');
				// An empty end year falls back to 9999 rather than 1, so an empty end date gives
				// year 9999 with month and day 1, whose Ticks is nonzero.
				int dispEndYear = splitDate.Length > 0 && splitDate[0] != string.Empty ? int.Parse(splitDate[0]) : 9999;
				int dispEndMonth = splitDate.Length > 1 && splitDate[1] != string.Empty ? int.Parse(splitDate[1]) : 1;
				int dispEndDay = splitDate.Length > 2 && splitDate[2] != string.Empty ? int.Parse(splitDate[2]) : 1;
				
				// 表示終了時刻
				date = dis.readUtf8Len1();
				int dispEndHour = 0;
				int dispEndMinute = 0;
				if( date != string.Empty )
				{
					splitDate = date.Split(':');
					dispEndHour = splitDate.Length > 0 && splitDate[0] != string.Empty ? int.Parse(splitDate[0]) : 0;
					dispEndMinute = splitDate.Length > 1 && splitDate[1] != string.Empty ? int.Parse(splitDate[1]) : 0;
				}
				ele.dispEndDate = new DateTime(dispEndYear, dispEndMonth, dispEndDay, dispEndHour, dispEndMinute, 0);
			}
			if (version >= 11)
			{
				// Kept as raw CSV text; isPermitLocale hands it to
				// CommonUtilBase.CheckPermitLocale on every read.
				ele.permitLangCSV = dis.readUtf8Len1();			// 対応言語CSV
			}
		}
		return true;
	}
	
	/// <summary>
	/// 破棄
	/// </summary>
	public void dispose()
	{
		// Only a loaded table is reset; when elements is already null, element_count is left as it
		// is.
		if( elements != null )
		{
			for ( int i = 0; i < element_count; ++i )
			{
				if( elements[i] != null )
				{
					elements[i] = null;
				}
			}
			elements = null;
			element_count = 0;
		}
	}
	
	/// <summary>
	/// 行き先のfiled_no/to_spawn_noから何もない配置ポイントを検索する
	/// </summary>
	public FieldPortalElement FindFromDestination( int to_field_no, int to_spawn_no )
	{
		// Scans in file order and returns the first record whose destination field and spawn
		// number both match, or null when none does.
		for ( int i = 0; i < element_count; ++i )
		{
			FieldPortalElement ele = elements[i];

			if ( ele.to_field_no == to_field_no && ele.to_spwan_no == to_spawn_no )
			{
				return ele;
			}
		}
		return null;
	}

	/// <summary>
	/// ポータルIDから対象となるポータルを取得する
	/// </summary>
	public FieldPortalElement FindFromPortalId( int portal_id )
	{
		// Returns the first record in file order with this ID. Records from files below version 4
		// keep portal_id 0, so a search for 0 can return one of them.
		for ( int i = 0; i < element_count; ++i )
		{
			FieldPortalElement ele = elements[i];

			if ( ele.portal_id == portal_id )
			{
				return ele;
			}
		}
		return null;
	}

	/// <summary>
	/// 使用されているエフェクトファイル名をすべて取得する(重複するエフェクト名はない)
	/// </summary>
	public string[] GetEffectNameArray()
	{
		// Gathers each effect name once, in order of first appearance, looking at both the normal
		// and the locked-state effect of every portal. List.Contains keeps the list free of
		// duplicates. Example: portal effects A, pe_portal_field and A, with locked effect B on
		// one of them, give A, B.
		List<string> name_list = new List<string>();
		for ( int i = 0; i < element_count; ++i )
		{
			FieldPortalElement ele = elements[i];
			if( ele.effect_file_name != string.Empty &&
			    ele.effect_file_name != ENTRANCE_PORTAL_NAME &&
			    ele.effect_file_name != FIELD_PORTAL_NAME &&
			    !name_list.Contains( ele.effect_file_name ) )
			{
				name_list.Add( ele.effect_file_name );
			}
			if( ele.no_release_effect_file_name != string.Empty &&
			    ele.no_release_effect_file_name != ENTRANCE_PORTAL_NAME &&
			    ele.no_release_effect_file_name != FIELD_PORTAL_NAME &&
			    !name_list.Contains( ele.no_release_effect_file_name ) )
			{
				name_list.Add( ele.no_release_effect_file_name );
			}
		}
		return name_list.ToArray();
	}
}

/// <summary>
/// FieldPortalデータエレメント
/// </summary>
public class FieldPortalElement
{
	public int		field_no;				// フィールドNo
	public string	effect_file_name;		// エフェクトファイル名
	public Vector3	position;				// 座標
	public int		to_field_no;			// 移動先No
	public int		to_spwan_no;			// 移動先スポーンNo
	public float	collided_dist;			// 衝突距離
	public int		unlock_quest_id1;		// 解放クエストID1
	public int		unlock_quest_id2;		// 解放クエストID2
	public string	no_release_effect_file_name;		// 未解禁エフェクトのファイル名
	public float	to_angle;				// 検査方向
	public Vector3	to_position;			// 移動先座標
	public int		portal_id;				// ポータルID
	public string	disp_name;				// 表示名
	public float	disp_name_tall;			// 表示名の高さ
	public byte		return_home;			// ホームポイントに戻るかどうか
	public bool		is_minimap_enable;		// ミニマップにポータルを表示するかどうか

	public DateTime	dispStartDate;			// 表示開始日時
	public DateTime	dispEndDate;			// 表示終了日時

	public string	permitLangCSV;			// 対応言語CSV
	
	/// <summary>
	/// FieldPortalElementのコンストラクタ
	/// </summary>
	public FieldPortalElement()
	{
		// These defaults are what records from older file versions keep for the fields they do not
		// carry.
		field_no		= 0;
		effect_file_name= string.Empty;
		position		= Vector3.zero;
		to_field_no		= 0;
		to_spwan_no		= 0;
		collided_dist	= 0.0f;
		unlock_quest_id1 = 0;
		unlock_quest_id2 = 0;
		no_release_effect_file_name	= string.Empty;
		to_angle		= 0.0f;
		to_position		= Vector3.zero;
		portal_id		= 0;
		disp_name		= string.Empty;
		disp_name_tall	= 0.0f;
		return_home		= 0;
		// The minimap defaults to on, so portals from files below version 9 are shown.
		is_minimap_enable = true;

		// A parameterless DateTime has Ticks 0, which isDispTimeLimit treats as not set.
		dispStartDate	= new DateTime();
		dispEndDate		= new DateTime();

		permitLangCSV	= string.Empty;
	}

	/// <summary>
	/// 表示時間制限か
	/// </summary>
	public bool isDispTimeLimit
	{
		get
		{
			// A limit applies only when both ends are later than DateTime.MinValue, so an empty
			// start date with a filled end date still reports no limit.
			return dispStartDate.Ticks > 0 && dispEndDate.Ticks > 0;
		}
	}

	/// <summary>
	/// 対応言語か
	/// </summary>
	public bool isPermitLocale
	{
		get
		{
			return CommonUtilBase.CheckPermitLocale( permitLangCSV );
		}
	}
}
#endregion

#region FieldSpecials

/// <summary>
/// フィールドスペシャルデータ
/// </summary>
public struct FieldSpecialInfo
{
	/// <summary>
	/// フィールドスペシャルタイプ
	/// </summary>
	public enum FieldSpecialType :int
	{
		/// <summary>
		/// Values come straight from an int in the file; the cast accepts numbers not named here,
		/// and Find compares them as plain values.
		/// </summary>
		FIELDSPECIAL_BOSSROOM_POS_FROM = 8,			// ボス部屋演出開始座標
		CHALLE_DUN_REWARD_BOX_CENTER_POS = 13,		// チャレンジダンジョン宝箱クラウド中心位置
	}
	
	public FieldSpecialType 	type;
	public string type_name;
	public int 	fieldId;
	public byte entransId;
	public string 	hightMapPath;
	public UnityEngine.Vector3	pos;
	
	/// <summary>
	/// ホームポイントのエレメントを返す
	/// </summary>
	public static FieldSpecialInfo SystemFieldLoby = new FieldSpecialInfo(){ fieldId = 10001 };
	/// <summary>
	/// These statics start with only fieldId set. FieldSpecials.Create replaces one wholesale when
	/// a loaded record's type_name equals that static's name.
	/// </summary>
	public static FieldSpecialInfo SystemFieldLobyB = new FieldSpecialInfo(){ fieldId = 10002 };
	public static FieldSpecialInfo SystemFieldLobyC = new FieldSpecialInfo(){ fieldId = 10003 };
	public static FieldSpecialInfo SystemFieldPvpReception = new FieldSpecialInfo(){ fieldId = 10004 };
	public static FieldSpecialInfo SystemFieldSiegeReception = new FieldSpecialInfo(){ fieldId = 10005 };
	public static FieldSpecialInfo SystemFieldQueDunReception = new FieldSpecialInfo(){ fieldId = 10001};
}

/// <summary>
/// フィールドスペシャル
/// </summary>
public class FieldSpecials
{
	/// <summary>
	/// ファイルから読み込んだバイナリーデータをつくる
	/// この関数にてposを作るとよい
	/// </summary>
	/// <param name="bin">byte binary data</param>
	/// <returns>フィールドスペシャルリスト</returns>
	public static List<FieldSpecialInfo> Create( byte[] bin )
	{
		// Returns a new list on every call and keeps no reference to it; only the static
		// FieldSpecialInfo entries are changed as a side effect.
		var infolist = new List<FieldSpecialInfo>();

		// bin's Length is read here, so bin has to be non-null.
		var ist = new ByteArrayInputStream( bin, bin.Length );
		var dis = new FileDataInputStream(ist);
		
		short version;
		dis.readHeader(out version);
		
		var count = dis.readInt();
		// A zero or negative count gives an empty list.
		for(int i=0;i<count;i++)
		{
			dis.seekElementAt(i);
			var info = new FieldSpecialInfo();
			info.type_name = string.Empty;
			info.type = (FieldSpecialInfo.FieldSpecialType)dis.readInt();
			info.fieldId = dis.readInt();
			info.entransId = dis.readByte();
			info.hightMapPath = dis.readUtf8Len1();
			// Arguments are evaluated left to right, so the floats are read as x, y and z.
			info.pos =  new UnityEngine.Vector3(dis.readFloat(), dis.readFloat(), dis.readFloat());

			if( version >= 3 )
			{
				// In version 3 and later records a float comes before type_name; it is read only
				// to step past it and is then discarded.
				dis.readFloat();	// hack
				info.type_name = dis.readUtf8Len1();	// 種別名
			}
			// info is a struct, so the list and any static assigned below each hold their own
			// copy.
			infolist.Add(info);

			// Create()メソッドを呼ぶ前に設定しておかねばならないデータは、こちらで静的変数へ設定
			if( info.type_name == "SystemFieldLoby" )
				FieldSpecialInfo.SystemFieldLoby = info;
			// When several records share a type_name, the static keeps the last one read.
			if( info.type_name == "SystemFieldLobyB" )
				FieldSpecialInfo.SystemFieldLobyB = info;
			if( info.type_name == "SystemFieldLobyC" )
				FieldSpecialInfo.SystemFieldLobyC = info;
			if( info.type_name == "SystemFieldPvpReception" )
				FieldSpecialInfo.SystemFieldPvpReception = info;
			if( info.type_name == "SystemFieldSiegeReception" )
				FieldSpecialInfo.SystemFieldSiegeReception = info;
			if( info.type_name == "SystemFieldQueDunReception" )
				FieldSpecialInfo.SystemFieldQueDunReception = info;
		}
		
		return infolist;
	}
	
	/// <summary>
	/// Returns the first record of the given type that matches either field_no, when it is nonzero,
	/// or the height-map path. A field_no of 0 means the ID is not compared. Example: field_no 0
	/// with path "a" matches only records whose hightMapPath is "a".
	/// </summary>
	public static FieldSpecialInfo? Find(List<FieldSpecialInfo> data, FieldSpecialInfo.FieldSpecialType fieldspecial_type, int field_no, string heightmap_path)
	{
		if( heightmap_path != null )
		{
			// An empty path, or one whose first character is NUL, counts as no path, so it cannot
			// match records whose hightMapPath is empty.
			if( heightmap_path.Length == 0 || heightmap_path[0] == '\0' )
			{
				heightmap_path = null;
			}
		}
		for( int i = 0; i < data.Count; ++i )
		{
			var d = data[i];
			if( d.type != fieldspecial_type ) continue;
			
			if( field_no != 0 && d.fieldId == field_no )
			{
				return d;
			}
			else if( (heightmap_path !=  null) && (heightmap_path == d.hightMapPath) )
			{
				return d;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Returns a copy of the first record of that type in list order, or null when there is none.
	/// </summary>
	public static FieldSpecialInfo? Find(List<FieldSpecialInfo> data, FieldSpecialInfo.FieldSpecialType fieldspecial_type)
	{
		for( int i = 0; i < data.Count; ++i )
		{
			if( data[i].type != fieldspecial_type ) continue;
			
			return data[i];
		}
		return null;
	}

	/// <summary>
	/// Unlike the four-argument overload, a field_no of 0 is compared like any other ID.
	/// </summary>
	public static FieldSpecialInfo? Find(List<FieldSpecialInfo> data, FieldSpecialInfo.FieldSpecialType fieldspecial_type, int field_no)
	{
		for( int i = 0; i < data.Count; ++i )
		{
			if( data[i].type != fieldspecial_type ) continue;
			
			if( data[i].fieldId == field_no )
			{
				return data[i];
			}
		}
		return null;
	}
}
#endregion

/// <summary>
/// フィールド情報データ
/// </summary>
public class FieldStatusData
{
	/// <summary>
	/// Starts as an empty array, and dispose puts an empty array back, so elements returns an array
	/// rather than null.
	/// </summary>
	FieldStatusElement[] m_elements = new FieldStatusElement[0];		// データエレメント配列
	
	/// <summary>
	/// FieldStatusDataのコンストラクタ
	/// </summary>
	public FieldStatusData()
	{
	}
	
	/// <summary>
	/// フィールド状態データ配列
	/// </summary>
	public FieldStatusElement[] elements
	{
		get{ return m_elements; }
	}

/// <summary>
	/// ファイルから取得したバイナリーデータを読み込んで作る
	/// </summary>
	public bool create( byte[] bytes, int size )
	{
		// Returns the result of the stream overload, which does the parsing.
		ByteArrayInputStream ist = new ByteArrayInputStream( bytes, size );
		
		if ( ist == null )
		{
			return false;
		}
		bool result = create( ist );
		
		ist = null;
		
		return result;
	}
	/// <summary>
	/// バイナリデータをInputStreamから読み込んで作る
	/// </summary>
	public bool create( InputStream ist )
	{
		// 一度破棄
		dispose();
		
		FileDataInputStream	dis = new FileDataInputStream( ist );
		short version;
		
		// ヘッダー読み込み
		dis.readHeader( out version );
		
		int elementCount = dis.readInt();
		// With a zero or negative count, the empty array left by dispose stays in place.
		if ( elementCount > 0 )
		{
			m_elements = new FieldStatusElement[elementCount];
		}
		
		// 要素分Elementから情報を取得
		for ( int i = 0; i < elementCount; ++i )
		{
			dis.seekElementAt( i );
			// 要素分インスタンスを生成し、データをdisから取得
			FieldStatusElement ele = elements[i] = new FieldStatusElement();
			
			// バイナリーの取り出し
			ele.field_id			= dis.readInt();
		}
		return true;
	}
	
	/// <summary>
	/// 破棄
	/// </summary>
	public void dispose()
	{
		if( m_elements != null )
		{
			for (int i = m_elements.Length - 1; i >= 0; --i)
			{
				if( m_elements[i] != null )
				{
					m_elements[i] = null;
				}
			}
			// Resets to an empty array rather than null.
			m_elements = new FieldStatusElement[0];
		}
	}

	/// <summary>
	/// 指定フィールドのバフ状態を調整するフィールドか判定
	/// </summary>
	/// <param name="field_id">判定フィールドID</param>
	/// <returns>判定結果</returns>
	public bool IsAdjustStatusField(int field_id)
	{
		if (m_elements == null)
			return false;

		// Returns true as soon as any record lists the field ID; duplicates in the file do not
		// change the answer.
		foreach (var ele in m_elements)
		{
			if (ele.field_id == field_id)
				return true;
		}
		return false;
	}
}

/// <summary>
/// フィールド情報データエレメント
/// </summary>
public class FieldStatusElement
{
	public int				field_id;			// フィールドID

	/// <summary>
	/// FieldInfoElementのコンストラクタ
	/// </summary>
	public FieldStatusElement()
	{
	}
}


/// <summary>
/// FixedCameraSettingsデータ
/// </summary>
public class FixedCameraSettingsData
{
    public int element_count;   // 要素数
    public FixedCameraSettingsElement[] elements;   // データエレメント配列 
    
    /// <summary>
    /// FixedCameraSettingsDataのコンストラクタ
    /// </summary>
    public FixedCameraSettingsData()
    {
        element_count = 0;
        elements = null;
    }
    
   
    /// <summary>
    /// ファイルから取得したバイナリーデータを読み込んで作る
    /// </summary>
    public bool create(byte[] bytes, int size)
    {
        ByteArrayInputStream ist = new ByteArrayInputStream(bytes, size);
        
        if (ist == null)
        {
            return false;
        }
        
        bool result = create(ist);
        
        ist = null;
        
        return result;
    }

    /// <summary>
    /// 破棄
    /// </summary>
    public void dispose()
    {
        // Record fields are zeroed in place before the array is dropped, written through
        // elements[i] just as create writes them.
        if (elements != null)
        {
            for (int i = 0; i < element_count; ++i)
            {
                //初期化中はNULLを入れることが出来ないので0に
                elements[i].mapId = 0;
                elements[i].distance = 0;
                elements[i].angleMin = 0;
                elements[i].angleMax = 0;
                elements[i].distanceMin = 0;
                elements[i].distanceMax = 0;
                elements[i].defaultAngle = 0;
            }
            elements = null;
            element_count = 0;
        }
    }
    
    /// <summary>
    /// バイナリデータをInputStreamから読み込んで作る
    /// </summary>
    public bool create(InputStream ist)
    {
        dispose();
        
        FileDataInputStream dis = new FileDataInputStream(ist);
        short version = 0;
        
        // ヘッダー読み込み
        dis.readHeader(out version);
        
        element_count = dis.readInt();
        
        if (element_count > 0)
        {
            elements = new FixedCameraSettingsElement[element_count];
        }

        
        // 要素分Elementから情報を取得
        for (int i = 0; i < element_count; ++i)
        {
            // Fields are written straight into the array slots; no element objects are created
            // here.
            dis.seekElementAt(i);
            
            // 要素分インスタンスをdisから取得
            elements[i].mapId = dis.readInt();
            elements[i].distance = dis.readFloat();
            elements[i].angleMin = dis.readFloat();
            elements[i].angleMax = dis.readFloat();
            
            // Version 0 records carry no run speed and get 4.9f, the same value GetPlayerRunSpeed
            // returns for a field that is not listed.
            if (version >= 1)
            {
                elements[i].playerRunSpeed = dis.readFloat();
            }
            else
            {
                elements[i].playerRunSpeed = 4.9f;
            }
            // Files below version 2 get 0 for both distance limits.
            if (version >= 2)
            {
                elements[i].distanceMin = dis.readFloat();
                elements[i].distanceMax = dis.readFloat();
            }
            else
            {
                elements[i].distanceMin = 0.0f;
                elements[i].distanceMax = 0.0f;
            }
            // Below version 3, defaultAngle is not read from the stream.
            if (version >= 3)
            {
                elements[i].defaultAngle = dis.readFloat();
            }
        }
        return true;
    }

    //----------------------------------------------------------------
    //	フィールドID指定で固定カメラのバイナリを検証
    //----------------------------------------------------------------
    public bool IsFixedCameraMap(int fieldNumber)
    {
        // Linear scan; true when any record's mapId equals the field number.
        for (int i = 0; i < element_count; i++)
        {
            if (elements[i].mapId == fieldNumber)
            {
                return true;
            }
        }

        return false;
    }

    //----------------------------------------------------------------
    //	フィールドID指定で固定カメラのバイナリを返して渡す
    //----------------------------------------------------------------
    public void GetFixedCameraSetting(int fieldNumber, ref float distance, ref float angleMin, ref float angleMax, ref float distanceMin, ref float distanceMax, ref float defaltAngle)
    {
        // Every matching record is copied out and the loop does not stop, so with duplicate mapIds
        // the last one's values remain. With no match, the ref arguments keep the caller's values.
        for (int i = 0; i < element_count; i++)
        {
            if (elements[i].mapId == fieldNumber)
            {
                distance = elements[i].distance;
                angleMin = elements[i].angleMin;
                angleMax = elements[i].angleMax;
                distanceMin = elements[i].distanceMin;
                distanceMax = elements[i].distanceMax;
                defaltAngle = elements[i].defaultAngle;
            }
        }
    }
    
 
    /// <summary>
    /// プレイヤーの移動値を取得
    /// </summary>
    public float GetPlayerRunSpeed(int fieldNumber)
    {
        // Falls back to 4.9f both when no table is loaded and when the field is not listed.
        if (elements != null)
        {
            foreach(FixedCameraSettingsElement element in elements)
            {
                if (element.mapId == fieldNumber)
                {
                    return element.playerRunSpeed;
                }
            }
        }
        return 4.9f;
    }
}
