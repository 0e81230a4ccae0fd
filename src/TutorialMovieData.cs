/*
 * Loads a binary table of tutorial movie entries, looks them up by id and lists their ids. Each
 * entry holds an id, name, path and three int settings, read in a fixed order. For non-Japanese
 * languages, the name is replaced by a translation found first under a zero-padded id key and then
 * under the plain id.
 */
using System.Collections.Generic;

public class TutorialMovieData {
	public int						element_count;
	public TutorialMovieElement[]	elements;
	
	public TutorialMovieData() {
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
		short version;
		ds.readHeader( out version );

		element_count = ds.readInt();
		if( element_count > 0 ) {
			elements = new TutorialMovieElement[element_count];
		}
	
		for( int i = 0; i < element_count; i++ ) {
			ds.seekElementAt( i );
			TutorialMovieElement element = elements[i] = new TutorialMovieElement();
			element.Id		  = ds.readInt();
			element.Name	  = ds.readUtf8Len1();
			element.Path	  = ds.readUtf8Len1();
			element.PlayTime  = ds.readInt();
			element.ControlMode = ds.readInt();
			element.PlayStyle = ds.readInt();
			if( StringTable.languageType != StringTable.LanguageType.JAPANESE ) {
				string dataLanguage;
				// The format {0:000000} pads the id to six digits, so id 42 tries
				// TutorialMovie000042_1 first. Only if that key is missing does it try
				// TutorialMovie42_1, because || stops at the first hit.
				if( StringTable.XlsDataDictionary.TryGetValue( "TutorialMovie" + string.Format("{0:000000}", element.Id) + "_1", out dataLanguage ) 
				   || StringTable.XlsDataDictionary.TryGetValue( "TutorialMovie" + element.Id + "_1", out dataLanguage )) {
					element.Name = dataLanguage;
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

	public TutorialMovieElement find( int Id ) {
		// Returns the first entry with this id, or null.
		for( int i = 0; i < element_count; i++ ) {
			if( elements[i].Id == Id ) {
				return elements[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Appends every loaded id in file order, without clearing idList or removing duplicates.
	/// idList must not be null.
	/// </summary>
	public void addIdList( ref List<int> idList ) {
		for( int i = 0; i < element_count; i++ ) {
			idList.Add( elements[i].Id );
		}
	}
}


// 要素
public class TutorialMovieElement {
	public string			Name;
	public string			Path;
	public int				Id;
	public int				PlayTime;
	public int				ControlMode;
	public int				PlayStyle;
	public TutorialMovieElement(){
	}
}
