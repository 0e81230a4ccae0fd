/*
 * Loads a list of banned chat words, optionally localized, and checks for them or masks them in
 * text. changeString also reads the global allowed-word table. It cuts out allowed words, masks
 * banned words with asterisks, then puts the allowed words back, so an allowed word is not masked
 * even when it contains a banned one.
 */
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
		fileDataInputStream.readHeader();
		element_count = fileDataInputStream.readInt();
		if (0 < element_count)
		{
			elements = new WordNGChatElement[element_count];
		}
		for (int i = 0; i < element_count; i++)
		{
			fileDataInputStream.seekElementAt(i);
			WordNGChatElement element = elements[i] = new WordNGChatElement();
			element.NGWord = fileDataInputStream.readUtf8Len1();
			// Keys use the 1-based record index rather than a field: index 0 tries
			// "WordNGChats0001_1", then "WordNGChats1_1".
			if (StringTable.languageType != 0 && (StringTable.XlsDataDictionary.TryGetValue("WordNGChats" + string.Format("{0:0000}", i + 1) + "_1", out var value) || StringTable.XlsDataDictionary.TryGetValue("WordNGChats" + (i + 1) + "_1", out value)))
			{
				element.NGWord = value;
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

	public bool find(string str)
	{
		for (int i = 0; i < element_count; i++)
		{
			// Plain case-sensitive substring test that returns true as soon as any banned word
			// appears.
			if (str.Contains(elements[i].NGWord))
			{
				return true;
			}
		}
		return false;
	}

	public string changeString(string str)
	{
		string text = str;
		List<string> cutWords = new List<string>();
		List<int> cutPositions = new List<int>();
		int okCount = GlobalResources.GLOBAL_RESOURCES.wordOKData.element_count;
		WordOKElement[] okElements = GlobalResources.GLOBAL_RESOURCES.wordOKData.elements;
		int okIndex = 0;
		// The index advances only when the current allowed word is no longer found, so every
		// occurrence is cut, each with its position in the text at that moment.
		while (okIndex < okCount)
		{
			int position = text.IndexOf(okElements[okIndex].OKWord);
			if (0 <= position)
			{
				text = text.Remove(position, okElements[okIndex].OKWord.Length);
				cutPositions.Add(position);
				cutWords.Add(okElements[okIndex].OKWord);
			}
			else
			{
				okIndex++;
			}
		}
		for (int i = 0; i < element_count; i++)
		{
			if (text.Contains(elements[i].NGWord))
			{
				// The mask has the same length as the word, so the positions recorded above stay
				// valid.
				string mask = string.Empty;
				for (int j = 0; j < elements[i].NGWord.Length; j++)
				{
					mask += "*";
				}
				text = text.Replace(elements[i].NGWord, mask);
			}
		}
		// Reinserting in reverse order of removal undoes each cut on the text it was made from.
		// Example: "abXcd" with allowed "X" and banned "abcd" becomes "abcd", then "****", then
		// "**X**".
		cutPositions.Reverse();
		cutWords.Reverse();
		for (int k = 0; k < cutWords.Count; k++)
		{
			// An empty text takes the word whole instead of calling Insert.
			if (text.Length == 0)
			{
				text = cutWords[k];
			}
			else
			{
				text = text.Insert(cutPositions[k], cutWords[k]);
			}
		}
		return text;
	}
}
