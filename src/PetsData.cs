//=========================================================================================
/** ペット定義ファイル一式
 */
public class PetsData
{
    public int				element_count;		//!< 保持している一覧の数
    public PetsElement[]	elements;		//!< 一覧とナンバー指定でデータを参照できるように

	public PetsData()
	{
        element_count = 0;
		elements = null;
	}

	public bool create(byte[] bytes,int size)
	{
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
        // Zero records leave elements null, which find and FindNextRankPet check for.
        if (element_count > 0) {
            elements								= new PetsElement[element_count];
        }

	   	for(int i=0;i<element_count;i++)
		{
            dis.seekElementAt(i);

			elements[i]								= new PetsElement ();
			PetsElement ele							= elements[i];

			// ペットナンバー
			ele.pet_no								= dis.readInt ();
			// ペット名称
			ele.pet_name							= dis.readUtf8Len1 ();
			// ペットの説明文
			ele.pet_desc							= dis.readUtf8Len1 ();
			// 進化前系統のペットナンバー
			ele.base_pet_no							= dis.readInt ();
			// 稀少度
			ele.rare								= dis.readByte ();
			// 進化段階
			ele.rank								= dis.readByte ();
			// 最高レベル
			ele.max_lv								= dis.readShort ();
			// 経験値テーブルナンバー
			ele.exp_table_no						= dis.readInt ();
			// 素材経験値
			ele.material_exp						= dis.readInt ();
			// 売却時価格
			ele.sell_price							= dis.readInt ();
			// ペット特技説明文
			ele.script								= dis.readUtf8Len1 ();
			// modelPath文字列
			ele.model_path							= dis.readUtf8Len1 ();
			// Always five material entries, each an int item number followed by a short count,
			// sized by the evo_items array that the constructor creates.
			for ( int j = 0; j < ele.evo_items.Length; j++ ) {
				// 進化必要アイテムIDと数
				ele.evo_items[ j ].evo_item_no		= dis.readInt ();
				ele.evo_items[ j ].need_cnt			= dis.readShort ();
			}
			
			// The icon path arrives at version 1, the evolution cost at 2 and the preview setting
			// at 3; on older data icon_path stays null and the two ints stay 0.
			if ( 1 <= version ) {
				// IconPath文字列
				ele.icon_path						= dis.readUtf8Len1 ();
			}
			
			if ( 2 <= version ) {
				ele.evo_cost						= dis.readInt ();
			}
			
			if ( 3 <= version ) {
				ele.preview_setting					= dis.readInt ();
			}

			// Non-Japanese builds take the name and description from keys Pets plus the pet number
			// plus _1 and _2, e.g. pet 12 uses Pets12_1 and Pets12_2.
			if ( StringTable.languageType != StringTable.LanguageType.JAPANESE ) {
				string text;
				//名称
				if ( StringTable.XlsDataDictionary.TryGetValue ( "Pets" + ele.pet_no + "_1", out text ) ) {
					ele.pet_name					= text;							// ペット名称
				}
				//説明文
				if ( StringTable.XlsDataDictionary.TryGetValue ( "Pets" + ele.pet_no + "_2", out text ) ) {
					ele.pet_desc					= text;							// ペットの説明文
				}
			}
		}

		return true;
	}

	public void dispose()
	{
        // Resets the count only when an array exists.
        if (elements != null) {
            for (int i = 0; i < element_count; i++) {
                if (elements[i] != null) {
                    elements[i]						= null;
                }
            }
            elements								= null;
            element_count							= 0;
        }
	}

	/// <summary>
	/// ペットナンバーでPetsDataを検索
	/// </summary>
	public PetsElement find(int pet_no)
	{
		if(elements == null){
			return null;
		}
		// Returns the first record with the pet number in file order, skipping null slots.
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

	/// <summary>
	/// 同系統の次ランクの情報を取得
	/// </summary>
	public PetsElement FindNextRankPet ( PetsElement in_ele ) {
		if ( elements == null ) {
			return null;
		}
		foreach ( var ele in elements ) {
			if ( ele == null ) {
				continue;
			}
			// A pet's next stage shares its base_pet_no and has a rank one higher: for a rank 2
			// input the first record of the same line with rank 3 is returned, and the last stage
			// gives null. in_ele must not be null.
			if ( in_ele.base_pet_no == ele.base_pet_no && in_ele.rank + 1 == ele.rank ) {
				return ele;
			}
		}
		return null;
	}
}
