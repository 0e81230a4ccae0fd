/// <summary>
/// Server responses that the result structs in APIbase.cs are built from: plain data carriers.
/// </summary>
public class ChrListResponsePacket
{
	/// <summary>
	/// One character entry of the character-list response. inFieldNo is nullable, so null stands
	/// for a response that carried no field number, while the other fields always hold a value.
	/// </summary>
	public class LoginCharacterInfo
	{
		public int inCharaNo;
		public byte inJobNo;
		public byte inCountryNo;
		public short inLv;
		public int? inFieldNo;
	}
}

public class ChrAvatar2ResponsePacket
{
	/// <summary>
	/// The in-prefixed numbers and the avatar-prefixed numbers are two separate sets of slots. Only
	/// the avatar set has the four accessory slots, A to D.
	/// </summary>
	public string inName;
	public int inSex_no;
	public int inFace_no;
	public int inHair_no;
	public int inHair_color_no;
	public int inBody_color_no;
	public int inTops_no;
	public int inBottoms_no;
	public int inRightweapon_no;
	public int inLeftweapon_no;
	public int inHead_no;
	public int avatarHead_no;
	public int avatarTops_no;
	public int avatarBottoms_no;
	public int avatarRightweapon_no;
	public int avatarLeftweapon_no;
	public int avatarAccessoryA_no;
	public int avatarAccessoryB_no;
	public int avatarAccessoryC_no;
	public int avatarAccessoryD_no;
}

public class InventoryListResponsePacket
{
	public class Bag
	{
		public long itemUniqueNo;
		public int itemNo;
		public int itemCount;
		public bool locked;
		public int released_character_no;
		public int uneven_reduce;
		public int monster_type;
		public int type_release_character_no;
		/// <summary>
		/// A nullable byte: null when the response has no count, otherwise a value from 0 to 255.
		/// </summary>
		public byte? arousal_count;
		public AdditionalStatus_New[] additional_status_array;
		public int tradeState;
	}

	public class AdditionalStatus_New
	{
	}
}

/// <summary>
/// Because this is a struct, a copy taken out of an array or list is independent, and changing its
/// scores leaves the stored entry unchanged.
/// </summary>
public struct WvWForceInfo
{
	public int force_no;
	public int total_score;
	public int today_score;
}

public struct QuestWorldAcceptInfo
{
}

public struct QuestWorldServerStatusInfo
{
}
