/// <summary>
/// Loads rows of character level and reincarnation count and finds the row matching both values.
/// Find passes the base class's Find a callback that stores the matched element and a predicate
/// that compares both fields. If the callback is never called, the result stays null, so null means
/// no row exists for that pair.
/// </summary>
public class ReachLevelMessageData : MasterData<ReachLevelMessageElement>
{
	protected override void Create(FileDataInputStream dis, short version, int element_count)
	{
		elements = new ReachLevelMessageElement[element_count];
		ReachLevelMessageElement[] _elems = elements;
		for(int i = 0; i < element_count; ++i)
		{
			dis.seekElementAt(i);
			
			_elems[i] = new ReachLevelMessageElement();
			ReachLevelMessageElement elem = _elems[i];
			
			elem.character_level = dis.readInt();
			elem.reincarnation_count = dis.readInt();
		}
	}
	
	/// <summary>
	/// 一致するレベルと転生回数を現在の所持ステータスから探す
	/// </summary>
	/// <param name='character_level'>キャラのレベル</param>
	/// <param name='reincarnation_count'>転生回数</param>
	public ReachLevelMessageElement Find(int character_level, int reincarnation_count)
	{
		ReachLevelMessageElement reach_level_message = null;
		this.Find(res => { reach_level_message = res; },
			(ReachLevelMessageElement element) => {
				return element.character_level == character_level
					&& element.reincarnation_count == reincarnation_count;
			});
		return reach_level_message;
	}
}
