/*
 * Loads camera preview presets from a versioned binary table into PreviewSettingElement records
 * and finds one by id.
 */
using UnityEngine;
//=========================================================================================
/** プレビュー設定ファイル一式
 */
public class PreviewSettingData
{
    public PreviewSettingElement[]	elements;		//!< 一覧とナンバー指定でデータを参照できるように

	public PreviewSettingData() {
	}

	public bool create(byte[] bytes, int size) {
		ByteArrayInputStream bais = new ByteArrayInputStream ( bytes, size );
		if ( bais == null ) return false;
		bool bRet = create ( bais );
		bais = null;
		return bRet;
	}

	public bool create(InputStream ist)	{
		dispose ();
		FileDataInputStream dis = new FileDataInputStream ( ist );
        short version;
        dis.readHeader(out version);

        // The count is kept only locally; dispose and Find use elements.Length instead.
        int element_count = dis.readInt ();
		// Zero records leave elements null, and Find then returns null.
		if ( element_count > 0 ) {
			elements						= new PreviewSettingElement[ element_count ];
		}

		for ( int i = 0; i < element_count; i++ ) {
            dis.seekElementAt(i);
			
			// Each record reads the id, the orthographic flag and the view size, then position and
			// rotation as three floats each.
			elements[ i ]					= new PreviewSettingElement ();
			PreviewSettingElement ele		= elements[ i ];

			// ナンバー
			ele.id							= dis.readInt ();
			// Orthographic化フラグ
			ele.is_orthographic				= dis.readBool ();
			// 視野サイズ
			ele.view_size					= dis.readFloat ();
			// カメラポジション
			ele.camera_position				= new Vector3 ( dis.readFloat (), dis.readFloat (), dis.readFloat () );
			// カメラローテーション
			ele.camera_rotation				= new Vector3 ( dis.readFloat (), dis.readFloat (), dis.readFloat () );

			// The dolly limits arrive at version 1; older records keep 0 for both.
			if ( 1 <= version ) {
				ele.DollyInLimit			= dis.readFloat ();
				ele.DollyOutLimit			= dis.readFloat ();
			}
		}
		return true;
	}

	public void dispose()
	{
		if ( elements != null ) {
			for ( int i = elements.Length - 1; 0 <= i; --i ) {
				if ( elements[ i ] != null ) {
					elements[ i ] = null;
				}
			}
			elements = null;
		}
	}

	/// <summary>
	/// IdでPreviewSettingDataを検索
	/// </summary>
	public PreviewSettingElement Find ( int id ) {
		if ( elements != null ) {
			// The first record with the id in file order wins.
			foreach( var ele in elements ) {
				if ( ele.id == id ) {
					return ele;
				}
			}
		}
		return null;
	}
}
