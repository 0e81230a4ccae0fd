/// <summary>
/// FixedCameraSettingsデータエレメント
/// A struct: FixedCameraSettingsData keeps its rows in an array of values.
/// </summary>
public struct FixedCameraSettingsElement
{
    public int mapId;           // マップID
    public float distance;      // カメラ距離
    public float angleMin;      // 角度下限
    public float angleMax;      // 角度上限
    public float playerRunSpeed;    // プレイヤーの移動速度
    public float distanceMin;   // 距離下限
    public float distanceMax;   // 距離上限
    public float defaultAngle;  // 初期角度
}
