/*
 * Loads a table of entries, each holding a myMapFieldNo, a rank, a field number, an entrance
 * number and a cost. create(byte[], int) wraps the bytes in a stream and calls
 * create(InputStream). That method clears earlier data, reads a header and the element count, and
 * then reads each element at its index. find scans the loaded elements for the first one with a
 * given myMapFieldNo and returns null if there is none.
 */
#define JP_VERSION

using UnityEngine;


/**
 * マイマップフィールドの情報を管理するテーブル
 **/
public class MyMapFields
{
	public int			element_count;	// 要素数
	public MyMapFieldsElement[]	elements;			// 実データ

	/**
	 * デフォルトコンストラクタ
	 **/
	public MyMapFields()
	{
		this.element_count 	= 0;
		this.elements		= null;
	}

	/**
	 * バイナリから作成する
	 * @param bytes バイナリデータの格納されたデータ領域
	 * @param size 上記バイナリデータのサイズ
	 * @return 正常に作成できたかどうかの真偽値 true:成功/false:失敗
	 **/
	public bool create( byte[] bytes, int size)
	{
		ByteArrayInputStream	ist = new ByteArrayInputStream( bytes, size);
		if (ist == null) {
			return false;
		}

		bool	ret = create( ist);

		ist	= null;

		return ret;
	}

	/**
	 * バイナリから作成する
	 * @param ist 入力ストリーム
	 * @return <code>true</code> 作成成功／<code>false</code> 作成失敗
	 */
	public bool	create( InputStream ist)
	{
		this.dispose();

		FileDataInputStream	dis = new FileDataInputStream( ist);

		// ヘッダ LQRT
		dis.readHeader();

		// 要素数取得
		this.element_count = dis.readInt();
		// A zero or negative count leaves elements null, and the loop below runs zero times.
		if( 0 < this.element_count ){
			this.elements = new MyMapFieldsElement[this.element_count];
		}

		for (int i = 0; i < this.element_count; i++) {
			dis.seekElementAt(i);
			MyMapFieldsElement	temp_arena_field = this.elements[i] = new MyMapFieldsElement();

			temp_arena_field.myMapFieldNo		= dis.readInt();
			temp_arena_field.rank		= dis.readInt();
			temp_arena_field.fieldNo			= dis.readInt();
			temp_arena_field.entranceNo			= dis.readInt();
			temp_arena_field.cost			= dis.readInt();
			elements[i] = temp_arena_field;
		}

		return true;
	}

	// データ破棄
	public void dispose()
	{
		// dispose resets element_count and elements together, so find sees a count of 0 and never
		// indexes a null array.
		if (this.elements != null) {
			for (int i = 0; i < this.element_count; i++) {
				if (this.elements[i] != null) {
					this.elements[i]	= null;
				}
			}

			this.elements = null;
			this.element_count = 0;
		}
	}

	/**
	 * マイマップフィールド番号から要素を得る
	 * @param myMapField_no マイマップフィールドのNO
	 * @return 該当するNOのマイマップフィールド要素
	 **/
	public MyMapFieldsElement find( int myMapField_no)
	{
		// The loop is bounded by element_count, so an empty table returns null at once. The first
		// entry with the number wins.
		for (int i = 0; i < this.element_count; i++) {
			if( this.elements[i].myMapFieldNo == myMapField_no ){
				return this.elements[i];
			}
		}
		return null;
	}
}

/**
 * 1つのマイマップフィールドの情報
 **/
public class MyMapFieldsElement
{
	public int			myMapFieldNo;			// マイマップフィールド番号
	public int			rank;		// 所属している階級番号
	public int			fieldNo;				// フィールドNO
	public int			entranceNo;					// 入口番号
	public int			cost;			// コスト
}
