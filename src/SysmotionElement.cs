using UnityEngine;

/// <summary>
///モーションデータ
/// </summary>
public class SysmotionElement
{
	public const byte SEX_MALE = 0;
	public const byte SEX_FEMALE = 1;

	/// <summary>
	/// モーション種別
	/// </summary>
	public byte sex_no;

	/// <summary>
	/// 固有武器のバリエーション番号
	/// </summary>
	public byte weapon_category;

	/// <summary>
	/// モーションタイプ
	/// プレイヤー:'p'
	/// 武器:'o'
	/// </summary>
	public string motion_type;

	/// <summary>
	/// ファイル名
	/// </summary>
	public string file_path;

	/// <summary>
	/// モーション名
	/// </summary>
	public string motion_name;

	/// <summary>
	///モーションのアニメーションクリップ
	/// </summary>
	public AnimationClip animClip;

	/// <summary>
	/// ボイスタイプ
	/// </summary>
	public string voiceType;

	/// <summary>
	/// ボイス再生開始時間
	/// </summary>
	public float voiceStartTime;

	/// <summary>
	/// アニメーションクリップの読み込みフラグ
	/// </summary>
	public bool is_load_first = true;

	/// <summary>
	/// モーションデータ：コンストラクタ
	/// </summary>
	public SysmotionElement()
	{
		sex_no = SEX_MALE;
		weapon_category = 0;
		motion_type = string.Empty;
		file_path = string.Empty;
		motion_name = string.Empty;
	}
	
	public delegate Coroutine LoadAnimationClip(System.Action<AnimationClip> dst, string file_path);
	public LoadAnimationClip load_animation_clip;

	/// <summary>
	/// When the clip is already cached, the callback runs at once and null is returned, so callers
	/// must not assume a coroutine exists.
	/// </summary>
	public Coroutine GetAnimationClip(System.Action<AnimationClip> dst)
	{
		if (this.animClip != null)
		{
			dst (this.animClip);
		}
		else if (this.load_animation_clip != null)
		{
			// The loaded clip is cached before the callback runs, so later calls skip the loader.
			// With neither a clip nor a loader set, the callback never runs.
			return this.load_animation_clip (delegate(AnimationClip animation_clip) {
				this.animClip = animation_clip;
				dst (this.animClip);
			}, this.file_path);
		}
		return null;
	}
}
