/*
 * Loads a binary table of attack hit-area entries and looks them up by group number, and turns
 * each entry's stored position and direction codes into Unity vectors.
 * AttackCollisionGroupData.Create gives the base parser three callbacks: one reads a key, one
 * reads a whole element, and one takes the key back out of a built element. The base class decides
 * when each callback runs. find then returns every element stored under one hit_group_no.
 * AttackCollisionGroupElement holds one row, and getPosition, getAngle and
 * IsSpecifiedDirectionByUser read only its position_type, direction_type and value fields.
 */
using UnityEngine;
using Avabel;

public class AttackCollisionGroupData : DataListAbstract<int, AttackCollisionGroupElement> {

    public AttackCollisionGroupData() : base () {
    }

    /// <summary>
    /// Returns whatever the base Create returns for these three callbacks, so a failure there is
    /// passed straight back to the caller.
    /// </summary>
    public override bool Create( byte[] bytes ) {
        return Create( bytes,
                       ( BinaryStreamReader reader ) => { return ReadKey( reader ); },
                       ( BinaryStreamReader reader ) => { return ReadElement( reader ); },
                       ( AttackCollisionGroupElement element ) => { return KeyGet( element ); } );

    }

    /// <summary>
    /// このデータの目印を取得
    /// </summary>
    private int KeyGet( AttackCollisionGroupElement element ) {
        // The key taken from a built element is hit_group_no, which is also the first int
        // ReadElement reads.
        return element.hit_group_no;
    }

    /// <summary>
    /// このデータの目印をストリームから読み出す
    /// </summary>
    private int ReadKey( BinaryStreamReader reader ) {
        // The key is read as a single int from the current stream position.
        return reader.ReadInt();
    }

    /// <summary>
    /// ストリームから要素を読み出す
    /// </summary>
    private AttackCollisionGroupElement ReadElement( BinaryStreamReader reader ) {
        // The read order below fixes the record layout, so fields must not be reordered without
        // changing the data. move_type_opt is read last, after hit_stop_enable, even though the
        // class declares it before move_speed.
        AttackCollisionGroupElement element = new AttackCollisionGroupElement();

        element.hit_group_no        = reader.ReadInt();
        element.hit_area_no         = reader.ReadInt();
        element.hit_start_time      = reader.ReadFloat();
        element.base_position       = reader.ReadByte();
        element.position_type       = reader.ReadByte();
        element.position_x          = reader.ReadFloat();
        element.position_y          = reader.ReadFloat();
        element.position_z          = reader.ReadFloat();
        element.direction_type      = reader.ReadByte();
        element.direction_vertical  = reader.ReadFloat();
        element.direction_horizontal = reader.ReadFloat();
        element.move_type           = reader.ReadByte();
        element.move_speed          = reader.ReadFloat();
        element.hit_stop_enable     = reader.ReadByte();
        // This is a short-length string, so it uses ReadShortString, unlike the single bytes and
        // floats before it.
        element.move_type_opt       = reader.ReadShortString();

        return element;
    }

    // -------------------------- 追加処理


    /// <summary>
    /// 指定のグループIDに合致するものをリストアップ
    /// </summary>
    public AttackCollisionGroupElement[] find( int hit_group_no ) {
        // ToArray builds a new array on each call, so callers can change the returned array
        // without touching the stored data.
        return FindInternal( hit_group_no ).ToArray();
    }
}


/// <summary>
/// 技モーション再生情報要素
/// </summary>
public class AttackCollisionGroupElement {

    /// <summary>
    /// These are the values of base_position. No method in this class reads base_position; it is
    /// only stored here.
    /// </summary>
    public const byte BASE_POSITION_OWN                     = 1;                    // 実行者位置
    public const byte BASE_POSITION_TARGET                  = 2;                    // 対象位置
    public const byte BASE_POSITION_OWN_CREATEPOS           = 3;                    // 実行者位置(生成された時点の位置)
    public const byte BASE_POSITION_TARGET_CREATEPOS        = 4;                    // 対象位置(生成された時点)

    /// <summary>
    /// getPosition switches on these values. Any other position_type gives Vector3.zero.
    /// </summary>
    public const byte POSITION_TYPE_COORDINATES             = 1;                    // XYZ指定
    public const byte POSITION_TYPE_VECTOR_LENGTH           = 2;                    // ベクトルと距離で指定

    /// <summary>
    /// getAngle uses only SPECIFIED. IsSpecifiedDirectionByUser tests only CAMERA.
    /// </summary>
    public const byte DIRECTION_TYPE_SPECIFIED              = 1;                    // 指定の向き
    public const byte DIRECTION_TYPE_TARGET                 = 2;                    // 対象者と逆向き
    public const byte DIRECTION_TYPE_CAMERA                 = 3;                    // カメラの向きによって変換

    /// <summary>
    /// These are the values of move_type. This class stores move_type but never reads it.
    /// </summary>
    public const byte MOVEMENT_TYPE_STOP                    = 1;                    // 停止
    public const byte MOVEMENT_TYPE_STRAIGHT                = 2;                    // 直進する
    public const byte MOVEMENT_TYPE_TARGET_HOMING           = 3;                    // 対象者の追尾する
    public const byte MOVEMENT_TYPE_OWN_HOMING              = 4;                    // 実行者の追尾する
    public const byte MOVEMENT_TYPE_BONE_HOMING             = 5;                    // 実行者骨格追尾（ターゲットクリック位置に骨格移動追尾）

    /// <summary>
    /// hit_stop_enable is compared against this value elsewhere. Here it is only stored as read.
    /// </summary>
    public const byte HIT_STOP_ON                           = 1;                    // ヒットストップを発生させる


    /// <summary>
    /// グループ番号
    /// </summary>
    public int hit_group_no = 0;

    /// <summary>
    /// 攻撃判定エリア番号
    /// </summary>
    public int hit_area_no = 0;

    /// <summary>
    /// 攻撃判定エリアを表示開始する時間(ms)
    /// </summary>
    public float hit_start_time = 0f;

    /// <summary>
    /// 座標基準位置
    /// </summary>
    public byte base_position = 0;

    /// <summary>
    /// 位置座標の指定方法
    /// </summary>
    public byte position_type = 0;

    /// <summary>
    /// Ｘ座標・ベクトル方向（度）
    /// </summary>
    public float position_x = 0f;

    /// <summary>
    /// ｙ座標・ベクトル方向（度）
    /// </summary>
    public float position_y = 0f;

    /// <summary>
    /// z座標・ベクトル方向の距離
    /// </summary>
    public float position_z = 0f;

    /// <summary>
    /// 向きの指定方法
    /// </summary>
    public byte direction_type = 0;

    /// <summary>
    /// 垂直方向（度）
    /// </summary>
    public float direction_vertical = 0f;

    /// <summary>
    /// 水平方向（度）
    /// </summary>
    public float direction_horizontal = 0f;

    /// <summary>
    /// 移動方法
    /// </summary>
    public byte move_type = 0;

    /// <summary>
    /// 移動方法オプション設定
    /// </summary>
    public string move_type_opt;

    /// <summary>
    /// 移動速度(mm/s)
    /// </summary>
    public float move_speed = 0f;

    /// <summary>
    /// このモーション中にHIT_STOPの有無
    /// </summary>
    public byte hit_stop_enable;

    public AttackCollisionGroupElement() {
    }

    /// <summary>
    /// Builds an offset vector starting from Vector3.zero. An unknown position_type therefore gives
    /// (0,0,0), not an error.
    /// </summary>
    public Vector3 getPosition() {
        float radRY, radRX;
        Vector3 retPosition = Vector3.zero;
        switch( position_type ) {
            // In coordinate mode the three floats are copied straight into x, y and z.
            case POSITION_TYPE_COORDINATES:
                retPosition.x += position_x;
                retPosition.y += position_y;
                retPosition.z += position_z;
                break;

            // In vector mode x and y are angles in degrees and z is a distance. For example,
            // position_y = 90 becomes radRY ≈ 1.5708.
            case POSITION_TYPE_VECTOR_LENGTH:
                radRY       = position_y * Mathf.Deg2Rad;
                radRX       = position_x * Mathf.Deg2Rad;
                // The arguments are passed as (distance, y-angle, x-angle). The conversion itself
                // is done by AttackTest.
                retPosition = AttackTest.polarCoord2cartesianCoord( position_z, radRY, radRX );
                break;

            default:
                break;
        }
        return retPosition;
    }
    /// <summary>
    /// Returns Euler-style angles. For SPECIFIED, vertical goes to x and horizontal to y, so
    /// vertical 30 and horizontal 45 give (30, 45, 0).
    /// </summary>
    public Vector3 getAngle() {
        Vector3 retAngle = Vector3.zero;
        switch( direction_type ) {
            case DIRECTION_TYPE_SPECIFIED:                          // 垂直、水平という値は、このように表現されていた
                retAngle.x += direction_vertical;
                retAngle.y += direction_horizontal;
                break;

            // TARGET and all other types, CAMERA included, give Vector3.zero here. Callers must
            // handle those directions themselves.
            case DIRECTION_TYPE_TARGET:
                break;

            default:
                break;
        }
        return retAngle;
    }

    /// <summary>
    /// True only when direction_type is 3 (CAMERA).
    /// </summary>
    public bool IsSpecifiedDirectionByUser {
        get { return ( direction_type == DIRECTION_TYPE_CAMERA ); }
    }
}
