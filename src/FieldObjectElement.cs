using System;

/// <summary>
/// FieldObjectデータエレメント
/// </summary>
public class FieldObjectElement
{
	public int		id;							// ID
	public int		map_no;			// マップ番号
	public UnityEngine.Vector3	position;	// 座標
	public UnityEngine.Quaternion	rotation;	// 回転
	public string	resource_path;	// パス
	public string	icon_name;		// ミニマップアイコン名
	public DateTime?	start_date_time;	// 表示開始日時
	public DateTime?	end_date_time;		// 表示終了日時
	public int quest_id;					// 条件クエストID
	public byte quest_state;				// 条件クエスト状態
	
	/// <summary>
	/// クエスト状態のEnum
	/// </summary>
	public enum QuestState : byte
	{
		kNotClear		= 0,
		kCleared		= 1,
	}
	
	/// <summary>
	/// FieldObjectElementのコンストラクタ
	/// </summary>
	public FieldObjectElement ()
	{
	}
	
	/// <summary>
	/// 対応言語が合致しているか
	/// </summary>
	public PermitLanguage permitLanguage {
		get;
		set;
	}

	/// <summary>
	/// 時間条件がクリアをしているか
	/// </summary>
	/// <param name="now_time">現在日時</param>
	/// <returns>状態 TRUE:表示可能、FALSE:表示不可</returns>
	public bool IsPastStartTime( DateTime now_time )
	{
		// 指定日時が現在日時より過去
		if( this.start_date_time.HasValue && start_date_time.Value > now_time )
		{
			return false;
		}
		return true;
	}
	/// <summary>
	/// 時間条件がクリアをしているか
	/// </summary>
	/// <param name="now_time">現在日時</param>
	/// <returns>状態 TRUE:表示可能、FALSE:表示不可</returns>
	public bool IsPastEndTime( DateTime now_time )
	{
		// 指定日時が現在日時より過去
		if( this.end_date_time.HasValue && end_date_time.Value < now_time )
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// 時間条件がクリアをしているか
	/// </summary>
	/// <param name="now_time">現在日時</param>
	/// <returns>状態 TRUE:表示可能、FALSE:表示不可</returns>
	public bool IsCelarTimeCondition( DateTime now_time )
	{
		// 指定日時が現在日時より過去
		if( this.start_date_time.HasValue && start_date_time.Value > now_time )
		{
			return false;
		}
		// The end bound is checked through IsPastEndTime, so an entry is shown only while start <=
		// now <= end; a missing start or end leaves that side open.
		if( IsPastEndTime( now_time ) )
		{
			return false;
		}
		return true;
	}
	/// <summary>
	/// クエスト状態条件がクリアをしているか
	/// </summary>
	/// <param name="quest_id">クエストID</param>
	/// <param name="is_cleard">状態</param>
	/// <returns>状態 TRUE:表示可能、FALSE:表示不可</returns>
	public bool? IsClearQuestStateCondition( int quest_id, bool is_cleard )
	{
		// A quest_id of 0 means no quest condition, so the entry passes for any quest.
		if( 0 == this.quest_id )
		{
			return true;
		}
		if( this.quest_id == quest_id )
		{
			byte clear_flag = is_cleard ? (byte)FieldObjectElement.QuestState.kCleared : (byte)FieldObjectElement.QuestState.kNotClear;
			return ( quest_state == clear_flag );
		}
		// Null means this entry's condition concerns a different quest, so the caller can tell
		// "not applicable" apart from "failed".
		return null;
	}
}
