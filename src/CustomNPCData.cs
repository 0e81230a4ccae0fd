/*
 * Parses a binary table of custom NPC appearance records into an array that Find searches by id.
 * Create(bytes, size) wraps the bytes in a stream and passes it to Create(InputStream). That
 * method clears old data through Dispose, reads a header version and a record count, then reads
 * each record's fields in a fixed order. Most fields pass the first record's value as a fallback,
 * and higher header versions append more fields to each record.
 */
using System;
using UnityEngine;

public class CustomNPCData
{
	/// <summary>
	/// Starts as, and resets to, an empty array rather than null, so Find works before any load and
	/// after a load of zero records.
	/// </summary>
	private CustomNPCElement[] m_elements = new CustomNPCElement[0];

	public bool Create(byte[] bytes, int size)
	{
		ByteArrayInputStream byteArrayInputStream = new ByteArrayInputStream(bytes, size);
		if (byteArrayInputStream == null)
		{
			return false;
		}
		bool result = Create(byteArrayInputStream);
		byteArrayInputStream = null;
		return result;
	}

	public bool Create(InputStream ist)
	{
		Dispose();
		FileDataInputStream fileDataInputStream = new FileDataInputStream(ist);
		fileDataInputStream.readHeader(out var version);
		int count = fileDataInputStream.readInt();
		// With a count of zero or less, the empty array from Dispose stays in place and the loop
		// below runs no times.
		if (0 < count)
		{
			m_elements = new CustomNPCElement[count];
		}
		for (int i = 0; i < count; i++)
		{
			fileDataInputStream.seekElementAt(i);
			// Element 0 is stored before its fields are read. So when i is 0, the fallbacks below
			// read this new element's own defaults: 0 for the numbers, "cm_standby" for
			// base_animation and true for the sheathing flags.
			CustomNPCElement customNPCElement = (m_elements[i] = new CustomNPCElement());
			customNPCElement.id = fileDataInputStream.readInt();
			// This string is read and dropped only to move past it; the two reads after
			// add_animations do the same.
			fileDataInputStream.readUtf8Len1();
			customNPCElement.face = fileDataInputStream.readUtf8Len1AsInt(m_elements[0].face);
			customNPCElement.skin_color = fileDataInputStream.readUtf8Len1AsInt(m_elements[0].skin_color);
			customNPCElement.hair = fileDataInputStream.readUtf8Len1AsInt(m_elements[0].hair);
			customNPCElement.hair_color = fileDataInputStream.readUtf8Len1AsInt(m_elements[0].hair_color);
			customNPCElement.head_item = fileDataInputStream.readUtf8Len1AsInt(m_elements[0].head_item);
			customNPCElement.tops_item = fileDataInputStream.readUtf8Len1AsInt(m_elements[0].tops_item);
			customNPCElement.bottoms_item = fileDataInputStream.readUtf8Len1AsInt(m_elements[0].bottoms_item);
			customNPCElement.right_weapon_item = fileDataInputStream.readUtf8Len1AsInt(m_elements[0].right_weapon_item);
			customNPCElement.left_weapon_item = fileDataInputStream.readUtf8Len1AsInt(m_elements[0].left_weapon_item);
			customNPCElement.accessory1_item = fileDataInputStream.readUtf8Len1AsInt(m_elements[0].accessory1_item);
			customNPCElement.accessory2_item = fileDataInputStream.readUtf8Len1AsInt(m_elements[0].accessory2_item);
			string base_animation = fileDataInputStream.readUtf8Len1();
			// A null or empty base animation takes element 0's value.
			if (string.IsNullOrEmpty(base_animation))
			{
				base_animation = m_elements[0].base_animation;
			}
			customNPCElement.base_animation = base_animation;
			// Exactly four extra animation names are read, one for each slot of the four-entry
			// array that every CustomNPCElement creates.
			for (int j = 0; j < 4; j++)
			{
				customNPCElement.add_animations[j] = fileDataInputStream.readUtf8Len1();
			}
			fileDataInputStream.readUtf8Len1();
			fileDataInputStream.readUtf8Len1();
			if (1 <= version)
			{
				// Only bytes 0 and 1 are taken as stored; 2 or more falls back to element 0. For
				// the two sheathing flags, 1 means true and 0 means false.
				int byteValue = fileDataInputStream.readByteAsInt();
				if (2 <= byteValue)
				{
					byteValue = m_elements[0].sex;
				}
				customNPCElement.sex = byteValue;
				byteValue = fileDataInputStream.readByteAsInt();
				if (2 <= byteValue)
				{
					byteValue = (m_elements[0].is_sheathing_right_weapon ? 1 : 0);
				}
				customNPCElement.is_sheathing_right_weapon = byteValue == 1;
				byteValue = fileDataInputStream.readByteAsInt();
				if (2 <= byteValue)
				{
					byteValue = (m_elements[0].is_sheathing_left_weapon ? 1 : 0);
				}
				customNPCElement.is_sheathing_left_weapon = byteValue == 1;
			}
			// Version 2 appends the pet id and the scale; older data leaves both at 0.
			if (2 <= version)
			{
				customNPCElement.pet_id = fileDataInputStream.readUtf8Len1AsInt(m_elements[0].pet_id);
				customNPCElement.add_character_scale = fileDataInputStream.readUtf8Len1AsFloat(m_elements[0].add_character_scale);
			}
		}
		return true;
	}

	public void Dispose()
	{
		m_elements = new CustomNPCElement[0];
	}

	public CustomNPCElement Find(int id)
	{
		int index = Array.FindIndex(m_elements, (CustomNPCElement element) => element.id == id);
		if (0 <= index)
		{
			return m_elements[index];
		}
		return null;
	}
}
