/*
 * Loads the guild room facility table from a byte buffer or stream and finds rows by id. create
 * clears the old table through dispose, reads a versioned header and count, then fills one element
 * per record. When the language is not Japanese, it replaces name and description with localised
 * strings. Each element links to the farm level-up table through level_up_table, and maps a farm
 * kind to one of its four section table ids.
 */
using UnityEngine;


public class GuildRoomFacilityData
{
	public enum FacilityType 
	{
		kGuardianRoom				= 1,
		kFarm						= 2,
	}
		
	// 設備データテーブル
	private GuildRoomFacilityElement[] m_elements = new GuildRoomFacilityElement[0];

	public GuildRoomFacilityData(){}

	// プロパティ
	public GuildRoomFacilityElement[] elements {get{ return m_elements;}}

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
		// dispose leaves an empty array, so a count of zero or less yields an empty table, not
		// null.
		this.dispose();

		FileDataInputStream dis = new FileDataInputStream(ist);

		// ヘッダ
		short version;
		dis.readHeader(out version);

		int element_count = dis.readInt();

		if( element_count > 0 )
		{
			m_elements = new GuildRoomFacilityElement[element_count];
		}

		for( int i = 0; i < element_count; ++i )
		{
			dis.seekElementAt(i);
			GuildRoomFacilityElement add_element = m_elements[i] = new GuildRoomFacilityElement();
			
			add_element.id						= dis.readInt();
			add_element.name					= dis.readUtf8Len1();
			add_element.type					= dis.readInt();
			add_element.field_no				= dis.readInt();
			add_element.level_up_table			= dis.readInt();
			add_element.min_rental_day			= dis.readInt();
			add_element.max_rental_day			= dis.readInt();
			add_element.cost					= dis.readInt();
			add_element.farm_table				= dis.readInt();
			add_element.fish_table				= dis.readInt();
			add_element.mine_table				= dis.readInt();
			add_element.tree_table				= dis.readInt();
			// Only version 1 and later records have a description. Older ones keep null unless a
			// localised string is found below.
			if (version >= 1)
			{
				add_element.description			= dis.readUtf8Len2();
			}
			if (StringTable.languageType != StringTable.LanguageType.JAPANESE)
			{
				string localize_str;
				// The nine-digit zero-padded key is tried before the plain one. For id 42 that is
				// "GuildFacility000000042_1", then "GuildFacility42_1". The _2 keys follow the
				// same order for the description.
				if (StringTable.XlsDataDictionary.TryGetValue("GuildFacility" + string.Format("{0:000000000}", add_element.id) + "_1", out localize_str) || 
					StringTable.XlsDataDictionary.TryGetValue("GuildFacility" + add_element.id + "_1", out localize_str))
				{
					add_element.name = localize_str;
				}
				if (StringTable.XlsDataDictionary.TryGetValue("GuildFacility" + string.Format("{0:000000000}", add_element.id) + "_2", out localize_str) || 
					StringTable.XlsDataDictionary.TryGetValue("GuildFacility" + add_element.id + "_2", out localize_str))
				{
					add_element.description = localize_str;
				}
			}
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
			// Swapping in an empty array, not null, lets Find and GetSectionID loop without a null
			// check after dispose.
			m_elements = new GuildRoomFacilityElement[0];
		}
	}

	public GuildRoomFacilityElement Find(int id)
	{
		foreach(GuildRoomFacilityElement add_element in m_elements)
		{
			if (add_element.id==id)
			{
				return add_element;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Returns the section table id of the first facility with this id for the farm kind. It
	/// returns 0 when the id is absent or the kind is not one of the four farm kinds.
	/// </summary>
	public int GetSectionID(int id, int farm_kind)
	{
		foreach(GuildRoomFacilityElement add_element in m_elements)
		{
			if (add_element.id == id)
			{
				return add_element.GetSectionID(farm_kind); 
			}
		}
		return 0;
	}
}

public class GuildRoomFacilityElement
{
	public GuildRoomFacilityElement(){}
	public int id;
	public string name;
	public int type;
	public int field_no;
	public int level_up_table;
	public int min_rental_day;
	public int max_rental_day;
	public int cost;
	public int farm_table;
	public int fish_table;
	public int mine_table;
	public int tree_table;
	public string description;

	public GuildRoomFarmLevelUpElement GetLevelUpTableInExp(int exp)
	{
		// Looks up the global farm level-up table by this facility's level_up_table id. Compare
		// that table's FindInExp, which picks the highest level reached at this experience.
		return GlobalResources.GLOBAL_RESOURCES.guildRoomFarmLevelUpData.FindInExp(level_up_table, exp);	
	}
	public GuildRoomFarmLevelUpElement GetLevelUpTableInLevel(int level)
	{
		return GlobalResources.GLOBAL_RESOURCES.guildRoomFarmLevelUpData.FindInLevel(level_up_table, level);	
	}
	public bool is_permanent_open
	{
		get
		{
			// True only for type 1, the guardian room.
			return this.type == (int)GuildRoomFacilityData.FacilityType.kGuardianRoom;
		}
	}
	/// <summary>
	/// Each farm kind selects its own table id. Any other value gives 0.
	/// </summary>
	public int GetSectionID(int farm_kind)
	{
		switch(farm_kind)
		{
		case (int)GuildRoomData.FarmKind.kFarm:
			return farm_table;
		case (int)GuildRoomData.FarmKind.kFish:
			return fish_table;
		case (int)GuildRoomData.FarmKind.kMine:
			return mine_table;
		case (int)GuildRoomData.FarmKind.kTree:
			return tree_table;
		default:
			return 0;
		}
	}
}
