/*
 * Loads the rental section table, which gives a guild point value per section id, and finds rows
 * by id. dispose leaves the array null, so Find checks for null before scanning.
 */
using UnityEngine;


public class GuildRoomRentalSectionData
{
	// 設備データテーブル
	private GuildRoomRentalSectionElement[] m_elements = new GuildRoomRentalSectionElement[0];

	public GuildRoomRentalSectionData(){}

	// プロパティ
	public GuildRoomRentalSectionElement[] elements {get{ return m_elements;}}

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
			// dispose has left the array null, so a count of zero or less keeps it null.
			m_elements = new GuildRoomRentalSectionElement[element_count];
		}

		for( int i = 0; i < element_count; ++i )
		{
			dis.seekElementAt(i);
			GuildRoomRentalSectionElement add_element = m_elements[i] = new GuildRoomRentalSectionElement();
			add_element.id			= dis.readInt();
			add_element.guild_point	= dis.readInt();
			continue;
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
			m_elements = null;
		}
	}

	/// <summary>
	/// Returns the first row with this id. It returns null when nothing is loaded or no row
	/// matches.
	/// </summary>
	public GuildRoomRentalSectionElement Find(int id)
	{
		if (m_elements != null)
		{
			foreach(GuildRoomRentalSectionElement add_element in m_elements)
			{
				if (add_element.id == id)
				{
					return add_element;
				}
			}
		}
		return null;
	}
}

public class GuildRoomRentalSectionElement
{
	public GuildRoomRentalSectionElement(){}
	public int id;
	public int guild_point;
}
