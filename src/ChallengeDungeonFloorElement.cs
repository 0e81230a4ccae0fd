/*
 * One dungeon floor row with three destination slots. DestFloor is a struct, so Create writes each
 * slot's fields directly inside the array.
 */
using UnityEngine;


public class ChallengeDungeonFloorElement {
	public int dungeon_id;
	public int floor_id;
	public int field_no;
	public short level;
	public DestFloor[] dest_floors;
	public int limit_time;

//||||||||||||||||||| Type |||||||||||||||||||

	public struct DestFloor {
		public int floor_id;
		public int enable_sec;
	}

	/// <summary>
	/// This allocates exactly three DestFloor entries, and ChallengeDungeonFloorData.Create reads
	/// that many pairs per record.
	/// </summary>
	public	ChallengeDungeonFloorElement()
	{
		dungeon_id = 0;
		floor_id = 0;
		level = 0;
		dest_floors = new DestFloor[3];
	}
}
