/// <summary>
/// One buff icon row. target holds one of the Target codes as a raw byte. The codes are explicit,
/// and there is a gap between 34 and 101.
/// </summary>
public class BuffIconElement {
	public enum Target : byte {
		STR = 1,
		VIT = 2,
		INT = 3,
		MEN  = 4,
		DEX = 5,
		MAX_HP = 6,
		MAX_SP = 7,
		ATK = 8,
		DEF = 9,
		MATK = 10,
		MDEF = 11,
		CRI = 12,
		CRI_DEF = 13,
		RESIST_PHYS = 14,
		RESIST_MAG = 15,
		HP_RECOVERY = 16,
		SP_RECOVERY = 17,
		COSTCUT = 18,
		ELEMENT_ATK = 19,
		ELEMENT_DEF = 20,
		MIN_ATK = 21,
		MAX_ATK = 22,
		MIN_MATK = 23,
		MAX_MATK = 24,
		SKILL_DAMAGE = 25,
		RESIST_STUN = 26,
		RESIST_POISON = 27,
		RESIST_SLEEP = 28,
		UP_ELEMENT_DEF = 29,
		LERNING_SKILL = 30,
		UP_ELEMENT_ATK = 31,
		EXP = 32,
		JEXP = 33,
		DROP = 34,
		
		SPEED = 101,
		ATTACK_SPEED = 102,
		COOL_SPEED = 103,
		CAST_SPEED = 104,
		CHARGE_SPEED = 105,
		RANGE_RATE = 106,
		COLLISION_RATE = 107,
		ALL_STATUS = 108
	}
	
	public int id;
	public byte target;
	public bool is_up;
	public string icon_name;
	
	public BuffIconElement() {
	}
}
