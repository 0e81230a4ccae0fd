//=========================================================================================
/** ペットえさアイテム定義ファイル要素
 */
public class PetFoodItemElement
{
    public int			    item_id;			//!< アイテムNO【主キー】
    /// <summary>
    /// Zero marks a record that PetFoodItemData treats as applying to every pet.
    /// </summary>
    public int			    pet_id;				//!< ペットNO
    public int			    exp;				//!< えさ経験値
}
