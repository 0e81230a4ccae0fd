/*
 * Loads challenge dungeon rows from a versioned master-data stream and finds a row by dungeon id.
 * Each newer format version adds trailing fields to every record, so Create reads a field only
 * when the stream version is at least the version that added it. After reading, non-Japanese
 * languages swap the name and message for localized text.
 */
using UnityEngine;

public class ChallengeDungeonData : MasterData<ChallengeDungeonElement> {

	public ChallengeDungeonData() : base () {
	}

	public new ChallengeDungeonElement[] elements
	{
		get { return base.elements; }
	}

	protected override void Create( FileDataInputStream dis, short version, int element_count )
	{
        ChallengeDungeonElement[] newElements = new ChallengeDungeonElement[ element_count ];
        base.elements = newElements;
		for( int i = 0; i < element_count; i++ ) {
			dis.seekElementAt( i );

            ChallengeDungeonElement element = newElements[ i ] = new ChallengeDungeonElement();
			{
				element.dungeon_id = dis.readInt();
				element.hide = dis.readByte();
				element.start_floor_no = dis.readInt();
                element.dungeon_name = dis.readUtf8Len1 ();
				element.limit_time = dis.readInt();
				element.person_num = dis.readByte();
				element.supposition_level_min = dis.readShort();
				element.supposition_level_max = dis.readShort();
				element.key_item_no = dis.readInt ();
				// A stored 0 maps to Week.None, and 1 to 7 map to Sunday to Saturday.
				element.week = (ChallengeDungeonElement.Week)dis.readByte();
				element.start_time = dis.readUtf8Len1();
				element.end_time = dis.readUtf8Len1();
				element.use_dp = dis.readShort();
				
				// There are always exactly three key dungeon ids per record. They are added to a
				// list that starts empty for each new element.
				for (int k = 0; k < 3; ++k) {
					element.key_dungeon_id.Add(dis.readInt());
				}
				element.open_fee = dis.readInt();
				element.open_fee_scale = dis.readFloat();
                // Below version 1, portal_pop_pos keeps its Vector3 default of (0,0,0).
                if ( 1 <= version ) {
					element.portal_pop_pos = new Vector3(dis.readFloat(), dis.readFloat(), dis.readFloat());
				}
                if ( 2 <= version ) {
					// This version-2 string is read and thrown away, only to keep the stream
					// aligned for the fields after it.
					dis.readUtf8Len1();
				}
                if ( 3 <= version ) {
                    element.pet_box_check = dis.readBool();
                }
                if ( 4 <= version ) {
                    element.start_time_hm = dis.readUtf8Len1 ();
                    element.end_time_hm = dis.readUtf8Len1 ();
                }
                if ( 5 <= version ) {
                    element.portal_effect_not_release = dis.readUtf8Len1 ();
                    element.portal_effect_release = dis.readUtf8Len1 ();
                }
                if ( 6 <= version ) {
                	element.category = (ChallengeDungeonElement.Category)dis.readByte();
		        }
                if ( 7 <= version ) {
                    // Records before version 7 have no show flag and are treated as shown.
                    element.show = dis.readBool();
                } else {//初期設定：表示
                    element.show = true;
                }
		        if (8 <= version)
		        {
		            // This version-8 flag is read only to stay aligned. Its value is ignored.
		            dis.readBool();//キャラ作成時の施設利用制限: 優先度高の為無効
		        }
		        if (9 <= version) {
					element.limit_reincarnation_count_min = dis.readInt();
				}
                if (10 <= version) {
					element.permitLangCSV = dis.readUtf8Len1();
				}
				if (11 <= version) {
					element.dispMessage = dis.readUtf8Len2();
				}
                if (12 <= version) {
                    element.consumeType = (ChallengeDungeonElement.ConsumeType)dis.readByte ();
                }
                if (13 <= version) {
                    element.shop_no = dis.readInt();
                }
		        if (14 <= version)
		        {
		            element.isGuildOnly = dis.readByte() == 1;
		        }

			    // Keys follow "ChallengeDungeon{id}_1" for the name and "_2" for the message. A
			    // missing key keeps the stream value, or leaves dispMessage null before version
			    // 11.
			    if( StringTable.languageType != StringTable.LanguageType.JAPANESE ) {
                    var wkStr = "" ;
                    if( StringTable.XlsDataDictionary.TryGetValue( "ChallengeDungeon" + element.dungeon_id + "_1", out wkStr ) ) {	element.dungeon_name = wkStr;	}
                    if( StringTable.XlsDataDictionary.TryGetValue( "ChallengeDungeon" + element.dungeon_id + "_2", out wkStr ) ) {	element.dispMessage = wkStr;	}
			    }
			}
		}
	}

	/// <summary>
	/// Returns the first row with a matching dungeon_id, or null when nothing is loaded or nothing
	/// matches.
	/// </summary>
	public ChallengeDungeonElement Find(int id)
	{
		ChallengeDungeonElement[] elements = base.elements;	if( elements == null ) {	return null;	}
		
		foreach( var v in elements ) {
			if( v.dungeon_id == id ) {
				return v;
			}
		}
		return null;
	}
}
