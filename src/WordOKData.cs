/// <summary>
/// Allowed words of the chat filter: WordNGChatData.changeString keeps them unmasked.
/// </summary>
public class WordOKData
{
	public int element_count;

	public WordOKElement[] elements;

	public WordOKData()
	{
		element_count = 0;
		elements = null;
	}

	public bool create(byte[] bytes, int size)
	{
		ByteArrayInputStream byteArrayInputStream = new ByteArrayInputStream(bytes, size);
		bool result = create(byteArrayInputStream);
		byteArrayInputStream = null;
		return result;
	}

	/// <summary>
	/// Clears any earlier list first. After the header comes an int row count, then one
	/// 1-byte-length UTF-8 word per row; the method always returns true when it returns.
	/// </summary>
	public bool create(InputStream ist)
	{
		dispose();
		FileDataInputStream fileDataInputStream = new FileDataInputStream(ist);
		fileDataInputStream.readHeader();
		element_count = fileDataInputStream.readInt();
		// With a count of zero or less, elements stays null as dispose left it and the loop does
		// not run, so an empty table gives null, not an empty array.
		if (0 < element_count)
		{
			elements = new WordOKElement[element_count];
		}
		for (int i = 0; i < element_count; i++)
		{
			fileDataInputStream.seekElementAt(i);
			elements[i] = new WordOKElement();
			elements[i].OKWord = fileDataInputStream.readUtf8Len1();
		}
		return true;
	}

	public void dispose()
	{
		elements = null;
		element_count = 0;
	}
}

public class WordOKElement
{
	public string OKWord;
}
