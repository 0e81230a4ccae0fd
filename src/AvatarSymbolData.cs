/// <summary>
/// Reads avatar symbol rows from a stream and rebuilds them as lookup arrays, one per symbol type,
/// indexed by the id within that type. Both create overloads call dispose before loading, so
/// loading again replaces all earlier data. The get methods each make a new array from elements on
/// every call.
/// </summary>
public class AvatarSymbolData {
	public int element_count;
	public AvatarSymbolElement[] elements;

	public AvatarSymbolData ()
	{
		element_count = 0;
		elements = null;
	}

	/// <summary>
	/// Wraps the bytes in a stream and hands off to the stream overload. It returns that overload's
	/// result.
	/// </summary>
	public bool create( byte[] bytes, int size )
	{
		ByteArrayInputStream ist = new ByteArrayInputStream( bytes, size );	if( ist == null ) {	return false;	}
		bool ret = create( ist );
		ist = null;
		return ret;
	}

	public bool create( InputStream ist )
	{
		dispose ();
		FileDataInputStream dis = new FileDataInputStream( ist );
		dis.readHeader();
		element_count = dis.readInt();

		// With a count of zero the array is not allocated, so elements stays null after dispose.
		if (element_count > 0) {
			elements = new AvatarSymbolElement[ element_count ];
		}
		for( int i = 0; i < element_count; i++ ) {
			dis.seekElementAt( i );

            AvatarSymbolElement element = (elements[ i ] = new AvatarSymbolElement());

			element.symbolType = dis.readByte();
			element.partsIdInSymbolType = dis.readInt ();
			element.partsSymbol = dis.readUtf8Len1();

		}

		return true;
	}

	public void dispose ()
	{
		if (elements != null) {
			for (int i = 0; i<element_count; i++) {
				if (elements [i] != null) {
					elements [i] = null;
				}
			}
			elements = null;
			element_count = 0;
		}
	}
	
	/// <summary>
	/// Finds the largest id of the given type and sizes the array to that id plus one. The first
	/// string seen for an id wins, and later duplicates are ignored. For example, ids 0 and 2 give
	/// a length of 3 with index 1 null. If no rows match, maxEntry stays -1 and the array is empty.
	/// </summary>
	private string[] getStringArray(AvatarSymbolElement.SymbolType type) {
		CompactDictionary<int, string> dic = new CompactDictionary<int, string> ();
		int maxEntry = -1;
		foreach(AvatarSymbolElement e in elements) {
			if (e.symbolType == (byte)type && !dic.ContainsKey(e.partsIdInSymbolType)) {
				dic.Add(e.partsIdInSymbolType, e.partsSymbol);
				if (e.partsIdInSymbolType > maxEntry) {
					maxEntry = e.partsIdInSymbolType;
				}
			}
		}
		string[] arrayMasterSymS = new string[maxEntry+1];
		foreach(int key in dic.Keys) {
			arrayMasterSymS[key] = dic[key];
		}
		return arrayMasterSymS;
	}
	
	public string[] getSiteSymS() {
		return getStringArray (AvatarSymbolElement.SymbolType.SiteSym);
	}
	
	public string[] getSexSymS() {
		return getStringArray (AvatarSymbolElement.SymbolType.SexSym);

	}
	
	/// <summary>
	/// Keeps only the first character of each symbol string, at the same index as in the string
	/// array.
	/// </summary>
	public char[] getSexLetterS() {
		string[] ss = getStringArray (AvatarSymbolElement.SymbolType.SexLetter);
		char[] cs = new char[ss.Length];
		for (int i= 0; i<ss.Length; i++) {
			cs[i] = ss[i].ToCharArray(0,1)[0];
		}
		return cs;
	}
	
	public string[] getJobSymS() {
		return getStringArray (AvatarSymbolElement.SymbolType.JobSym);
	}
	
	public char[] getJobLetterS() {
		string[] ss = getStringArray (AvatarSymbolElement.SymbolType.JobLetter);
		char[] cs = new char[ss.Length];
		for (int i= 0; i<ss.Length; i++) {
			cs[i] = ss[i].ToCharArray(0,1)[0];
		}
		return cs;
	}
	
	public string[] getWepSymS() {
		return getStringArray (AvatarSymbolElement.SymbolType.WepSym);
	}
}
