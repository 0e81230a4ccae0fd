//=========================================================================================
public class PetCollectsData
{
    public int				element_count;		//!< 要素数
    /// <summary>
    /// Null until create reads at least one record.
    /// </summary>
    public PetCollectsElement[]	elements;		//!< 一覧とナンバー指定でデータを参照できるように

	public PetCollectsData()
	{
        element_count = 0;
		elements = null;
	}

	/// <summary>
	/// バイナリから解析
	/// </summary>
	public bool create(byte[] bytes,int size)
	{
		ByteArrayInputStream bais = new ByteArrayInputStream(bytes,size);
		if(bais == null) return false;
		bool bRet = create(bais);
		bais = null;
		return bRet;
	}

	/// <summary>
	/// バイナリから解析
	/// </summary>
	public bool create(InputStream ist)
	{
		// Discards earlier records so that each load replaces the list.
		dispose();
		FileDataInputStream	dis = new FileDataInputStream(ist);
        short version;
        dis.readHeader(out version);

        element_count = dis.readInt();
        // A count of zero leaves elements null.
        if (element_count > 0) {
            elements							= new PetCollectsElement[element_count];
        }

	   	// Each record holds just one int, the pet number, read after seeking to record i.
	   	for(int i=0;i<element_count;i++)
		{
            dis.seekElementAt(i);

			elements[i]							= new PetCollectsElement ();
			PetCollectsElement ele				= elements[i];

            // ペットナンバー
            ele.pet_no							= dis.readInt ();
		}

		return true;
	}

	// 格納データの開放.
	public void dispose()
	{
        // Resets the count only when an array exists.
        if (elements != null) {
            for (int i = 0; i < element_count; i++) {
                if (elements[i] != null) {
                    elements[i]					= null;
                }
            }
            elements							= null;
            element_count						= 0;
        }
	}

	/// <summary>
	/// ペットナンバーでPetCollectsDataを検索
	/// </summary>
	public PetCollectsElement find(int pet_no)
	{
		// Returns the first record with the pet number in file order, skipping null slots; null
		// when no record matches.
		foreach(var ele in elements){
			if(ele==null){
				continue;
			}
			if(pet_no == ele.pet_no){
				return ele;
			}
		}

		return null;
	}
}
