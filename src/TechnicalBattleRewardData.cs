/*
 * Loads a binary table of reward rows and returns all rows that share an id. create clears earlier
 * data and reads the header version and the count. It then reads each row's id, rank byte, judge
 * value and four item slots, skipping three extra ints that only files before version 1 contain.
 */
using System.Collections.Generic;

public class TechnicalBattleRewardData {
	public int								element_count;
	public TechnicalBattleRewardElement[]	elements;

	public TechnicalBattleRewardData() {
		element_count = 0;
		elements = null;
	}

	// バイナリからの読み込み
	public bool create( byte[] bytes, int size ) {
		ByteArrayInputStream bs = new ByteArrayInputStream( bytes, size );
		if( bs == null ) {
			return false;
		}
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
			elements = new TechnicalBattleRewardElement[element_count];
		}

		for( int i = 0; i < element_count; i++ ) {
			ds.seekElementAt( i );

			TechnicalBattleRewardElement element = elements[i] = new TechnicalBattleRewardElement();
			element.id		= ds.readInt();
			element.rank	= ds.readByte();
			element.judge	= ds.readInt();
			// Reading and discarding these three values keeps the item slots that follow correctly
			// aligned for old files.
			if( version < 1 ) {
				ds.readInt();	// plus_mob
				ds.readInt();	// itemID
				ds.readInt();	// num
			}
			// The loop length comes from the four-slot arrays the constructor allocates. Each row
			// therefore reads four pairs: an int item id and a byte count.
			for( int j =0; j < element.item.Length; j++ ) {
				element.item[j]		= ds.readInt();
				element.item_num[j]	= ds.readByte();
			}
		}
		return true;
	}
	
	// idから見つける
	public List<TechnicalBattleRewardElement> find(int in_id) {
		List<TechnicalBattleRewardElement> list = new List<TechnicalBattleRewardElement>();

		// Collects every row with the id, in file order. The result is a new list, empty when
		// nothing matches or nothing is loaded.
		for( int i = 0; i < element_count; i++ ) {
			if( elements[i].id == in_id ) {
				list.Add( elements[i] );
			}
		}

		return list;		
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
}


// 要素
public class TechnicalBattleRewardElement {
	public int				id;
	public byte				rank;
	public int				judge;
	public int[]			item;
	public byte[]			item_num;

	public TechnicalBattleRewardElement() {
		item		= new int[4];
		item_num	= new byte[4];
	}
}
