/**
 * クラス名
 *	MissionData
 *
 * 概要
 *	MissionData.txtファイルの情報保持
 */
public class MissionData
{
	public int element_count;
	public MissionElement[] elements;

	public MissionData() {
		element_count = 0;
		elements = null;
	}
	public bool create(
			byte[] bytes,
			int size
		      ) {
		ByteArrayInputStream bis = new ByteArrayInputStream( bytes, size );
		if ( bis == null ) {
			return false;
		}
		bool ret_code = create(bis);
		bis = null;
		return ret_code;
	}

	/// <summary>
	/// Clears any earlier rows first, then reads the header, the row count and each row in a fixed
	/// field order. Fields added in later versions are read under version checks. Values that are
	/// read but not stored keep the stream aligned for the next field.
	/// </summary>
	public bool create( InputStream ist ) {
		dispose();
		FileDataInputStream fdis = new FileDataInputStream( ist );
		short version;
		fdis.readHeader( out version );
		this.element_count = fdis.readInt();
		if ( this.element_count > 0 ) this.elements = new MissionElement[this.element_count];
		for ( int ii=0; ii<this.element_count; ii++ ) {
			fdis.seekElementAt(ii);
			MissionElement element = this.elements[ii] = new MissionElement();
			element.mission_no = fdis.readInt();		//!<	ミッションナンバー					
			element.course = fdis.readByte();						//!<	難易度					
			element.category_name = fdis.readUtf8Len1();		//!<	ブロック名（英語）
			element.category_no = fdis.readInt();			//!<	ブロック番号
			fdis.readInt();									//!<	ミッションの存在するTownNo
			// MobInfo is a struct, so writing through mobInfoS[jj] fills the array slot in place.
			// Five slots are always allocated, whatever the data holds.
			element.mobInfoS = new MissionElement.MobInfo[5];
			element.cond_mobInfoS = new MissionElement.MobInfo[5];
			for ( int jj=0; jj<5; jj++ ) {
				element.mobInfoS[jj].mob_no = fdis.readInt();				//!<	モブナンバー
				element.mobInfoS[jj].amount = fdis.readInt();				//!<	倒す数
			}
			for ( int jj=0; jj<5; jj++ ) {
				element.cond_mobInfoS[jj].mob_no = fdis.readInt();			//!<	モブナンバー
				element.cond_mobInfoS[jj].amount = fdis.readInt();			//!<	倒す数
			}
			for ( int jj=0; jj<3; jj++ ) {
				// The three clear-condition texts are read only to move past them.
				fdis.readUtf8Len2();				//!<	ミッションクリア条件
			}
			element.target_time = fdis.readInt();				//!<	規定時間
			element.cost = fdis.readInt();						//!<	消費AP

			if( version >= 1 ) {
				element.mission_name = fdis.readUtf8Len1();
				for ( int jj = 0; jj < 5; jj++ ) {
					// Tables before version 1 leave mobstatus_no at 0 in every slot.
					element.mobInfoS[jj].mobstatus_no = fdis.readInt();				//!<	モブステータスNo
				}
			}
			if( version >= 2 ) {
				element.field_no = fdis.readInt();					//!< 表示場所				
			}
			if( version >= 3 ) {
				element.hide = fdis.readByte();	
			}
			if( version >= 4 ) {
				// open_conditions has three slots from the MissionElement constructor, so version
				// 4 rows carry three pairs.
				for( int jj = 0; jj < element.open_conditions.Length; jj++ )
				{
					element.open_conditions[jj].mission_no = fdis.readInt();		//!< 開ミッション条件
					element.open_conditions[jj].time = fdis.readInt();				//!< クリア規定時間
				}
			}
			if( version >= 5 ) {
				fdis.readByte();	// 移譲：グローバルユーザのこと！						//!<	移譲ユーザー
				fdis.readByte();									//!<	移譲エリア					
				fdis.readInt();                                     //!<    ダウンロード数					
				fdis.readUtf8Len1();                                //!<    ランキングID					
			}
			if( version >= 6 ) {
				fdis.readByte();									//!<	ショートカット表示		
				fdis.readInt();                                     //!<    特殊バナーNo					
				fdis.readInt();                                     //!<    特殊バナー表示条件					
			}
			if( version >= 7 ) {
				element.google_leaderboards_id = fdis.readUtf8Len1();				//!<	Google リーダーボードID（版数７以上有効）
			}
			
			// 言語ごとにデータを変更する
			if ( StringTable.languageType != StringTable.LanguageType.JAPANESE )
			{
				// For every language but Japanese, category_name and mission_name are replaced
				// from StringTable when a key exists, trying the six-digit padded number first.
				// For example, mission 123 tries Missions000123_1, then Missions123_1. With
				// neither key, the table text stays.
				string message;
				if (StringTable.XlsDataDictionary.TryGetValue( "Missions" + string.Format("{0:000000}", element.mission_no) + "_1", out message)
					|| StringTable.XlsDataDictionary.TryGetValue( "Missions" + element.mission_no + "_1", out message))
				{
					element.category_name = message;
				}

				if (StringTable.XlsDataDictionary.TryGetValue( "Missions" + string.Format("{0:000000}", element.mission_no) + "_2", out message)
					|| StringTable.XlsDataDictionary.TryGetValue( "Missions" + element.mission_no + "_2", out message))
				{
					element.mission_name = message;
				}
			}
		}
		
		return true;
	}

    public void dispose()
    {
        // Nulls each slot, then drops the array and resets the count. With no array loaded it does
        // nothing and leaves element_count as it is.
        if (this.elements != null)
        {
            for (int ii = 0; ii < this.element_count; ii++)
            {
                if (this.elements[ii] != null)
                {
                    this.elements[ii] = null;
                }
            }
            this.elements = null;
            this.element_count = 0;
        }
    }

	public MissionElement find (int in_mission_no)
	{
		for (int ii = 0; ii < this.element_count; ii++)
		{
			// Linear scan returning the first row with that number, or null if there is none.
			// Every slot below element_count is expected to hold a row.
			if (this.elements[ii].mission_no == in_mission_no)
			{
				return this.elements[ii];
			}
		}
		return null;
	}
}
