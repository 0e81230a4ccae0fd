/*
 * Holds level-up rows, one per room level, with the experience needed for that level. Depending on
 * the file version, a row also holds a furniture creation slot limit and a friend count. Create
 * fills the rows for the MasterData base, and GetFriendCount looks up the row for a given level.
 */
using System;
using UnityEngine;


/// <summary>
/// マイルームレベルアップテーブルマスタ
/// MyRoomLevelUpTable.dat を読み込み、管理する。
/// </summary>
public class MyRoomLevelUpTableData : MasterData<MyRoomLevelUpTableElement>
{
	public MyRoomLevelUpTableData()
	{
	}

	/// <summary>
	/// マスタ作成基底クラスのデフォルトメソッドをオーバーライド実装。
	/// インスタンス化されているインターフェースの実装メソッドを呼び出して
	/// マスタを作成する。
	/// </summary>
	/// <param name="dis">Dis.</param>
	/// <param name="version">Version.</param>
	/// <param name="element_count">Element count.</param>
	protected override void Create(FileDataInputStream dis, short version, int element_count)
	{
		this.elements = new MyRoomLevelUpTableElement[element_count];

		MyRoomLevelUpTableElement[] elements = this.elements;
		for (int i = 0; i < element_count; ++i)
		{
			dis.seekElementAt(i);
			this.elements[i] = new MyRoomLevelUpTableElement();
			MyRoomLevelUpTableElement element = elements[i];
			// ヘッダ　LMLUT1

			element.level = dis.readInt();						// マイルームレベル(D)
			element.exp = dis.readInt();						// 前のレベルからこのレベルに到達する必要な経験値

			// A version 0 row leaves create_slot_count at 0, and a row from before version 2 also
			// leaves friend_count at 0.
			if (version >= 1) {
				element.create_slot_count = dis.readInt();		// 家具作成できる最大数
			}

			if (version >= 2) {
				element.friend_count = dis.readInt();			// 有効なフレンド数
			}
		}

		return;
	}

    /// <summary>
    /// 指定のマイルームレベルが持つフレンド数を取得する。
    /// </summary>
    /// <returns> フレンド数。</returns>
    /// <param name="level"> レベル。</param>
    public int GetFriendCount(int level) {
		// The result starts at 0, so an unknown level or an empty table returns 0. The caller
		// cannot tell this apart from a row that really stores 0.
		int friend_count = 0;

		MyRoomLevelUpTableElement[] elements = this.elements;
		if (elements == null) {
			return 0;
		}

		// The first row with the level wins, and any later duplicates are ignored.
		int index = Array.FindIndex(elements, delegate(MyRoomLevelUpTableElement element) {
			return element.level == level;
		});
		if (0 <= index) {
			friend_count = elements[index].friend_count;
		}

		return friend_count;
	}
}

public class MyRoomLevelUpTableElement
{
	public int	level;					// マイルームレベル
	public int	exp;					// 前のレベルからこのレベルに到達する必要な経験値
	public int	create_slot_count;		// 家具作成できる最大数
	public int	friend_count;			// 最大フレンド数
}
