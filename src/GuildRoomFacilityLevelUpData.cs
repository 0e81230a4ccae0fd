/*
 * Loads a facility level-up table and answers two lookups on it. FindInExp gives the highest level
 * reached for a given experience, and FindInLevel gives the row for an exact level. Both take an
 * id that picks which level chain inside the table to search. create must run before the lookups
 * return anything. Until then, and after dispose, the table is an empty array.
 */
using UnityEngine;


public class GuildRoomFacilityLevelUpData
{
	// レベルテーブルデータ
	private GuildRoomFacilityLevelUpElement[] m_elements = new GuildRoomFacilityLevelUpElement[0];

	public GuildRoomFacilityLevelUpData(){}

	// プロパティ
	public GuildRoomFacilityLevelUpElement[] elements {get{ return m_elements;}}

	// サーバテーブルから作成
	public bool create(byte[] bytes, int size)
	{
		ByteArrayInputStream stream = new ByteArrayInputStream(bytes, size);
		if (stream == null)
		{
			return false;
		}
		bool is_success_create = this.create(stream);
		stream = null;
		return is_success_create;
	}
	public bool create(InputStream ist)
	{
		this.dispose();

		FileDataInputStream dis = new FileDataInputStream(ist);

		// ヘッダ
		short version;
		dis.readHeader(out version);

		int element_count = dis.readInt();

		if( element_count > 0 )
		{
			// With a count of zero or less, the empty array left by dispose stays in place.
			m_elements = new GuildRoomFacilityLevelUpElement[element_count];
		}

		for( int i = 0; i < element_count; ++i )
		{
			dis.seekElementAt(i);
			GuildRoomFacilityLevelUpElement add_element = m_elements[i] = new GuildRoomFacilityLevelUpElement();
			
			add_element.id							= dis.readInt();
			add_element.level						= dis.readInt();
			add_element.section_count				= dis.readInt();
			add_element.exp							= dis.readInt();
			add_element.script						= dis.readUtf8Len1();
		}
		return true;
	}

	// 読み込んだデータを破棄
	public void dispose()
	{
		if( m_elements != null )
		{
			for( int i = m_elements.Length - 1; i >= 0; --i )
			{
				if( m_elements[i] != null )
				{
					m_elements[i] = null;
				}
			}
			m_elements = new GuildRoomFacilityLevelUpElement[0];
		}
	}

	public GuildRoomFacilityLevelUpElement FindInExp(int id, int exp)
	{
		// A blank element with level 0 is the starting best. If no row qualifies it is returned as
		// is, so the method never returns null. Rows at level 0 or below can never be chosen.
		GuildRoomFacilityLevelUpElement add_element = new GuildRoomFacilityLevelUpElement(); 
		foreach (GuildRoomFacilityLevelUpElement bef_add_element in m_elements) 
		{
			// Picks the highest level whose exp threshold is at most exp. With rows for id 3 at
			// level 1 / exp 0, level 2 / exp 100 and level 3 / exp 250, exp 180 gives level 2.
			// Because the level test is strict, the first of two equal levels wins.
			if (bef_add_element.id == id && 
				bef_add_element.exp <= exp && 
				bef_add_element.level > add_element.level) 
			{
				add_element = bef_add_element;
			}
		}
		return add_element;
	}
	/// <summary>
	/// Exact match on id and level, or null.
	/// </summary>
	public GuildRoomFacilityLevelUpElement FindInLevel(int id, int level)
	{
		foreach (GuildRoomFacilityLevelUpElement add_element in m_elements) 
		{
			if (add_element.id == id && 
				add_element.level == level) 
			{
				return add_element;
			}
		}
		return null;
	}
}

public class GuildRoomFacilityLevelUpElement
{
	public GuildRoomFacilityLevelUpElement(){}
	
	public int id;
	public int level;
	public int section_count;
	public int exp;
	public string script = string.Empty;
}
