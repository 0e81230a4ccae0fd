/*
 * Loads pet food item records, each an item number, a pet number and an experience value, and
 * resolves which record applies to a given item and pet. A pet number of 0 acts as a fallback
 * shared by all pets.
 */
using System.Collections.Generic;

//=========================================================================================
/** ペットえさアイテム定義ファイル一式
 */
public class PetFoodItemData
{
    public int				element_count;		//!< 保持している一覧の数
    public PetFoodItemElement[]	elements;		//!< 一覧とナンバー指定でデータを参照できるように

	public PetFoodItemData()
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
		dispose();
		FileDataInputStream	dis = new FileDataInputStream(ist);
        short version;
        dis.readHeader(out version);

        element_count = dis.readInt();
        // Zero records leave elements null.
        if (element_count > 0) {
            elements								= new PetFoodItemElement[element_count];
        }

	   	for(int i=0;i<element_count;i++)
		{
            dis.seekElementAt(i);

            elements[i]								= new PetFoodItemElement ();
            PetFoodItemElement ele					= elements[i];

            // アイテムナンバー
            ele.item_id								= dis.readInt ();
            // ペットナンバー
            ele.pet_id								= dis.readInt ();
            // えさ経験値
            ele.exp									= dis.readInt ();
		}

		return true;
	}

	public void dispose()
	{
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
	/// アイテムナンバーでペットのえさ情報を取得
	/// </summary>
	public PetFoodItemElement Find ( int item_no, int pet_id ) {
		// Holds the last pet-0 record seen for the item, used only when no exact item-and-pet
		// match turns up. With rows item 100 pet 0 and item 100 pet 7, Find(100, 7) gives the
		// second row and Find(100, 3) gives the first.
		PetFoodItemElement commonInfo		= null;
		foreach ( PetFoodItemElement ele in elements ) {
			if ( ele == null ) {
				continue;
			}
			if ( item_no == ele.item_id ) {
				if ( pet_id == ele.pet_id ) {
					// 完全一致情報取得
					return ele;
				}
				else if ( ele.pet_id == 0 ) {
					// 共通情報取得
					commonInfo = ele;
				}
			}
		}
		return commonInfo;
	}
	
	/// PetId指定えさのアイテムNo配列取得
	public List<int> GetUseFoodList ( int petId ) {
		List<int> itemNoList = new List<int> ();
		foreach ( var petFoodItemElement in elements ) {
			// PetIdが一致、またはPetIdが指定なし
			if ( petId == petFoodItemElement.pet_id || petFoodItemElement.pet_id == 0 ) {
				itemNoList.Add ( petFoodItemElement.item_id );
			}
		}
		return itemNoList;
	}
}
