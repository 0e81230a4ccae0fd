/*
 * Loads buff icon rows from a stream and finds the first icon for a given stat target and
 * direction. create calls dispose first, so loading again replaces earlier data.
 */
using UnityEngine;

public class BuffIconData {
	public int element_count;
	public BuffIconElement[] elements;
	
	public BuffIconData ()
	{
	}
	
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
		short _;
		// The header version is read only to move past the header. It is not used after that.
		dis.readHeader(out _);
		element_count = dis.readInt();

		if (element_count > 0) {
			elements = new BuffIconElement[ element_count ];
		}
		for( int i = 0; i < element_count; i++ ) {
			dis.seekElementAt( i );

            BuffIconElement element = (elements[ i ] = new BuffIconElement());

			element.id = dis.readInt();
			element.target = dis.readByte();
			// is_up is true only when the stored byte is exactly 1. Any other value reads as
			// false.
			element.is_up = dis.readByte () == 1;
			element.icon_name = dis.readUtf8Len1 ();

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
	/// Returns the first element matching both target and is_up, or null when there is none or
	/// nothing has been loaded.
	/// </summary>
	public BuffIconElement find(byte target, bool is_up) {
		if (elements == null)	{
			return null;
		}
		
		foreach (BuffIconElement element in elements) {
			if (element == null) {
				continue;
			}
			
			if (element.target == target && element.is_up == is_up) {
				return element;
			}
		}
		return null;
	}
}
