/*
 * Parses help book entries from a byte buffer or stream and finds an entry by its number. Both
 * create overloads end in create(InputStream), which first calls dispose to drop earlier entries,
 * then reads the header version and element count and one HelpBookElement per row. When a
 * non-default language is set, title and body are replaced with localized text. element_count and
 * elements are public and change together, and find relies on element_count as the array length.
 */
using UnityEngine;

public class HelpBookData
{
	public HelpBookData()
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
		// With a count of 0 or less no array is allocated, so elements stays null and the loop
		// reads nothing, yet create still returns true.
		if (this.element_count > 0)
		{
			this.elements = new HelpBookElement[this.element_count];
		}
		for (int i = 0; i < this.element_count; i++)
		{
			fileDataInputStream.seekElementAt(i);
			var element = this.elements[i] = new HelpBookElement();
			element.helpNo = fileDataInputStream.readByte();
			element.helpItemName = fileDataInputStream.readUtf8Len1();
			element.contentText = fileDataInputStream.readUtf8Len2();
			// The released flag exists from version 1 on. A stored 1 means true and any other byte
			// means false, and older files leave it false.
			if (1 <= version)
			{
				element.released = (fileDataInputStream.readByte() == 1);
			}
			if (StringTable.languageType != 0)
			{
				string in_string;
				// Entry 3, for example, looks up "HelpBook3_1" for the title and "HelpBook3_2" for
				// the body.
				if (StringTable.XlsDataDictionary.TryGetValue("HelpBook" + element.helpNo + "_1", out in_string))
				{
					element.helpItemName = in_string;
				}
				if (StringTable.XlsDataDictionary.TryGetValue("HelpBook" + element.helpNo + "_2", out in_string))
				{
					element.contentText = in_string;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Clears the array and resets the count, but when elements is already null, element_count is
	/// left unchanged.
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
	/// A linear search returns the first entry with the number, or null. With no entries loaded the
	/// count is 0 and the loop does not run.
	/// </summary>
	public HelpBookElement find(byte helpNo)
	{
		for (int i = 0; i < this.element_count; i++)
		{
			if (this.elements[i].helpNo == helpNo)
			{
				return this.elements[i];
			}
		}
		return null;
	}

	public int element_count;

	public HelpBookElement[] elements;
}
