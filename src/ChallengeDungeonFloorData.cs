/*
 * Loads challenge dungeon floor rows and finds either one floor or all the normal floors of a
 * dungeon. Create skips several stored ints that it does not keep, and reads one destination pair
 * per slot in dest_floors. Find(d_id) leaves out the reward floor 999 and sorts the rest by floor
 * number.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ChallengeDungeonFloorData : MasterData<ChallengeDungeonFloorElement> {

	public const int REWARD_FLOOR_NO = 999;
	
	public ChallengeDungeonFloorData() : base() {
	}
	
	protected override void Create( FileDataInputStream dis, short version, int element_count )
	{
		ChallengeDungeonFloorElement[] newElements = new ChallengeDungeonFloorElement[ element_count ];
		this.elements = newElements;
		for( int i = 0; i < element_count; i++ ) {
			dis.seekElementAt( i );
			
			ChallengeDungeonFloorElement element = newElements[ i ] = new ChallengeDungeonFloorElement();
			{
				element.dungeon_id = dis.readInt();
				element.floor_id = dis.readInt();
				element.field_no = dis.readInt();
				// These four ints and the one after the destination loop are read only to keep the
				// stream aligned. Their values are thrown away.
				dis.readInt();
				dis.readInt();
				dis.readInt();
				dis.readInt();
				// The loop count comes from dest_floors.Length, which the element constructor sets
				// to 3. That means the stream layout depends on the constructor's array size.
				for (int j = 0; j < element.dest_floors.Length; j++) {
					element.dest_floors[j].floor_id = dis.readInt();
					element.dest_floors[j].enable_sec = dis.readInt();
				}
				dis.readInt();
				// Older versions leave level at 0 and limit_time at 0.
				if (version >= 1) element.level = dis.readShort();
				if (version >= 2) element.limit_time = dis.readInt();
			}
		}
	}
	
	/// <summary>
	/// Returns the first row matching both the dungeon and floor ids, or null.
	/// </summary>
	public ChallengeDungeonFloorElement Find(int d_id, int f_id)
	{
		ChallengeDungeonFloorElement[] elements = this.elements;	if( elements == null ) {	return null;	}
		
		foreach( var v in elements ) {
			if( v.dungeon_id == d_id && v.floor_id == f_id ) {
				return v;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Sorts ascending by subtracting floor ids. For example, floors 3, 1, 999 and 2 come back as
	/// 1, 2, 3. With nothing loaded it returns an empty array, not null.
	/// </summary>
	public ChallengeDungeonFloorElement[] Find(int d_id)
	{
		List<ChallengeDungeonFloorElement> retList = new List<ChallengeDungeonFloorElement>();
		ChallengeDungeonFloorElement[] targetList = this.elements;
		if( targetList != null ) {
			foreach( var v in targetList ) {
				 if( v.dungeon_id == d_id && v.floor_id != REWARD_FLOOR_NO ) {
					retList.Add( v );
				}
			}
			retList.Sort( (ChallengeDungeonFloorElement item1, ChallengeDungeonFloorElement item2) => { return item1.floor_id - item2.floor_id; });
		}
		return retList.ToArray();
	}
}
