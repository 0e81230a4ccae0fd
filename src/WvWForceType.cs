/// <summary>
/// WvWの軍団。RED, BLUE, GREEN are teams 1 to 3 (WvWWeaponElement.GetMobNo); NONE keys the
/// default mob number of a WvW object.
/// </summary>
public enum WvWForceType
{
	NONE,
	RED,
	BLUE,
	GREEN,
}
