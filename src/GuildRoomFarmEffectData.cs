/*
 * Loads the farm state effect table and finds an effect row by kind, state and bonus value. When
 * no row has the exact bonus value, it falls back to the row with bonus 0. Unlike the other guild
 * room tables, dispose leaves the array null, so Find checks for null first.
 */
using UnityEngine;


public class GuildRoomFarmEffectData
{
	public enum State 
	{
		kEmpty				= 1,
		kInSeed				= 2,
		kHarvest			= 3,
	}
	
	// 圃場状態エフェクトデータテーブル
	private GuildRoomFarmEffectElement[] m_elements = new GuildRoomFarmEffectElement[0];

	public GuildRoomFarmEffectData(){}

	// プロパティ
	public GuildRoomFarmEffectElement[] elements {get{ return m_elements;}}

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
			m_elements = new GuildRoomFarmEffectElement[element_count];
		}

		for( int i = 0; i < element_count; ++i )
		{
			dis.seekElementAt(i);
			GuildRoomFarmEffectElement add_element = m_elements[i] = new GuildRoomFarmEffectElement();
			
			add_element.kind					= dis.readInt();
			add_element.state					= dis.readInt();
			add_element.effect_id				= dis.readUtf8Len1();
			// Only version 1 and later records have a bonus value. Older rows keep 0, so they are
			// found only by bonus 0 queries or by the fallback.
			if (version >= 1)
			{
				add_element.bonus_value			= dis.readInt();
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
			// After this the elements property returns null. A later create with a count of zero
			// or less keeps it null.
			m_elements = null;
		}
	}

	public GuildRoomFarmEffectElement Find(int kind, int state, int bonus_value)
	{
		if (m_elements != null)
		{
			foreach(GuildRoomFarmEffectElement add_element in m_elements)
			{
				if (add_element.kind == kind && 
					add_element.state == state && 
					add_element.bonus_value == bonus_value)
				{
					return add_element;
				}
			}
			// A bonus value of 1 or more with no exact row retries once with bonus 0. The retry
			// passes 0, so it cannot recurse again. For kind 1, state 3, bonus 2, the row for kind
			// 1, state 3, bonus 0 is returned if present.
			if (bonus_value >= 1)
			{
				GuildRoomFarmEffectElement fallback_element = this.Find(kind, state, 0);
				if (fallback_element != null)
				{
					return fallback_element;
				}
			}
		}
		return null;
	}
}
public class GuildRoomFarmEffectElement
{
	public GuildRoomFarmEffectElement(){}
	
	public int kind;
	public int state;
	public string effect_id;
	public int bonus_value;
}
