/*
 * Holds guardian level thresholds read through the MasterData base and answers which level an
 * experience total reaches. Create fills elements with the level, required exp and status points
 * of each record. find and findFromLevel search the loaded array, and getMaxStatusPoint reads its
 * last record.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// ガーディアンレベルデータ
/// </summary>
public class GuardianLevelsData : MasterData<GuardianLevelsElement>
{
	public GuardianLevelsData() { }
	
	protected override void Create( FileDataInputStream dis, short version, int element_count )
	{
		GuardianLevelsElement[] element_array;
		element_array = this.elements = new GuardianLevelsElement[element_count];

		// エレメント数分読み込む
		for ( int i = 0; i < element_count; ++i ) {
			dis.seekElementAt( i );

			var ele = element_array[i] = new GuardianLevelsElement();
			
			ele.level = dis.readShort();
			ele.exp = dis.readInt();
			ele.point = dis.readInt();
		}
	}
	
	/// <summary>
	/// 経験値からガーディアンレベルが取れるエレメントか？
	/// </summary>
	public GuardianLevelsElement find( int exp )
	{
		GuardianLevelsElement[] guardianLevels = this.elements;
		if( guardianLevels == null )
		{
			return null;
		}
		
		// Works on a copy sorted by exp from highest to lowest, so the stored order is untouched
		// and Find returns the highest threshold not above exp. Example: thresholds 0, 100 and 300
		// with exp 150 give the 100 entry; an exp below every threshold gives null.
		var orderedElements = new List<GuardianLevelsElement>(guardianLevels);
		orderedElements.Sort((ele, ele2) => ele2.exp - ele.exp);
		
		return orderedElements.Find((ele) => ele.exp <= exp);
	}
	
	/// <summary>
	/// ガーディアンレベルからエレメントを取得
	/// </summary>
	public GuardianLevelsElement findFromLevel( int level )
	{
		GuardianLevelsElement[] guardianLevels = this.elements;
		if( guardianLevels == null )
		{
			return null;
		}
		foreach( GuardianLevelsElement ele in guardianLevels )
		{
			if( ele.level == level )
			{
				return ele;
			}
		}
		return null;
	}
	
	/// <summary>
	/// 取得可能な最大ステータスポイント
	/// </summary>
	public int getMaxStatusPoint()
	{
		// Takes the last record in file order, so it gives the maximum only when the table lists
		// levels in ascending order.
		var lastElement = this.elements[this.elements.Length - 1];
		if( lastElement != null )
		{
			return lastElement.point;
		}
		return 0;
	}
}

/// <summary>
/// ガーディアンレベルデータエレメント
/// </summary>
public class GuardianLevelsElement
{
	public short level;    // ガーディアンのレベル
	public int exp;        // 必要経験値
	public int point;      // 所持ステータスポイント
	
	public GuardianLevelsElement()
	{
		level = 0;
		exp = 0;
		point = 0;
	}
}
