/*
 * Parses item arousal rows, each tying an item number to a type and rank, and finds the row for an
 * item. create(byte[], int) wraps the buffer in a stream and hands it to create(InputStream). That
 * overload disposes earlier data, reads the header and count, and then reads three fields per row.
 */
using UnityEngine;

public class ItemArousalsData
{
	public ItemArousalsData()
	{
		this.element_count = 0;
		this.elements = null;
	}

	public bool create(byte[] bytes, int size)
	{
		ByteArrayInputStream byteArrayInputStream = new ByteArrayInputStream(bytes, size);
		if (byteArrayInputStream == null)
		{
			return false;
		}
		bool result = this.create(byteArrayInputStream);
		byteArrayInputStream = null;
		return result;
	}

	public bool create(InputStream ist)
	{
		this.dispose();
		FileDataInputStream fileDataInputStream = new FileDataInputStream(ist);
		short version;
		fileDataInputStream.readHeader(out version);
		this.element_count = fileDataInputStream.readInt();
		// A count of 0 or less leaves elements null, and FindFromItem then returns null.
		if (this.element_count > 0)
		{
			this.elements = new ItemArousalsElement[this.element_count];
		}
		for (int i = 0; i < this.element_count; i++)
		{
			fileDataInputStream.seekElementAt(i);
			var element = this.elements[i] = new ItemArousalsElement();
			element.item_no = fileDataInputStream.readInt();
			element.type = fileDataInputStream.readShort();
			element.rank = fileDataInputStream.readByte();
			this.elements[i] = element;
		}
		return true;
	}

	/// <summary>
	/// Drops the rows and resets element_count to 0, but only when an array exists.
	/// </summary>
	public void dispose()
	{
		if (this.elements != null)
		{
			for (int i = 0; i < this.element_count; i++)
			{
				if (this.elements[i] != null)
				{
					this.elements[i] = null;
				}
			}
			this.elements = null;
			this.element_count = 0;
		}
	}

	/// <summary>
	/// Returns the first row whose item_no matches, or null when none matches or nothing is loaded.
	/// </summary>
	public ItemArousalsElement FindFromItem(int itemNo)
	{
		if (this.elements == null)
		{
			return null;
		}
		foreach (ItemArousalsElement itemArousalsElement in this.elements)
		{
			if (itemArousalsElement.item_no == itemNo)
			{
				return itemArousalsElement;
			}
		}
		return null;
	}

	public int element_count;

	public ItemArousalsElement[] elements;
}
