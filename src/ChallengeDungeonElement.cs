/*
 * One challenge dungeon row. Field initializers supply the values used when the stream version is
 * too old to carry a field.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChallengeDungeonElement {
	
	/// <summary>
	/// These are the stored day codes. 0 means no weekday is set.
	/// </summary>
	public enum Week
	{
		None = 0,
		Sunday = 1,
		Monday = 2,
		Tuesday = 3,
		Wednesday = 4,
		Thursday = 5,
		Friday = 6,
		Saturday = 7,
	}

    public enum Category {
        None = 0,
        NORMAL = 1,
        SPECIAL = 2,
		WEEK = 3,
        EVENT = 4,
        ADVENT = 5,
        FURNITURE = 6,
        ALL = 7
    }

    /// <summary>
    /// The values are implicit, 0 and 1, and match the byte read in version 12 and later.
    /// </summary>
    public enum ConsumeType : byte {
        //住人が消費する
        CREATOR,
        //住人と訪問者が消費する
        ALL,
    }

	public int dungeon_id;
	public byte hide;
	public int start_floor_no;
	public string dungeon_name = string.Empty;
	public int limit_time;
	public int person_num;
	public short supposition_level_min;
	public short supposition_level_max;
	public int key_item_no;
    public Week week = Week.None;
	public string start_time = string.Empty;
	public string end_time = string.Empty;
	public short use_dp;
	/// <summary>
	/// Filled with exactly three ids by ChallengeDungeonData.Create.
	/// </summary>
	public List<int> key_dungeon_id = new List<int>();
	public int open_fee;
	public float open_fee_scale;
	public Vector3 portal_pop_pos;
    public bool pet_box_check = false;
    public string start_time_hm;
    public string end_time_hm;
    public string portal_effect_not_release;
    public string portal_effect_release;
    public Category category = Category.None;
    /// <summary>
    /// Defaults to true, which matches how Create handles versions below 7.
    /// </summary>
    public bool show = true;
    public int limit_reincarnation_count_min = 0;
    public string permitLangCSV = string.Empty;
	public string dispMessage;
    public ConsumeType consumeType = ConsumeType.CREATOR;
    public int shop_no;
    public bool isGuildOnly;

	public ChallengeDungeonElement() {
	}

	/// <summary>
	/// Delegates to CommonUtilBase.CheckPermitLocale with the CSV language list.
	/// </summary>
	public bool isPermitLocale
    {
        get { return CommonUtilBase.CheckPermitLocale( permitLangCSV ); }
    }
}
