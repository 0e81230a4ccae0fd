/*
 * Holds the transfer portal rows of the main tower, read from a versioned binary table, and
 * filters them by shop number. A row's display name is not read from the table; it comes from the
 * field table entry for its mapId, so fieldData must hold every referenced map. Newer versions add
 * fields: unlock quests from version 1, shop number from version 2 and DP cost from version 3.
 */
using System;

/**
 * 転送ポータルデータ
 * 
 * メインタワー内で使う転送ポータル情報。
 * 転送場所、名称等を管理。
 */
public class MainTowerTransportData
{
	/**
	 * マスタデータから読み込む関連のメンバ変数
	 * 
	 * マスタデータによって名前が変わります
	 */
	public int element_count;
	public MainTowerTransportElement[] elements;

	public MainTowerTransportData ()
	{
		element_count = 0;
		elements = null;
	}

	public bool create(
		byte[] bytes,
		int size,
        FieldData fieldData
	) {
		ByteArrayInputStream bis = new ByteArrayInputStream( bytes, size );
		if ( bis == null )
		{
			return false;
		}

		bool ret_code = create(bis, fieldData);
		bis = null;
		return ret_code;
	}
	public bool create(
		InputStream ist,
        FieldData fieldData
	) {
		dispose();
		FileDataInputStream fdis = new FileDataInputStream( ist );
		short version;
		fdis.readHeader( out version );
		this.element_count = fdis.readInt();
		
		if ( this.element_count > 0 ) this.elements = new MainTowerTransportElement[this.element_count];
		for ( int ii=0; ii<this.element_count; ii++ ) {
			fdis.seekElementAt(ii);
			MainTowerTransportElement element = this.elements[ii] = new MainTowerTransportElement();
			element.transportId = fdis.readInt();
			element.mapId = fdis.readInt();
			element.price = fdis.readInt();

            // データマスター
            element.name = fieldData.find(element.mapId).field_jname; // 转送地名

            if( version >= 1 ) {
				element.unlock_quest_id1 = fdis.readInt();
				element.unlock_quest_id2 = fdis.readInt();
			}
            if( version >= 2 ) {
                element.shop_no = fdis.readInt();
            }
			if( version >= 3 ) {
				element.cost_dp = fdis.readShort();

			}
		}
		
		return true;
	}

	public void dispose () 
	{
		if ( this.elements != null ) 
		{
			for ( int ii=0; ii<this.element_count; ii++ ) 
			{
				if ( this.elements[ii] != null ) 
				{
					this.elements[ii] = null;
				}
			}
			this.elements = null;
			this.element_count = 0;
		}
	}
    
    /// <summary>
    /// Rows from tables older than version 2 keep shop_no 0, so FindAll(0) returns them. create
    /// must have run first, since elements is passed straight to Array.FindAll.
    /// </summary>
    public MainTowerTransportElement[] FindAll(int shop_no)
    {
        return Array.FindAll(elements, (MainTowerTransportElement element) =>
        {
            return element.shop_no == shop_no;
        } );
    }
}
