/*
 * Parses the force placement table through the MasterData base and finds placements per field.
 * Create reads each record's field number, force type, resource path, a position and a single
 * Y-axis angle.
 */
using UnityEngine;

/// <summary>
/// WvW軍団配置オブジェクト用のマスタ
/// </summary>
public class WvWForceObjectData : MasterData<WvWForceObjectElement>
{
	public WvWForceObjectData() : base() { }

	protected override void Create(FileDataInputStream dis, short version, int element_count)
	{
		var elements = this.elements = new WvWForceObjectElement[element_count];
		for (int i = 0; i < element_count; i++)
		{
			dis.seekElementAt(i);
			var element = elements[i] = new WvWForceObjectElement();
			element.field_no = dis.readInt();
			element.force_type = dis.readInt();
			element.resource_path = dis.readUtf8Len1();

			element.position = new Vector3(
				dis.readFloat(), dis.readFloat(), dis.readFloat());

			// AngleAxis takes degrees, so the stored angle is a Y rotation in degrees.
			element.rotation = Quaternion.AngleAxis(dis.readFloat(), Vector3.up);
		}
	}

	/// <summary>
	/// 指定したフィールドのレコードを検索する
	/// </summary>
	/// <param name="field_no"></param>
	/// <returns></returns>
	public WvWForceObjectElement[] FindAll(int field_no)
	{
		var elements = this.elements;
		if (elements == null)
		{ return null; }
		// Gives an empty array when no record matches, and null only when nothing is loaded.
		return System.Array.FindAll(elements, element => element.field_no == field_no);
	}
}

/// <summary>
/// WvW軍団配置オブジェクト用のレコード
/// </summary>
public class WvWForceObjectElement
{
	public int field_no;
	public int force_type;
	public string resource_path;
	public Vector3 position;
	public Quaternion rotation;
}
