/**
 * フィールドデータ
 * 
 * フィールド番号とその名称の表。
 * Columns: field number (int), name (readUtf8Len1).
 */
public class FieldData
{
	public int			element_count;	// 要素数
	public FieldElement[]	elements;		// 実データ

	public FieldData()
	{
		this.element_count	= 0;
		this.elements		= null;
	}

	public bool create( byte[] bytes, int size )
	{
		ByteArrayInputStream	ist = new ByteArrayInputStream( bytes, size );
		bool	ret = create( ist );
		ist = null;
		return ret;
	}

	public bool create( InputStream ist )
	{
		// Clearing first makes a second create replace the rows rather than add to them.
		this.dispose();

		FileDataInputStream	dis = new FileDataInputStream( ist );
		dis.readHeader();

		this.element_count = dis.readInt();
		// With a count of 0 or less, elements stays null and the loop does not run, so find
		// returns null for every number.
		if( 0 < this.element_count ){
			this.elements = new FieldElement[this.element_count];
		}

		for (int i = 0; i < this.element_count; i++) {
			// Each row starts at its own offset from the header, so any bytes a row holds beyond
			// the number and name are skipped.
			dis.seekElementAt(i);
			FieldElement	element = this.elements[i] = new FieldElement();
			element.field_no	= dis.readInt();
			element.field_jname	= dis.readUtf8Len1();
		}

		return true;
	}

	public void dispose()
	{
		this.elements = null;
		this.element_count = 0;
	}

	/**
	 * フィールド番号から要素を得る
	 * @param mapId フィールド番号
	 * @return 該当する要素、なければnull
	 **/
	public FieldElement find( int mapId )
	{
		// Returns the first row with that number, so when numbers repeat, the later rows are never
		// found.
		for (int i = 0; i < this.element_count; i++) {
			if( this.elements[i].field_no == mapId ){
				return this.elements[i];
			}
		}
		return null;
	}
}

/**
 * 1つのフィールドの情報
 **/
public class FieldElement
{
	public int		field_no;		// フィールド番号
	public string	field_jname;	// フィールド名
}
