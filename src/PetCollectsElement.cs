//=========================================================================================
/** ペットコレクション定義ファイル要素
 */
public class PetCollectsElement
{
    /// <summary>
    /// Set from the single int that each record holds in PetCollectsData.create.
    /// </summary>
    public int			    pet_no;			//!< ペットNO【主キー】
}
