/*
 * Holds furniture placement slots. Each slot has a room size id, a category byte used as bit flags
 * and a placement number, plus a position, an angle and a camera pose. The MasterData base calls
 * Create with the stream, the version and the element count, and Create fills one element per
 * index. Find returns the first slot that matches the room size and number and shares at least one
 * category bit. GetNumberPlaced counts the slots for a room size that share any category bit.
 */
using System;
using UnityEngine;


/// <summary>
/// マイルーム家具配置マスタ
/// MyRoomFurniturePlacement.dat を読み込み、管理する。
/// </summary>
public class MyRoomFurniturePlacementData : MasterData<MyRoomFurniturePlacementElement>
{
	public MyRoomFurniturePlacementData()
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
		this.elements = new MyRoomFurniturePlacementElement[element_count];

		MyRoomFurniturePlacementElement[]	elements = this.elements;
		for( int i = 0; i < element_count; ++i )
		{
			dis.seekElementAt(i);
			elements[i] = new MyRoomFurniturePlacementElement();
			MyRoomFurniturePlacementElement	element = elements[i];
			// ヘッダ　LMF2

			element.room_size_id		= dis.readInt();					// マイルームサイズID
			// Find and GetNumberPlaced test this byte with bitwise AND, so one slot can belong to
			// several categories at once.
			element.placement_category	= dis.readByte();					// 配置カテゴリ
			element.placement_no		= dis.readInt();					// 配置番号
			// position is a Vector3 struct field of a class instance, so its components can be
			// assigned in place.
			element.position.x			= dis.readFloat();					// 配置座標のx
			element.position.y			= dis.readFloat();					// 配置座標のy
			element.position.z			= dis.readFloat();					// 配置座標のz
			element.angle				= dis.readFloat();					// 配置角度
			element.camera_position.x	= dis.readFloat();					// 配置カメラ座標のx
			element.camera_position.y	= dis.readFloat();					// 配置カメラ座標のy
			element.camera_position.z	= dis.readFloat();					// 配置カメラ座標のz
			element.camera_rotate_x		= dis.readFloat();					// 配置カメラY軸回転角度
		}

		return;
	}

	/// <summary>
	/// 指定のマイルームサイズ、配置カテゴリ内にある家具配置番号の家具配置情報を取得する。
	/// </summary>
	/// <returns>家具配置情報。</returns>
	/// <param name="room_size_id">マイルームサイズID。</param>
	/// <param name="placement_no">家具配置番号。</param>
	/// <param name="placement_category"> 配置カテゴリ。</param>
	public MyRoomFurniturePlacementElement Find(int room_size_id, int placement_no, byte placement_category)
	{
		MyRoomFurniturePlacementElement[] elements = this.elements;
		// Returns null when no elements have been loaded.
		if (elements == null) {
			return null;
		}

		int index = Array.FindIndex(elements, delegate(MyRoomFurniturePlacementElement element) {
			// Example: a stored category of 5 (binary 101) matches a query of 4, because 5 & 4 = 4
			// > 0. A query of 2 gives 0 and does not match. A query of 0 never matches any slot.
			return element.room_size_id == room_size_id && ( element.placement_category & placement_category) > 0 && element.placement_no == placement_no;
		});
		if (0 <= index) {
			return elements[index];
		}

		return null;
	}

	/// <summary>
	/// 指定のマイルームサイズ、配置カテゴリに配置可能な箇所数を取得する。
	/// </summary>
	/// <returns>配置可能数。</returns>
	/// <param name="room_size_id">マイルームサイズID。</param>
	/// <param name="placement_category"> 配置カテゴリ。</param>
	public int GetNumberPlaced(int room_size_id, byte placement_category)
	{
		MyRoomFurniturePlacementElement[] elements = this.elements;
		// Returns 0 when no elements have been loaded.
		if (elements == null) {
			return 0;
		}

		int number = 0;
		foreach (MyRoomFurniturePlacementElement element in elements) {
			// Example: room size 1 has three slots with categories 1, 3 and 2. A query for
			// category 1 counts the first two, because 1&1 and 3&1 are nonzero, and returns 2.
			if (element.room_size_id == room_size_id && ( element.placement_category & placement_category) > 0) {
				++number;
			}
		}

		return number;
	}
}

public class MyRoomFurniturePlacementElement
{
	public int		room_size_id;			// マイルームサイズID
	public byte		placement_category;		// 配置カテゴリ
	public int		placement_no;			// 配置番号
	public Vector3	position;				// 配置座標
	public float	angle;					// 配置角度
	public Vector3	camera_position;		// 配置カメラ座標
	public float	camera_rotate_x;		// 配置カメラY軸回転角度
}
