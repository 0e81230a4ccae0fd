/*
 * Loads the farm level-up table: per level, the experience needed and the number of sections for
 * each farm kind. FindInExp finds the level reached, FindInLevel finds an exact level, and
 * GetSectionCount reads a level's count for one farm kind. Facility rows reach this table through
 * their level_up_table id.
 */
using UnityEngine;


public class GuildRoomFarmLevelUpData
{
	// レベルテーブルデータ
	private GuildRoomFarmLevelUpElement[] m_elements = new GuildRoomFarmLevelUpElement[0];

	public GuildRoomFarmLevelUpData(){}

	// プロパティ
	public GuildRoomFarmLevelUpElement[] elements {get{ return m_elements;}}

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
			m_elements = new GuildRoomFarmLevelUpElement[element_count];
		}

		for( int i = 0; i < element_count; ++i )
		{
			dis.seekElementAt(i);
			GuildRoomFarmLevelUpElement add_element = m_elements[i] = new GuildRoomFarmLevelUpElement();
			
			add_element.id							= dis.readInt();
			add_element.level						= dis.readInt();
			add_element.exp							= dis.readInt();
			add_element.script						= dis.readUtf8Len1();
			add_element.farm_amount					= dis.readInt();
			add_element.fish_amount					= dis.readInt();
			add_element.mine_amount					= dis.readInt();
			add_element.tree_amount					= dis.readInt();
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
			m_elements = new GuildRoomFarmLevelUpElement[0];
		}
	}

	public GuildRoomFarmLevelUpElement FindInExp(int id, int exp)
	{
		// The blank starting element has level 0 and a null script. It comes back unchanged when
		// no row has this id with exp at or below the given value.
		GuildRoomFarmLevelUpElement add_element = new GuildRoomFarmLevelUpElement();
		foreach (GuildRoomFarmLevelUpElement bef_add_element in m_elements) 
		{
			// Keeps the qualifying row with the highest level. For id 5 with rows at level 1 / exp
			// 0 and level 2 / exp 300, exp 299 gives level 1 and exp 300 gives level 2.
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
	public GuildRoomFarmLevelUpElement FindInLevel(int id, int level)
	{
		foreach (GuildRoomFarmLevelUpElement add_element in m_elements) 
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

public class GuildRoomFarmLevelUpElement
{
	public GuildRoomFarmLevelUpElement(){}
	
	public int id;
	public int level;
	public int exp;
	public string script;
	public int farm_amount;
	public int fish_amount;
	public int mine_amount;
	public int tree_amount;

	/// <summary>
	/// Returns the section count for the farm kind, or 0 for any kind other than the four listed.
	/// </summary>
	public int GetSectionCount(int farm_kind)
	{
		switch(farm_kind)
		{
		case (int)GuildRoomData.FarmKind.kFarm:
			return farm_amount;
		case (int)GuildRoomData.FarmKind.kFish:
			return fish_amount;
		case (int)GuildRoomData.FarmKind.kMine:
			return mine_amount;
		case (int)GuildRoomData.FarmKind.kTree:
			return tree_amount;
		default:
			return 0;
		}
	}
}
