/**
 * クラス名
 *	MissionElement
 *
 * 概要
 *	MissionDataのエレメント
 */
public class MissionElement {
	/// <summary>
	/// Held in arrays by value: reading a slot into a local copies it, so changes must go through
	/// the array index.
	/// </summary>
	public struct MobInfo
	{
		public int mob_no;                  // モブナンバー
		public int amount;                  // 倒す数
		public int mobstatus_no;            // モブステータスNo
	}

	public struct OpenCondition
	{
		public int mission_no;				// 開ミッション条件
		public int time;					// クリア規定時間
	}

	public int mission_no;
	public byte course;						//	難易度					
	public string category_name;            //	ブロック名（英語）
	public int category_no;					//	ブロック番号				
	public string mission_name;             //	ミッション名			
	public int target_time;					//	規定時間				
	public int cost;						//	消費AP					
	public int field_no;					// 表示場所				
	public byte hide;						// 非表示フラグ（非表示の場合、クリアしていないとカテゴリ自体が表示されません）

	public OpenCondition[] open_conditions;

	public MobInfo[] mobInfoS;
    public MobInfo[] cond_mobInfoS;

	public string google_leaderboards_id;	//!<	Google リーダーボードID（版数７以上有効）

	/// <summary>
	/// Only open_conditions is allocated here. mobInfoS, cond_mobInfoS and google_leaderboards_id
	/// stay null until MissionData.create fills them.
	/// </summary>
	public MissionElement() {
		mission_no = 0;
		course = 0;
		category_name = string.Empty;
		category_no = 0;
		mission_name = string.Empty;
		target_time = 0;
		cost = 0;
		field_no = 0;
		hide = 0;
		open_conditions = new OpenCondition[3];
	}
}
