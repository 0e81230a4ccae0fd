/// <summary>
/// Holds the login bonus rows read from a versioned binary table and looks them up by login day.
/// create(bytes, size) wraps the bytes in a stream and passes it to create(InputStream). That
/// overload first disposes any earlier rows, then reads the header, the count and each row; item
/// and currency fields are read only from version 1. find returns the first row with a matching
/// day, and getFinalDay returns the row with the largest day.
/// </summary>
public class LoginBonussData
{
	/**
	 * マスタデータから読み込む関連のメンバ変数
	 * 
	 * マスタデータによって名前が変わります
	 */
	public int element_count;
	public LoginBonussElement[] elements;

	public LoginBonussData ()
	{
		element_count = 0;
		elements = null;
	}
	public bool create(
			byte[] bytes,
			int size
	) {
		ByteArrayInputStream bis = new ByteArrayInputStream( bytes, size );
		if ( bis == null )
		{
			return false;
		}
        bool ret_code = create(bis);
		bis = null;
		return ret_code;
	}
	public bool create(
			InputStream ist
	) {
		dispose();
		FileDataInputStream fdis = new FileDataInputStream( ist );
		short version;
		fdis.readHeader( out version );
		this.element_count = fdis.readInt();
		// With a count of 0, elements stays null, and find and getFinalDay then return null.
		if ( this.element_count > 0 ) this.elements = new LoginBonussElement[this.element_count];
		for ( int ii=0; ii<this.element_count; ii++ ) {
			fdis.seekElementAt(ii);
            LoginBonussElement element = this.elements[ii] = new LoginBonussElement();
			element.day = fdis.readShort();
			element.point = fdis.readInt();

            if( version >= 1 ) {
                element.item_no = fdis.readInt();
                element.item_num = fdis.readInt();
                element.gain_shop_coin = fdis.readInt();
                element.gain_gacha_ticket = fdis.readInt();
			}
		}
		
		return true;
	}
	public void dispose () {
		if ( this.elements != null ) {
			for ( int ii=0; ii<this.element_count; ii++ ) {
				if ( this.elements[ii] != null ) {
					this.elements[ii] = null;
				}
			}
			this.elements = null;
			this.element_count = 0;
		}
	}

	public LoginBonussElement find(int day)
	{
		for ( int ii=0; ii<this.element_count; ii++ )
		{
			// The cast truncates, so find(65537) compares against day 1.
			if (this.elements[ii].day == (short)day)
			{
				return this.elements[ii];
			}
		}
		return null;
	}

	public LoginBonussElement getFinalDay()
	{
		LoginBonussElement ret = null;
		if (this.element_count > 0)
		{
			ret = this.elements[0];
		}
		for (int i=0; i<this.element_count; ++i)
		{
			if (ret.day < this.elements[i].day)
			{
				ret = this.elements[i];
			}
		}
		return ret;
	}
}
