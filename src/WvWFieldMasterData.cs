/// <summary>
/// Loads the WvW field table from a versioned binary master file and answers per-field questions.
/// create reads each record's field number and name and skips respawn and other values it does not
/// keep. It also reads the core-occupation flag (version 2) and the lobby team (version 3) when
/// present. Lookups scan the array in file order and return the first record whose field number or
/// team matches; with no table loaded they return null, 0 or false.
/// </summary>
public class WvWFieldData
{
	public int		element_count;
	public WvWFieldElement[]	elements;

	public WvWFieldData()
	{
		element_count	= 0;
		elements		= null;
	}

	public bool create( byte[] bytes, int size )
	{
		ByteArrayInputStream bis = new ByteArrayInputStream( bytes, size );
		if( bis == null ) { return false; }
		bool result = create( bis );			//読み込み
		bis = null;
		return result;
	}

	public bool create( InputStream ist )
	{
		dispose();

		FileDataInputStream dis = new FileDataInputStream( ist );
		short ver;
		dis.readHeader( out ver );				//header確認

		element_count = dis.readInt();
		// With no records the array stays null; every lookup below checks for that.
		if( element_count > 0 ) { elements = new WvWFieldElement[element_count]; }

		for( int j = 0; j < element_count; j++ )
		{
			dis.seekElementAt( j );
			WvWFieldElement ele = this.elements[j] = new WvWFieldElement();
			ele.field_no			= dis.readInt();
			ele.field_name			= dis.readUtf8Len1();
			// These reads only move past values this class does not keep, as do the version 1, 4,
			// 5 and 6 reads below.
			dis.readInt();	// respawn_portal_0
			dis.readInt();	// respawn_portal_1
			dis.readInt();	// respawn_portal_2
			dis.readInt();	// respawn_portal_3

			if (1 <= ver)
			{
				dis.readInt();	// respawn_team_invalid
			}

			if (2 <= ver)
			{
				// Stored as one byte; files before version 2 leave the flag false, so
				// IsAffectedByCoreField then answers false for every field.
				ele.core_with_occupy	= dis.readByteAsBool();
			}

			if (3 <= ver)
			{
				ele.lobby_enter_team	= dis.readInt();
			}

			if (4 <= ver)
			{
				dis.readInt();
			}
			if (5 <= ver)
			{
				dis.readByte();
			}
			if (6 <= ver)
			{
				dis.readInt();	// radius_for_boss
			}
		}

		return true;
	}

	public void dispose()
	{
		if( elements != null )
		{
			for( int j = 0; j < element_count; j++ )
			{
				if( elements[j] != null ) { elements[j] = null; }
			}
			elements = null;
			element_count = 0;
		}
	}

	/// <summary>
	/// IDから検索
	/// </summary>
	/// <returns></returns>
	public WvWFieldElement find(int id)
	{
		if (elements == null) { return null; }
		foreach (var ele in elements)
		{
			if (id == ele.field_no)
			{
				return ele;
			}
		}

		return null;
	}

	/// <summary>
	/// チーム番号からロビールームのFieldNOを検索
	/// </summary>
	/// <returns></returns>
	public int GetLobbyRoomFieldNo(int teamNo)
	{
		// Since non-lobby fields hold team 0, GetLobbyRoomFieldNo(0) returns the first non-lobby
		// field; 0 means no match.
		if (elements == null) { return 0; }
		foreach (var ele in elements)
		{
			if (ele.lobby_enter_team == teamNo)
			{
				return ele.field_no;
			}
		}
		return 0;
	}

	/// <summary>
	///_fieldNoから、指定したフィールド番号がロビールームに相当するかを判定する
	/// </summary>
	/// <param name="fieldNo"></param>
	/// <returns></returns>
	public bool IsLobbyField(int fieldNo)
	{
		if (elements == null) { return false; }
		foreach (var ele in elements)
		{
			if(ele.field_no == fieldNo)
			{
				// Files before version 3 leave every team at 0, so no field counts as a lobby.
				return ele.lobby_enter_team != 0;
			}
		}
		return false;
	}

	/// <summary>
	/// _fieldNoから、指定したフィールドが占有値に影響を与えるかを判定
	/// </summary>
	/// <param name="field_no"></param>
	/// <returns></returns>
	public bool IsAffectedByCoreField(int field_no)
	{
		if (elements == null) { return false; }
		foreach (var ele in elements)
		{
			if (ele.field_no == field_no)
			{
				return ele.core_with_occupy;
			}
		}
		return false;
	}
}

public class WvWFieldElement
{
	public int				field_no;			//フィールド番号
	public string			field_name;			//ワールド名・エリア名・フィールド名を一括で入れた名前
	public bool				core_with_occupy;	//コア占有値に影響有
	public int				lobby_enter_team;	//チーム別ロビールーム
}
