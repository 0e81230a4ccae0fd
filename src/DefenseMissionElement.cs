/*
 * One mission of a defense, keeping its display and mission type as raw bytes, with enums and
 * boolean getters to read them.
 */
using Avabel;


public class DefenseMissionElement
{
    /// <summary>
    /// The values run from 0 for INVALID to 4 for MULTI_MISSON; only MUST has a getter.
    /// </summary>
    public enum MissionType : byte
    {
        INVALID,		// INVALID
        MUST,			// 必須ミッション
        DEFEAT_MOB,		// 敵撃破ミッション
        DEFENSE,		// 防衛成功ミッション
        MULTI_MISSON,	// 複合ミッション
    }

    public enum DispType : byte
    {
        ALWAYS,
        CLEAR,
        DISABLE,
    }

	public int id;
	public int defense_id;
	public string name;

	public byte disp_type;
	public byte mission_type;

	public DefenseMissionElement()
	{
		this.id = 0;
		this.defense_id = 0;
		this.name = string.Empty;
		this.disp_type = 0;
		this.mission_type = 0;
	}
																				//	getter

	public bool isAlwaysDispType
	{
		get
		{
			// Each getter compares the raw byte with one enum value, so a code above 2 makes all
			// three display getters false.
			return this.disp_type == (byte)DefenseMissionElement.DispType.ALWAYS;
		}
	}

	public bool isClearDispType
	{
		get
		{
			return this.disp_type == (byte)DefenseMissionElement.DispType.CLEAR;
		}
	}

	public bool isDisableDispType
	{
		get
		{
			return this.disp_type == (byte)DefenseMissionElement.DispType.DISABLE;
		}
	}

	public bool isMustMissionType
	{
		get
		{
			return this.mission_type == (byte)DefenseMissionElement.MissionType.MUST;
		}
	}
																				// Other Methods

	public override string ToString()
	{
		// Codes outside the enums print as numbers.
		return string.Format("id:{0} defense_id:{1} name:{2} disp_type:{3} mission_type:{4}\n", this.id, this.defense_id, this.name, (DefenseMissionElement.DispType)this.disp_type, (DefenseMissionElement.MissionType)this.mission_type);
	}
}
