/// <summary>
/// Loads a binary table of tutorial messages, each with an int id, a message name and text, and
/// finds a message by id or by name. create reads the header without taking its version, so every
/// file uses the same fixed layout. For non-Japanese languages it swaps in the translated name and
/// text.
/// </summary>
public class TutorialTextData {
	public int						element_count;
	public TutorialTextElement[]	elements;
	
	public TutorialTextData() {
		element_count = 0;
		elements = null;
	}
	
	// バイナリからの読み込み
	public bool create( byte[] bytes, int size ) {
		ByteArrayInputStream bs = new ByteArrayInputStream( bytes, size );
		if( bs == null )
			return false;
		bool ret = create( bs );
		bs = null;
		return ret;
	}
	
	public bool create( InputStream ist ) {
		dispose();
		FileDataInputStream ds = new FileDataInputStream( ist );
		ds.readHeader();
		
		element_count = ds.readInt();
		if( element_count > 0 ) {
			elements = new TutorialTextElement[element_count];
		}
		
		for( int i = 0; i < element_count; i++ ) {
			ds.seekElementAt( i );
			TutorialTextElement element = elements[i] = new TutorialTextElement();
			element.id	 	= ds.readInt();
			element.msgName	= ds.readUtf8Len1();
			element.text 	= ds.readUtf8Len2();
			// Keys are TutorialText{id}_1 for the name and TutorialText{id}_2 for the text. A
			// missing key keeps the value read from the binary.
			if( StringTable.languageType != StringTable.LanguageType.JAPANESE ) {
				string name;
				if( StringTable.XlsDataDictionary.TryGetValue( "TutorialText" + element.id + "_1", out name ) ) {
					element.msgName = name;
				}
				string text;
				if( StringTable.XlsDataDictionary.TryGetValue( "TutorialText" + element.id + "_2", out text ) ) {
					element.text = text;
				}
			}
		}
		return true;
	}
	
	// 終了
	public void dispose() {
		if( elements != null ) {
			for( int i = 0; i < element_count; i++ ) {
				if( elements[i] != null ) {
					elements[i] = null;
				}
			}
			elements = null;
			element_count = 0;
		}
	}

	public TutorialTextElement find( int textNo ) {
		// Returns the first message with this id, or null.
		for( int i = 0; i < element_count; i++ ) {
			if( elements[i].id == textNo ) {
				return elements[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Uses string equality against msgName after translation. For non-Japanese languages the
	/// translated name must therefore be passed. Returns the first match or null.
	/// </summary>
	public TutorialTextElement find( string msgName ){
		for( int i = 0; i < element_count; i++ ) {
			if( elements[i].msgName == msgName ) {
				return elements[i];
			}
		}
		return null;
	}

}


// 要素
public class TutorialTextElement {
	public int				id;
	public string			msgName;
	public string			text;
	public TutorialTextElement(){
	}
}
