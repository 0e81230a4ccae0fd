/// <summary>
/// Loads recycle rows from a master-data stream into an array and finds the first row that matches
/// either an id or a base item number. Create fills the whole array, and find scans it in order,
/// skipping null slots.
/// </summary>
public class AvatarRecycle2Data : MasterData<AvatarRecycle2Element> {

	public enum SearchType {
		eID,
		eBASE_ITEM_NO,
	}

	public AvatarRecycle2Data ()
	{
	}

	/// <summary>
	/// Hides the base member so callers get the same array typed as AvatarRecycle2Element[].
	/// </summary>
	public new AvatarRecycle2Element[] elements
	{
		get { return base.elements; }
	}

	protected override void Create( FileDataInputStream dis, short version, int element_count )
	{
        // The array is assigned to the base before it is filled. The version argument is not used,
        // so every record has the same six-field layout.
        AvatarRecycle2Element[] newElements = new AvatarRecycle2Element[ element_count ];
        base.elements = newElements;
		for( int i = 0; i < element_count; i++ ) {
			// Each record is read only after seeking to its own index, so reading one record
			// cannot shift where the next one starts.
			dis.seekElementAt( i );

            AvatarRecycle2Element element = newElements[ i ] = new AvatarRecycle2Element();
			{
				element.id = dis.readInt();
				element.base_item = dis.readInt();
				element.material_category = dis.readByte();
				element.material_sub_category = dis.readByte();
				element.cost_amount = dis.readShort();
				element.create_item = dis.readInt();
			}
		}
	}

        /// <summary>
        /// Returns the first non-null element whose id or base_item equals value, depending on
        /// search_type. It returns null when there are no elements or nothing matches.
        /// </summary>
        public AvatarRecycle2Element find(int value, SearchType search_type )
        {
		AvatarRecycle2Element[] elements = base.elements;	if( elements == null ) {	return null;	}

		foreach( var v in elements ) {
			if( v == null ) {	continue;	}
			switch( search_type ) {
				case SearchType.eID:
					if( v.id == value ) {	return v;	}
					break;

				case SearchType.eBASE_ITEM_NO:
					if( v.base_item == value ) {	return v;	}
					break;
			}
		}
		return null;
	}
}
