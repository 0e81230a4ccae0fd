/*
 * Loads buff effect rows from a versioned stream and groups them by buff id, so one buff can carry
 * several effects. create resets all state through dispose, reads the header version, and then
 * reads fields that exist only in newer versions. find returns the whole group for one id.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuffExData {
    public CompactDictionary<int, BuffExElementList> elementsDictionary;

	public BuffExData() {
		elementsDictionary = null;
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
        short ver;
        // The header version decides which trailing fields each record has.
        dis.readHeader(out ver);
		int element_count = dis.readInt();

        elementsDictionary = new CompactDictionary<int, BuffExElementList>();
		for( int i = 0; i < element_count; i++ ) {
			dis.seekElementAt( i );

            BuffExElement element = new BuffExElement();
			element.id = dis.readInt();
			element.effect_type = dis.readByte();
			element.effect_value = dis.readInt();
			element.effect_time = dis.readInt();
			// Version 0 records have no time-absolute flag or script. Those fields keep their
			// defaults of false and null.
			if( ver >= 1) element.effect_is_time_abs = dis.readByteAsBool();
			if( ver >= 2 ) element.effect_script = dis.readUtf8Len1();
			
			// The first row for an id creates its list. Later rows with the same id are added to
			// that list in stream order.
			if (!elementsDictionary.ContainsKey(element.id)) {
				BuffExElementList list = new BuffExElementList();
				list.id = element.id;
				list.list = new List<BuffExElement>();
				elementsDictionary[element.id] = list;
			}
			elementsDictionary[element.id].list.Add(element);
		}
		
		return true;
	}
	
	public void dispose ()
	{
		if (elementsDictionary != null) {
			foreach (BuffExElementList list in elementsDictionary.Values) {
				for (int i=0; i<list.list.Count; ++i) {
					list.list[i] = null;
				}
				list.list.Clear();
				list.list = null;
			}
			elementsDictionary.Clear();
			elementsDictionary = null;
		}
	}
	
	/// <summary>
	/// Returns null when the id has no rows.
	/// </summary>
	public BuffExElementList find(int buffId) {
		if (!elementsDictionary.ContainsKey(buffId)) {
			return null;
		}
		return elementsDictionary[buffId];
	}
	
}
