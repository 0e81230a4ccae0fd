/*
 * Holds one camera preview preset and applies it to a camera.
 */
using UnityEngine;
//=========================================================================================
/** プレビュー設定定義ファイル要素
 */
public class PreviewSettingElement
{
	// ----------------------------------------------
	// メンバ変数
	// ----------------------------------------------
	public int				id;						//!< ナンバー

	public bool				is_orthographic;		//!< Orthographic化フラグ

	public float			view_size;				//!< 視野サイズ

	public Vector3			camera_position;		//!< カメラポジション

	public Vector3			camera_rotation;		//!< カメラローテーション

	public float			DollyInLimit;			//!< ドリーイン限界(0 <= 値)

	public float			DollyOutLimit;			//!< ドリーアウト限界(0 <= 値)
	
	public PreviewSettingElement() {
	}

	public void PreviewSetting( Camera camera ) {
		camera.transform.localPosition = camera_position;
		// Position is set relative to the parent, while rotation is set in world space.
		camera.transform.eulerAngles = camera_rotation;
		camera.orthographic = is_orthographic;
		// view_size is written to fieldOfView whichever projection is chosen, and also to a
		// UIViewport's fullSize when the camera has one.
		camera.fieldOfView = view_size;

		UIViewport uiViewport = camera.GetComponent < UIViewport > ();
		if ( uiViewport != null ) {
			uiViewport.fullSize = view_size;
		}
	}
}
