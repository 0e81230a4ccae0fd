/*
 * Reads random field monster spawn rules from a stream in a single call. Each rule covers a field
 * number range, up to ten monster numbers and a respawn box between two corner points. From
 * version 1 it also holds a condition state. CreateList builds and returns the whole list, and the
 * stream is used only during the call.
 */
#define JP_VERSION

using System.Collections.Generic;
using UnityEngine;


public class RandomFieldMonster
{
	public int[] mob_noS = new int[10];
	public int mob_noS_num;
	public int field_no_start;		// 抽選開始
	public int field_no_last;		// 抽選終了
	public Vector3 respawn_begin;
	public Vector3 respawn_end;
	public int cond_state;	// 条件状態

	public static List<RandomFieldMonster>	CreateList( InputStream ist)
	{
		List<RandomFieldMonster>	mob_list = new List<RandomFieldMonster>();
		FileDataInputStream	dis	 = new FileDataInputStream( ist );

		// ヘッダ LQRD
		short	version;
		dis.readHeader( out version);

		int	element_count = dis.readInt();

		// Reserves capacity for the full element count in advance, so the Add calls do not grow
		// the list.
		mob_list.Capacity = element_count;

		for( int i = 0; i < element_count; ++i )
		{
			dis.seekElementAt(i);
			RandomFieldMonster	elem = new RandomFieldMonster();

			elem.field_no_start	= dis.readInt();
			elem.field_no_last	= dis.readInt();
			// A zero end means the rule covers one field: a start of 12 with an end of 0 becomes
			// the range 12 to 12.
			if( elem.field_no_last == 0 ) elem.field_no_last = elem.field_no_start;

			elem.mob_noS_num = 0;
			for( int j = 0; j < 10; ++j ){
				elem.mob_noS[ j]= dis.readInt();
				// All ten slots are stored as read, but only positive numbers are counted. For
				// example, {5,0,7,0,…} gives a count of 2, even though the used slots are not
				// contiguous.
				elem.mob_noS_num += elem.mob_noS[ j] > 0 ? 1 : 0;
			}

			elem.respawn_begin.x	= dis.readFloat();
			elem.respawn_begin.y	= dis.readFloat();
			elem.respawn_begin.z	= dis.readFloat();
			elem.respawn_end.x	= dis.readFloat();
			elem.respawn_end.y	= dis.readFloat();
			elem.respawn_end.z	= dis.readFloat();

			/* 0:常時（デフォルト）/1:残り時間30秒以上 */
			if( 1 <= version){
				// In version 0 files cond_state keeps the int default of 0.
				elem.cond_state	= dis.readShortAsInt();
			}

			/* 初期山賊名*/
			if( 2 <= version){
				// This version 2 string is read and its value discarded.
				dis.readUtf8Len1();
			}

			mob_list.Add( elem);
		}
		return mob_list;
	}
}
