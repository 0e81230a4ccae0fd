/*
 * Loads, for each row, a quest id and a comma-separated list of item numbers, and returns every
 * row for a given quest.
 */
using UnityEngine;

using PluginsOnly;

public class QuestTransportRequestEquipData : MasterData<QuestTransportRequestEquipElement>
{
	protected override void Create(FileDataInputStream dis, short version, int element_count)
	{
		elements = new QuestTransportRequestEquipElement[element_count];
		QuestTransportRequestEquipElement[] _elems = elements;

		for(int i = 0;i < element_count;i++)
		{
			dis.seekElementAt(i);
			
			_elems[i] = new QuestTransportRequestEquipElement();

			_elems[i].quest_id = dis.readInt();

			// The list is stored as text such as 101,202. Each part must be a plain integer, since
			// int.Parse throws FormatException on anything else, including the empty part in
			// 101,,202. An empty string leaves the list empty.
			string _dataStr = dis.readUtf8Len2();
			if(_dataStr != string.Empty)
			{
				string[] _strs = _dataStr.Split(',');
				for(int _idx=0; _idx<_strs.Length; ++_idx)
				{
					ArrayUtilityPluginsOnly.Add(ref _elems[i].itemNoList, int.Parse(_strs[_idx]));
				}
			}
		}
	}

	/// <summary>
	/// More than one row may share a quest id, so all matches are returned, or an empty array if
	/// there are none.
	/// </summary>
	public QuestTransportRequestEquipElement[] find(int quest_id)
	{
		QuestTransportRequestEquipElement[] _elems = elements;
		QuestTransportRequestEquipElement[] result = new QuestTransportRequestEquipElement[0];

		for(int i = 0,imax = _elems.Length;i < imax;i++)
		{
			if(_elems[i].quest_id == quest_id)
			{
				ArrayUtilityPluginsOnly.Add(ref result, _elems[i]);
			}
		}
		
		return result;
	}
}

public class QuestTransportRequestEquipElement
{
	public int quest_id;
	public int[] itemNoList;

	public QuestTransportRequestEquipElement()
	{
		quest_id = 0;
		itemNoList = new int[0];
	}

	public override string ToString ()
	{
		string _info = string.Format(
			"id:{0}",
			quest_id);
		
		// Produces text such as id:5( 101 202 ).
		_info += "( ";
		for(int i=0; i<itemNoList.Length; ++i)
		{
			_info += string.Format("{0} ", itemNoList[i]);
		}
		_info += ")";
		
		return _info;
	}
}
