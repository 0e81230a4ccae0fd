//=========================================================================================
/** ペットレベル定義ファイル要素
 */
public class PetLevelsElement
{
	/// <summary>
	/// Paired with level as the key that PetLevelsData.find matches on.
	/// </summary>
	public int						table_no;					//!< テーブル番号【主キー】

	public short					level;						//!< レベル【主キー】

	public int						total_exp;					//!< 経験値合計

	public int						point;							//!< 付与ポイント

	/// <summary>
	/// Every field starts at 0; PetLevelsData.create overwrites all four from the record.
	/// </summary>
	public PetLevelsElement() {
		table_no = 0;
		level = 0;
		total_exp = 0;
		point = 0;
	}
}
