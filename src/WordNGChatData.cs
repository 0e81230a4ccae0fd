using System.Collections.Generic;

public class WordNGChatData
{
	public int element_count;

	public WordNGChatElement[] elements;

	public WordNGChatData()
	{
		element_count = 0;
		elements = null;
	}

	/// <summary>
	/// Wraps the first size bytes of the buffer and parses them as a stream.
	/// </summary>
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

	/// <summary>
	/// The previous list is cleared first, so a reload never mixes old and new words. With a count
	/// of 0 or less the array stays null and no words are loaded.
	/// </summary>
	public bool create(InputStream ist)
	{
		dispose();
		FileDataInputStream fileDataInputStream = new FileDataInputStream(ist);
		fileDataInputStream.readHeader();
		element_count = fileDataInputStream.readInt();
		if (0 < element_count)
		{
			elements = new WordNGChatElement[element_count];
		}
		for (int i = 0; i < element_count; i++)
		{
			fileDataInputStream.seekElementAt(i);
			WordNGChatElement wordNGChatElement = (elements[i] = new WordNGChatElement());
			wordNGChatElement.NGWord = fileDataInputStream.readUtf8Len1();
			// The key is built from the 1-based row position, not from a stored id. Row 0 tries
			// "WordNGChats0001_1", then "WordNGChats1_1".
			if (StringTable.languageType != 0 && (StringTable.XlsDataDictionary.TryGetValue("WordNGChats" + string.Format("{0:0000}", i + 1) + "_1", out var value) || StringTable.XlsDataDictionary.TryGetValue("WordNGChats" + (i + 1) + "_1", out value)))
			{
				wordNGChatElement.NGWord = value;
			}
		}
		return true;
	}

	public void dispose()
	{
		if (elements != null)
		{
			for (int i = 0; i < element_count; i++)
			{
				if (elements[i] != null)
				{
					elements[i] = null;
				}
			}
			elements = null;
			element_count = 0;
		}
	}

	/// <summary>
	/// Matches substrings with ordinal, case-sensitive comparison.
	/// </summary>
	public bool find(string str)
	{
		for (int i = 0; i < element_count; i++)
		{
			if (str.Contains(elements[i].NGWord))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Allowed words are cut out before masking, so a banned word inside an allowed word is not
	/// starred. Each banned word is replaced by asterisks of the same length, and the cut words are
	/// then put back.
	/// </summary>
	public string changeString(string str)
	{
		string text = str;
		List<string> list = new List<string>();
		List<int> list2 = new List<int>();
		int element_count = GlobalResources.GLOBAL_RESOURCES.wordOKData.element_count;
		WordOKElement[] elements = GlobalResources.GLOBAL_RESOURCES.wordOKData.elements;
		int num = 0;
		// The index only advances when the current allowed word is no longer found, so every
		// occurrence of it is removed. An empty allowed word would never advance the index.
		while (num < element_count)
		{
			int num2 = text.IndexOf(elements[num].OKWord);
			if (0 <= num2)
			{
				text = text.Remove(num2, elements[num].OKWord.Length);
				list2.Add(num2);
				list.Add(elements[num].OKWord);
			}
			else
			{
				num++;
			}
		}
		for (int i = 0; i < this.element_count; i++)
		{
			if (text.Contains(this.elements[i].NGWord))
			{
				string text2 = string.Empty;
				for (int j = 0; j < this.elements[i].NGWord.Length; j++)
				{
					text2 += "*";
				}
				string nGWord = this.elements[i].NGWord;
				text = text.Replace(nGWord, text2);
			}
		}
		// The cut positions are reversed so the last cut is restored first. Each recorded position
		// was taken on the text as it stood then, and masking keeps lengths unchanged.
		list2.Reverse();
		list.Reverse();
		for (int k = 0; k < list.Count; k++)
		{
			// Once everything has been cut out the text is empty, so the word is assigned instead
			// of inserted.
			if (text.Length == 0)
			{
				text = list[k];
			}
			else
			{
				text = text.Insert(list2[k], list[k]);
			}
		}
		return text;
	}
}
