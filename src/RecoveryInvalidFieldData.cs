/*
 * Loads a list of field numbers and reports whether a given field is in it. find returns the
 * matching row or null, so a non-null result means the field is listed. Each row stores only the
 * field number.
 */
using UnityEngine;

using PluginsOnly;

public class RecoveryInvalidFieldData : MasterData<RecoveryInvalidFieldElement>
{
	protected override void Create(FileDataInputStream dis, short version, int element_count)
	{
		elements = new RecoveryInvalidFieldElement[element_count];
		RecoveryInvalidFieldElement[] _elems = elements;

		for(int i = 0;i < element_count;i++)
		{
			dis.seekElementAt(i);
			
			_elems[i] = new RecoveryInvalidFieldElement();

			_elems[i].fieldNo = dis.readInt();
		}
	}

	public RecoveryInvalidFieldElement find(int fieldNo)
	{
		RecoveryInvalidFieldElement[] _elems = elements;
		// Returns null when elements is null instead of throwing on Length.
		if(_elems == null){ return null; }

		for(int i = 0,imax = _elems.Length;i < imax;i++)
		{
			if(_elems[i].fieldNo == fieldNo)
			{
				return _elems[i];
			}
		}

		return null;
	}
}

public class RecoveryInvalidFieldElement
{
	public int fieldNo;

	public RecoveryInvalidFieldElement()
	{
		fieldNo = 0;
	}

	public override string ToString ()
	{
		string _info = string.Format(
			"fieldNo:{0}",
			this.fieldNo);
		
		return _info;
	}
}
