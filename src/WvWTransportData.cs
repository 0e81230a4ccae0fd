/*
 * Loads the WvW transport table from a versioned binary master file, where each record links a
 * source field to a destination field and entrance at a cost. find_list collects every route
 * leaving a given field, in file order.
 */
using System.Collections.Generic;

public class WvWTransportData
{
	public int		element_count;
	public WvWTransportElement[]	elements;

	public WvWTransportData()
	{
		element_count	= 0;
		elements		= null;
	}

	public bool create( byte[] bytes, int size )
	{
		ByteArrayInputStream bis = new ByteArrayInputStream( bytes, size );
		if( bis == null ) { return false; }
		bool result = create( bis );			//読み込み
		bis = null;
		return result;
	}

	public bool create( InputStream ist )
	{
		dispose();

		FileDataInputStream dis = new FileDataInputStream( ist );
		short ver;
		dis.readHeader( out ver );				//header確認

		element_count = dis.readInt();
		if( element_count > 0 ) { elements = new WvWTransportElement[element_count]; }

		for( int j = 0; j < element_count; j++ )
		{
			dis.seekElementAt( j );
			var ele = this.elements[j] = new WvWTransportElement();

			ele.field_no					= dis.readInt();
			ele.trans_field					= dis.readInt();
			ele.trans_entrance				= dis.readInt();
			ele.cost						= dis.readInt();
			if (2 <= ver)
			{
				// Files before version 2 leave transport_menu_enable false.
				ele.transport_menu_enable = dis.readBool();
			}
		}
		return true;
	}

	public void dispose()
	{
		if( elements != null )
		{
			for( int j = 0; j < element_count; j++ )
			{
				if( elements[j] != null ) { elements[j] = null; }
			}
			elements = null;
			element_count = 0;
		}
	}

	/// <summary>
	/// 現在地から行けるワールドエリアリストを返す
	/// </summary>
	/// <param name="field_no"></param>
	/// <returns></returns>
	public WvWTransportElement[] find_list(int field_no)
	{
		var list = new List<WvWTransportElement>();
		// Always returns an array, which is empty when no table is loaded or no route starts at
		// field_no.
		if (elements == null) { return list.ToArray(); }
		foreach (var ele in elements)
		{
			if (ele.field_no == field_no)
			{
				list.Add(ele);
			}
		}
		return list.ToArray();
	}
}
