/*
 * Loads the farm placement table and finds the row for a facility, farm kind and slot index. Each
 * row carries the npc id placed there. dispose leaves the array null, so Find checks for null
 * before scanning.
 */
using UnityEngine;


public class GuildRoomFarmPlacementData
{
	// 圃場状態プレースメントテーブルデータ
	private GuildRoomFarmPlacementElement[] m_elements = new GuildRoomFarmPlacementElement[0];

	public GuildRoomFarmPlacementData(){}

	// プロパティ
	public GuildRoomFarmPlacementElement[] elements {get{ return m_elements;}}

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
			// dispose has left the array null, so a count of zero or less keeps it null. Find then
			// returns null.
			m_elements = new GuildRoomFarmPlacementElement[element_count];
		}

		for( int i = 0; i < element_count; ++i )
		{
			dis.seekElementAt(i);
			GuildRoomFarmPlacementElement add_element = m_elements[i] = new GuildRoomFarmPlacementElement();
			
			add_element.facility_id					= dis.readInt();
			add_element.kind						= dis.readInt();
			add_element.index						= dis.readInt();
			add_element.npc_id						= dis.readInt();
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
			// After this the elements property returns null until create reads at least one
			// record.
			m_elements = null;
		}
	}

	/// <summary>
	/// All three keys must match. The first matching row in table order is returned, otherwise
	/// null.
	/// </summary>
	public GuildRoomFarmPlacementElement Find(int facility_id, int kind, int index)
	{
		if (m_elements != null)
		{
			foreach(GuildRoomFarmPlacementElement add_element in m_elements)
			{
				if (add_element.facility_id == facility_id && 
					add_element.kind == kind && 
					add_element.index == index)
				{
					return add_element;
				}
			}
		}
		return null;
	}
}

public class GuildRoomFarmPlacementElement
{
	public GuildRoomFarmPlacementElement(){}
	
	public int facility_id;
	public int kind;
	public int index;
	public int npc_id;
}
