/*
 * Holds housing status rows that give an object count limit for each room type and level. Create
 * fills these rows when the MasterData base reads the file. GetObjCountMax returns the whole
 * matching row, not a number, so callers read obj_count_max from it. It returns null when no row
 * matches or nothing is loaded.
 */
using System;
using UnityEngine;


/// <summary>
/// マイルームハウジング状態マスタ
/// MyRoomHousingStatus.dat を読み込み、管理する。
/// </summary>
public class MyRoomHousingStatusData : MasterData<MyRoomHousingStatusElement>
{
	public MyRoomHousingStatusData()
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
	protected override void Create( FileDataInputStream dis, short version, int element_count)
	{
		this.elements = new MyRoomHousingStatusElement[element_count];

		MyRoomHousingStatusElement[]	elements = this.elements;
		for( int i = 0; i < element_count; ++i )
		{
			dis.seekElementAt(i);
			elements[i] = new MyRoomHousingStatusElement();
			MyRoomHousingStatusElement	element = elements[i];
			// ヘッダ　LMH1

			element.room_type		= dis.readInt();						// マイルームの種類
			element.level			= dis.readInt();						// レベル
			element.obj_count_max	= dis.readInt();						// オブジェクト数の上限
		}

		return;
	}

	/// <summary>
	/// 指定のハウジングレベルの配置数上限値を取得する。
	/// </summary>
	/// <returns>ハウジング状態情報。</returns>
	/// <param name="room_type">マイルームの種類。</param>
	/// <param name="level">ハウジングレベル。</param>
	public MyRoomHousingStatusElement GetObjCountMax(int room_type, int level)
	{
		MyRoomHousingStatusElement[] elements = this.elements;
		if (elements == null) {
			return null;
		}

		// The first match wins, so if two rows share a room type and level, the later row is never
		// returned.
		int index = Array.FindIndex(elements, delegate(MyRoomHousingStatusElement element) {
			return element.room_type == room_type && element.level == level;
		});
		if (0 <= index) {
			return elements[index];
		}

		return null;
	}
}

public class MyRoomHousingStatusElement
{
	public int	room_type;				// マイルームの種類
	public int	level;					// レベル
	public int	obj_count_max;			// オブジェクト数の上限
}
