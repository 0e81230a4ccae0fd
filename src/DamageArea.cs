/// <summary>
/// Offsets are applied relative to the named bone.
/// </summary>
public class DamageArea
{
	public float damage_radius; // ダメージ判定円の半径
	public string bone_name;    // 位置を取得するボーン名
	public float position_x;    // 位置のずれ X
	public float position_y;    // 位置のずれ Y
	public float position_z;    // 位置のずれ Z
}
