/*
 * Parses avatar set definitions, each listing up to seven item numbers, and finds the sets that
 * contain a given item. create(InputStream) disposes earlier data, reads the header, and then
 * reads each row's set id, name and item numbers, keeping the row's position in index.
 * FindFromItemNo returns the first set that holds the item. FindFromItemNoArray returns every such
 * set in file order, using a counting pass followed by a filling pass.
 */
using UnityEngine;

public class ItemAvatarSetsData
{
	public ItemAvatarSetsData()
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
		if (this.element_count > 0)
		{
			this.elements = new ItemAvatarSetsElement[this.element_count];
		}
		for (int i = 0; i < this.element_count; i++)
		{
			fileDataInputStream.seekElementAt(i);
			var element = this.elements[i] = new ItemAvatarSetsElement();
			// index records the row's position in elements.
			element.index = i;
			element.setId = fileDataInputStream.readInt();
			element.setName = fileDataInputStream.readUtf8Len1();
			// Every version stores five item numbers, and from version 1 on two more fill slots 5
			// and 6 of the seven-slot array. Older files leave those two slots at 0.
			for (int j = 0; j < 5; j++)
			{
				element.itemNo[j] = fileDataInputStream.readInt();
			}
			if (1 <= version)
			{
				element.itemNo[5] = fileDataInputStream.readInt();
				element.itemNo[6] = fileDataInputStream.readInt();
			}
			if (StringTable.languageType != 0)
			{
				string in_string;
				// The zero-padded key is tried first and the unpadded one second, e.g. set 42
				// checks "ItemAvatarSets000000042_1" and then "ItemAvatarSets42_1". Only the name
				// is localized.
				if (StringTable.XlsDataDictionary.TryGetValue("ItemAvatarSets" + string.Format("{0:000000000}", element.setId) + "_1", out in_string) || StringTable.XlsDataDictionary.TryGetValue("ItemAvatarSets" + element.setId + "_1", out in_string))
				{
					element.setName = in_string;
				}
			}
		}
		return true;
	}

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
	/// Returns the first set whose item list contains item_no, or null. An item_no of 0 matches any
	/// set with a slot that still holds 0.
	/// </summary>
	public ItemAvatarSetsElement FindFromItemNo(int item_no)
	{
		for (int i = 0; i < this.element_count; i++)
		{
			for (int j = 0; j < this.elements[i].itemNo.Length; j++)
			{
				if (this.elements[i].itemNo[j] == item_no)
				{
					return this.elements[i];
				}
			}
		}
		return null;
	}

	public ItemAvatarSetsElement[] FindFromItemNoArray(int item_no)
	{
		// The break counts each set once even when the item fills several of its slots, so the
		// result array is sized to the number of matching sets.
		int matchCount = 0;
		for (int i = 0; i < this.element_count; i++)
		{
			for (int j = 0; j < this.elements[i].itemNo.Length; j++)
			{
				if (this.elements[i].itemNo[j] == item_no)
				{
					matchCount++;
					break;
				}
			}
		}
		// No match yields null rather than an empty array.
		if (matchCount <= 0)
		{
			return null;
		}
		ItemAvatarSetsElement[] result = new ItemAvatarSetsElement[matchCount];
		// The counter is reused as the write position for the second pass, which applies the same
		// match rule and so fills exactly matchCount slots.
		matchCount = 0;
		for (int k = 0; k < this.element_count; k++)
		{
			for (int l = 0; l < this.elements[k].itemNo.Length; l++)
			{
				if (this.elements[k].itemNo[l] == item_no)
				{
					result[matchCount++] = this.elements[k];
					break;
				}
			}
		}
		return result;
	}

	public int element_count;

	public ItemAvatarSetsElement[] elements;
}
