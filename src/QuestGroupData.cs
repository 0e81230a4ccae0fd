/*
 * Loads pairs of quest id and group number and answers which quests share a group.
 * findSameGroupListFromQuestID chains the other two lookups: find gives the quest's group, then
 * findSameGroupList collects every row with that group number.
 */
using UnityEngine;

using PluginsOnly;

public class QuestGroupData : MasterData<QuestGroupElement>
{
	protected override void Create(FileDataInputStream dis, short version, int element_count)
	{
		elements = new QuestGroupElement[element_count];
		QuestGroupElement[] _elems = elements;

		for(int i = 0;i < element_count;i++)
		{
			dis.seekElementAt(i);
			
			_elems[i] = new QuestGroupElement();

			_elems[i].questID = dis.readInt();
			_elems[i].groupNo = dis.readInt();
		}
	}

	/// <summary>
	/// Returns the first row in table order with that id, or null.
	/// </summary>
	public QuestGroupElement find(int questID)
	{
		QuestGroupElement[] _elems = elements;
		for(int i = 0,imax = _elems.Length;i < imax;i++)
		{
			if(_elems[i].questID == questID)
			{
				return _elems[i];
			}
		}

		return null;
	}

	public QuestGroupElement[] findSameGroupList(int groupNo)
	{
		QuestGroupElement[] _elems = elements;
		// Starts empty and grows by one element per match, so the result is an empty array when
		// nothing matches, and it includes the queried quest itself.
		QuestGroupElement[] result = new QuestGroupElement[0];

		for(int i = 0,imax = _elems.Length;i < imax;i++)
		{
			if(_elems[i].groupNo == groupNo)
			{
				ArrayUtilityPluginsOnly.Add(ref result, _elems[i]);
			}
		}
		
		return result;
	}

	public QuestGroupElement[] findSameGroupListFromQuestID(int questID)
	{
		QuestGroupElement _find = this.find(questID);

		if (_find != null)
		{
			return this.findSameGroupList(_find.groupNo);
		}

		// Returns null, not an empty array, when the quest has no row, unlike findSameGroupList.
		return null;
	}
}

public class QuestGroupElement
{
	public int questID;
	public int groupNo;

	public QuestGroupElement()
	{
		questID = 0;
		groupNo = 0;
	}

	public override string ToString ()
	{
		string _info = string.Format(
			"questID:{0} groupNo:{1}",
			this.questID,this.groupNo);

		return _info;
	}
}
