/// <summary>
/// One row of NPCUrlData: the page a shop links to. A struct, since NPCUrlData fills the fields of
/// the array's entries in place.
/// </summary>
public struct NPCUrlElement
{
	public int shopNo;
	public string url;
}
