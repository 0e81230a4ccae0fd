/*
 * Loads gacha definitions from a versioned binary table and looks entries up by ID or by shop
 * number. For languages other than Japanese it swaps in translated name and title text from
 * StringTable. create(byte[], int) passes a stream to create(InputStream), which clears old
 * entries and then reads the count and each record. GameGachasElement holds one record and decodes
 * its send-location byte.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameGachasData
{
	public int				element_count;	// 要素数
	public GameGachasElement[]		elements;	// データエレメント配列 
		
	/// <summary>
	/// GameGachasDataのコンストラクタ
	/// </summary>
	public GameGachasData()
	{
	}

	/// <summary>
	/// Returns the result of the stream overload, which does the parsing.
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
		
		if ( element_count > 0 )
		{
			elements = new GameGachasElement[element_count];
		}

		
		// 要素分Elementから情報を取得
		for ( int i = 0; i < element_count; ++i )
		{
			dis.seekElementAt( i );
			
			// 要素分インスタンスをdisから取得
			GameGachasElement ele = elements[i] = new GameGachasElement();
			
			// バイナリーの取り出し
			ele.id = dis.readInt();
			ele.name = dis.readUtf8Len1();
			ele.box_id = dis.readInt();
			ele.cost_item = dis.readInt();
			ele.cost_amount = dis.readShort();
			ele.set_count = dis.readByte();
			ele.set_cost_amount = dis.readShort();
			// Records from files below version 1 keep title empty, shopNo 0, petGachaFlg false and
			// sendLocation 0, which isSendLocationInvalid reports as INVALID.
			if ( version >= 1 )
			{
				ele.title = dis.readUtf8Len1();
				ele.shopNo = dis.readInt();
				ele.petGachaFlg = dis.readByteAsBool();
				ele.sendLocation = dis.readByte();
			}
			// 多言語対応テキスト取得
			if( StringTable.languageType != StringTable.LanguageType.JAPANESE )
			{
				// IDを6桁0埋め
				string text;
				// The zero-padded key is tried first, then the plain one; for id 42 that is
				// "GameGachas000042_1" and then "GameGachas42_1". When neither key exists, the
				// text from the file stays.
				if( StringTable.XlsDataDictionary.TryGetValue("GameGachas" + string.Format("{0:000000}", ele.id) + "_1", out text) ||
					StringTable.XlsDataDictionary.TryGetValue("GameGachas" + ele.id + "_1", out text) )
				{
					ele.name = text;
				}
				// The title uses the same two keys with suffix _2, and it can fill in a title even
				// for version 0 records, which carry none in the file.
				if( StringTable.XlsDataDictionary.TryGetValue("GameGachas" + string.Format("{0:000000}", ele.id) + "_2", out text) ||
					StringTable.XlsDataDictionary.TryGetValue("GameGachas" + ele.id + "_2", out text) )
				{
					ele.title = text;
				}
			}
		}
		
		return true;
	}
	
	public void dispose()
	{
		if( elements != null )
		{
			for ( int i = 0; i < element_count; ++i )
			{
				if ( elements[i] != null )
				{
					elements[i] = null;
				}
			}
			elements = null;
			element_count = 0 ;
		}
	}
	public GameGachasElement find( int id )
	{
		// An empty, unloaded or disposed table leaves elements null, and nothing is found.
		if ( elements == null ) return null;
		foreach ( GameGachasElement element in elements )
		{
			if ( element == null ) continue;
			if ( element.id == id ) return element;
		}
		return null;
	}

	/// <summary>
	/// 番号を検索
	/// </summary>
	public List<GameGachasElement> FindShopNoElements(int shopNo)
	{
		List<GameGachasElement> list_element = new List<GameGachasElement>();
		if ( elements == null ) return list_element;
		// Collects every entry with this shop number in file order; the result is an empty list,
		// never null, when nothing matches or nothing is loaded.
		for(int n = elements.Length, i = 0; i < n; i++)
		{
			var element = elements[i];
			if( element.shopNo == shopNo )
				list_element.Add( element );
		}

		return list_element;
	}
}

/// <summary>
/// GameGachasデータエレメント
/// </summary>
public class GameGachasElement
{
	public int id;
	public string name = string.Empty;
	public int box_id;
	public int cost_item;
	public short cost_amount;
	public byte set_count;
	public short set_cost_amount;
	/// <summary>
	/// P2ガチャ等のカテゴリ別ガチャ用ショップ番号
	/// </summary>
	public int shopNo;
	public bool petGachaFlg;
	public byte sendLocation;
	public string title = string.Empty;
		
	public GameGachasElement()
	{
	}
	
	/// <summary>
	/// 特典の送付先が不正な値か
	/// </summary>
	public bool isSendLocationInvalid
	{
		get
		{
			// A byte other than 0, 1 or 2 makes all three send-location properties false.
			return sendLocation == (byte)GameGachasElement.SEND_LOCATION.INVALID;
		}
	}
	/// <summary>
	/// 特典の送付先はジェムメールか
	/// </summary>
	public bool isSendLocationGmMail
	{
		get
		{
			return sendLocation == (byte)GameGachasElement.SEND_LOCATION.GM_MAIL;
		}
	}
	/// <summary>
	/// 特典の送付先はバッグ、ガレージか
	/// </summary>
	public bool isSendLocationBagGarage
	{
		get
		{
			return sendLocation == (byte)GameGachasElement.SEND_LOCATION.BAG_GARAGE;
		}
	}
	
	/// <summary>
	/// 特典の送付先
	/// </summary>
	public enum SEND_LOCATION : byte
	{
		INVALID = 0,		// 不正値(設定が不正な時)
		GM_MAIL = 1,		// ジェムメール
		BAG_GARAGE = 2,		// バッグ・ガレージ(自動振り分け)
	}	
}
