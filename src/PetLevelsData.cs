//=========================================================================================
/** ペットレベル定義ファイル一式
 */
public class PetLevelsData
{
    public int				element_count;		//!< 保持している一覧の数
    public PetLevelsElement[]	elements;		//!< 一覧とナンバー指定でデータを参照できるように

	public PetLevelsData()
	{
        element_count = 0;
		elements = null;
	}

    public bool create(byte[] bytes,int size) {
        ByteArrayInputStream bais = new ByteArrayInputStream(bytes,size);
		if(bais == null) return false;
		bool bRet = create(bais);
		bais = null;
		return bRet;
    }
	public bool create(InputStream ist)
	{
		// Replaces any earlier records.
		dispose();
		FileDataInputStream	dis = new FileDataInputStream(ist);
        short version;
        dis.readHeader(out version);

        element_count = dis.readInt();
        // Zero records leave elements null.
        if (element_count > 0) {
            elements						= new PetLevelsElement[element_count];
        }

	   	for(int i=0;i<element_count;i++)
		{
            // Field order on disk is level as a short, then total exp, point and table number as
            // ints.
            dis.seekElementAt(i);

			elements[i]						= new PetLevelsElement ();
			PetLevelsElement ele			= elements[i];

			// レベル
			ele.level						= dis.readShort ();
			// 経験値合計
			ele.total_exp					= dis.readInt ();
			// 付与ポイント
			ele.point						= dis.readInt ();
            // テーブル番号
            ele.table_no					= dis.readInt ();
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
                    elements[i]				= null;
                }
            }
            elements						= null;
            element_count					= 0;
        }
	}

	/// <summary>
	/// ペットテーブル番号とレベルでPetLevelsDataを検索
	/// </summary>
	public PetLevelsElement find(int table_no, short lv)
	{
		// Matches on table number and level together, so the same level can exist once per table;
		// returns the first such record in file order, or null.
		foreach(var ele in elements){
			if(ele==null){
				continue;
			}
			if(table_no == ele.table_no && lv == ele.level){
				return ele;
			}
		}

		return null;
	}
}
