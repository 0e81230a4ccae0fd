/// <summary>
/// Loads a table of shop number and URL pairs and returns the first URL for a shop number, or null.
/// </summary>
public class NPCUrlData
{
	public int element_count;

	public NPCUrlElement[] elements;

	public NPCUrlData()
	{
		element_count = 0;
		elements = null;
	}

	public bool create(byte[] bytes, int size)
	{
		ByteArrayInputStream byteArrayInputStream = new ByteArrayInputStream(bytes, size);
		if (byteArrayInputStream == null)
		{
			return false;
		}
		bool result = create(byteArrayInputStream);
		byteArrayInputStream = null;
		return result;
	}

	public bool create(InputStream ist)
	{
		dispose();
		FileDataInputStream fileDataInputStream = new FileDataInputStream(ist);
		// The version is read only to move past the header; every version has the same two fields.
		fileDataInputStream.readHeader(out var _);
		element_count = fileDataInputStream.readInt();
		// With zero records, elements stays null and Find returns null.
		if (0 < element_count)
		{
			elements = new NPCUrlElement[element_count];
		}
		for (int i = 0; i < element_count; i++)
		{
			fileDataInputStream.seekElementAt(i);
			elements[i].shopNo = fileDataInputStream.readInt();
			elements[i].url = fileDataInputStream.readUtf8Len1();
		}
		return true;
	}

	public void dispose()
	{
		// Clears each entry before dropping the array, and does nothing when nothing is loaded.
		if (elements != null)
		{
			for (int i = 0; i < element_count; i++)
			{
				elements[i].shopNo = 0;
				elements[i].url = null;
			}
			elements = null;
			element_count = 0;
		}
	}

	public string Find(int shopNo)
	{
		for (int i = 0; i < element_count; i++)
		{
			if (elements[i].shopNo == shopNo)
			{
				return elements[i].url;
			}
		}
		return null;
	}
}
