/// <summary>
/// FixedShortcutデータ
/// </summary>
public class FixedShortcutData
{
	public int				element_count;		// 要素数
	public FixedShortcutElement[]	elements;	// データエレメント配列 
	
	/// <summary>
	/// FixedShortcutDataのコンストラクタ
	/// </summary>
	public FixedShortcutData()
	{
		element_count = 0;
		elements = null;
	}
	
	
	/// <summary>
	/// ファイルから取得したバイナリーデータを読み込んで作る
	/// </summary>
	public bool create( byte[] bytes, int size )
	{
		ByteArrayInputStream ist = new ByteArrayInputStream( bytes, size );
		
		if ( ist == null )
		{
			return false;
		}
		
		bool result = create( ist );
		
		ist = null;
		
		return result;
	}
	/// <summary>
	/// バイナリデータをInputStreamから読み込んで作る
	/// </summary>
	public bool create( InputStream ist )
	{
		// 一度破棄
		dispose();
		
		FileDataInputStream	dis = new FileDataInputStream( ist );
		short version;
		
		// ヘッダー読み込み
		dis.readHeader( out version );
		
		element_count = dis.readInt();
		
		// A count of zero or less leaves elements null, and the loop below runs no times.
		if ( element_count > 0 )
		{
			elements = new FixedShortcutElement[element_count];
		}

		
		// 要素分Elementから情報を取得
		for ( int i = 0; i < element_count; ++i )
		{
			// Each record holds index and kind as single bytes, then an int id; the values are
			// written straight into the array slots.
			dis.seekElementAt( i );
			
			// 要素分インスタンスをdisから取得
			elements[i].index = dis.readByte();
			elements[i].kind = dis.readByte();
			elements[i].id = dis.readInt();
		}
		
		return true;
	}

	/// <summary>
	/// 破棄
	/// </summary>
	public void dispose()
	{
		// Nothing is reset when elements is null, so a table that was never loaded keeps
		// element_count 0 from the constructor.
		if( elements != null )
		{
			for ( int i = 0; i < element_count; ++i )
			{
				//初期化中はNULLを入れることが出来ないので0に
				elements[i].index = 0;
				elements[i].kind = 0;
				elements[i].id = 0;
			}
			elements = null;
			element_count = 0;
		}
	}
}
