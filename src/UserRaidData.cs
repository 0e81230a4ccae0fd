/*
 * Loads a versioned binary table of raid definitions and finds a raid by id. create clears earlier
 * data and reads the header version and the record count. It then reads each record's fixed block
 * of identity, timing, position and reward values, followed by blocks added in later versions,
 * some of which are read only to be skipped. For non-Japanese languages, the raid name is replaced
 * by a translation. The reward info classes are sub-objects that UserRaidElement creates up front,
 * so the reader can write into them and the element's ToString can summarise them.
 */
using UnityEngine;

public class UserRaidData {
	public int						element_count;
	public UserRaidElement[]	elements;
	
	public UserRaidData() {
		element_count = 0;
		elements = null;
	}
	
	// バイナリからの読み込み
	public bool create( byte[] bytes, int size ) {
		ByteArrayInputStream bs = new ByteArrayInputStream( bytes, size );
		if( bs == null ) {
			return false;
		}
		bool ret = create( bs );
		bs = null;
		return ret;
	}

	public bool create( InputStream ist ) {
		dispose();

		FileDataInputStream ds = new FileDataInputStream( ist );
		short version;
		ds.readHeader( out version );

		element_count = ds.readInt();
		if( element_count > 0 ) {
			elements = new UserRaidElement[element_count];
		}
		
		for( int i = 0; i < element_count; i++ ) {
			ds.seekElementAt( i );

			UserRaidElement element = elements[i] = new UserRaidElement();
			// Fields up to ranking_reward4 are present in every version and must be read in
			// exactly this order. Every later block relies on the reader being aligned after them.
			element.raid_id					= ds.readInt();
			element.raid_name				= ds.readUtf8Len1();
			element.field_no				= ds.readInt();
			element.limit_time				= ds.readInt();
			element.reward_time				= ds.readInt();
			element.mob_no					= ds.readInt();
			// portal_pos and reward_pos are Vector3 fields of a class instance, so their x, y and
			// z can be set in place.
			element.portal_pos.x			= ds.readFloat();
			element.portal_pos.y			= ds.readFloat();
			element.portal_pos.z			= ds.readFloat();
			element.reward_pos.x			= ds.readFloat();
			element.reward_pos.y			= ds.readFloat();
			element.reward_pos.z			= ds.readFloat();
			element.total_reward.exp		= ds.readInt();
			element.total_reward.jexp		= ds.readInt();
			element.total_reward.money		= ds.readInt();
			element.ranking_reward1.min_rank= ds.readInt();
			element.ranking_reward1.max_rank= ds.readInt();
			element.ranking_reward1.itemID	= ds.readInt();
			element.ranking_reward1.num		= ds.readInt();
			element.ranking_reward2.min_rank= ds.readInt();
			element.ranking_reward2.max_rank= ds.readInt();
			element.ranking_reward2.itemID	= ds.readInt();
			element.ranking_reward2.num		= ds.readInt();
			element.ranking_reward3.min_rank= ds.readInt();
			element.ranking_reward3.max_rank= ds.readInt();
			element.ranking_reward3.itemID	= ds.readInt();
			element.ranking_reward3.num		= ds.readInt();
			// Only the item id and count are read for the fourth ranking reward, so its min_rank
			// and max_rank remain 0 from its constructor.
			element.ranking_reward4.itemID	= ds.readInt();
			element.ranking_reward4.num		= ds.readInt();
			// The gates are cumulative. For example, a version-5 file reads reward_rot, skips ten
			// ints and reads portal_effect, but does not read mob_no2, mob_no3 or any later block.
			if( version >= 2 ) {
				element.reward_rot			= ds.readFloat();
			}
			if( version >= 3 ) {
				// Discarded values are still read so that the following fields start in the right
				// place.
				ds.readInt();	// total_mob_start
				ds.readInt();	// total_mob_mid
				ds.readInt();	// total_mob_end
				ds.readInt();	// event_mob_start
				ds.readInt();	// event_mob_mid
				ds.readInt();	// event_mob_end
				ds.readInt();	// penalty
				ds.readInt();	// reward
			}
			if( version >= 4 ) {
				ds.readInt();	// minimap_mob_max
				ds.readInt();	// apperance_mob_max
			}
			if( version >= 5 ) {
				element.portal_effect			= ds.readUtf8Len1();
			}
			if( version >= 6 ) {
				element.mob_no2					= ds.readInt();
				element.mob_no3					= ds.readInt();
			}
			if( version >= 7 ) {
				// This version-7 block is read and dropped in full: 18 ints and 2 floats, with the
				// floats in the 13th and 15th positions. Reading a float as an int or skipping one
				// would shift the version-8 rewards.
				ds.readInt();	// render_scale_id
				ds.readInt();	// agree_button_x_pos
				ds.readInt();	// agree_button_y_pos
				ds.readInt();	// agree_button_width
				ds.readInt();	// agree_button_height
				ds.readInt();	// disagree_button_x_pos
				ds.readInt();	// disagree_button_y_pos
				ds.readInt();	// disagree_button_width
				ds.readInt();	// disagree_button_height
				ds.readInt();	// plate_width
				ds.readInt();	// plate_height
				ds.readInt();	// banner_effect_id
				ds.readFloat();	// banner_effect_height
				ds.readInt();	// skit_id
				ds.readFloat();	// plate_close_time
				ds.readInt();	// tutorial_mob_id
				ds.readInt();	// tutorial_kozoinfo_id
				ds.readInt();	// show_various_name
				ds.readInt();	// scale_adjust
				ds.readInt();	// mob_appear_delay_sec
			}
			if( version >= 8 ) {
				// Files before version 8 leave use_chr_reward at its constructor zeros.
				element.use_chr_reward.exp		= ds.readInt();
				element.use_chr_reward.jexp		= ds.readInt();
				element.use_chr_reward.money	= ds.readInt();
				element.use_chr_reward.itemID	= ds.readInt();
				element.use_chr_reward.num		= ds.readInt();
			}

			if( StringTable.languageType != StringTable.LanguageType.JAPANESE ) {
				string raid_name;
				// The key is UserRaids{raid_id}_1, so raid 7 uses UserRaids7_1. A missing key
				// keeps the name read from the binary.
				if( StringTable.XlsDataDictionary.TryGetValue( "UserRaids" + element.raid_id + "_1", out raid_name ) ) {
						element.raid_name = raid_name;
				}
			}
		}
		return true;
	}

	public void dispose() {
		// Clears each slot and then the array, and resets the count. Does nothing when no array is
		// held.
		if( elements != null ) {
			for( int i = 0; i < element_count; i++ ) {
				if( elements[i] != null ) {
					elements[i] = null;
				}
			}
			elements = null;
			element_count = 0;
		}
	}

	public UserRaidElement find( int _raid_id ) {
		// Ids of zero or below return null without scanning, so they never match, even if a record
		// stores such an id.
		if( _raid_id <= 0 ) {
			return null;
		}

		// Otherwise returns the first record with the id, or null.
		for( int i = 0; i < element_count; i++ ) {
			if( elements[i].raid_id == _raid_id ) {
				return elements[i];
			}
		}

		return null;
	}

}


// 共通報酬
public class UserRaidTotalRewardInfo {
	public int			exp;
	public int			jexp;
	public int			money;
	public UserRaidTotalRewardInfo() {
		exp	  = 0;
		jexp  = 0;
		money = 0;
	}
	public override string ToString() {
		// For example, exp 100, jexp 20 and money 5 give "100:20:5".
		return string.Format("{0}:{1}:{2}", exp, jexp, money);
	}
}

// ランキング報酬
public class UserRaidRankingRewardInfo {
	public int			min_rank;
	public int			max_rank;
	public int			itemID;
	public int			num;
	public UserRaidRankingRewardInfo() {
		min_rank = 0;
		max_rank = 0;
		itemID   = 0;
		num      = 0;
	}
	public override string ToString() {
		// For example, ranks 1 to 3, item 500 and count 2 give "1-3:500x2".
		return string.Format("{0}-{1}:{2}x{3}",min_rank,max_rank, itemID, num);
	}
}

// 特典
public class UserRaidUseCharaRewardInfo {
    public int			exp;
    public int			jexp;
    public int			money;
    public int			itemID;
    public int			num;
    public UserRaidUseCharaRewardInfo() {
        exp   = 0;
        jexp  = 0;
        money = 0;
        itemID = 0;
        num = 0;
    }
    public override string ToString() {
        // Colons separate the first four values, and the count follows an asterisk; for example,
        // item 500 with count 1 and no other rewards gives "0:0:0:500*1".
        return string.Format("{0}:{1}:{2}:{3}*{4}", exp, jexp, money, itemID, num);
    }
}


// 要素
public class UserRaidElement {
	public int									raid_id;
	public string								raid_name;
	public int									field_no;
	public int									limit_time;
	public int									reward_time;
	public int									mob_no;
	public int    								mob_no2;
	public int    								mob_no3;
	public Vector3								portal_pos;
	public Vector3								reward_pos;
	public float								reward_rot;
	public UserRaidTotalRewardInfo				total_reward;
	public UserRaidRankingRewardInfo			ranking_reward1;
	public UserRaidRankingRewardInfo			ranking_reward2;
	public UserRaidRankingRewardInfo			ranking_reward3;
	public UserRaidRankingRewardInfo			ranking_reward4;
	public string					portal_effect;
	public UserRaidUseCharaRewardInfo			use_chr_reward;
	/// <summary>
	/// Every reward sub-object is created here, so create and ToString can use them without null
	/// checks.
	/// </summary>
	public UserRaidElement() {
		raid_id				= 0;
		field_no			= 0;
		limit_time			= 0;
		reward_time			= 0;
		mob_no				= 0;
		mob_no2				= 0;
		mob_no3				= 0;
		portal_pos			= new Vector3(0,0,0);
		reward_pos			= new Vector3(0,0,0);
		reward_rot			= 0;
		total_reward		= new UserRaidTotalRewardInfo();
		ranking_reward1		= new UserRaidRankingRewardInfo();
		ranking_reward2		= new UserRaidRankingRewardInfo();
		ranking_reward3		= new UserRaidRankingRewardInfo();
		ranking_reward4		= new UserRaidRankingRewardInfo();
		portal_effect		= string.Empty;
		use_chr_reward		= new UserRaidUseCharaRewardInfo();
	}
	public override string ToString() {
		// Placeholders select arguments by position, not by their order in the text. reward_rot is
		// {12}, portal_effect {13}, mob_no2 and mob_no3 are {14} and {15} under mob_no labels, and
		// use_chr_reward is {16}. A new field needs a new argument at the end of the list and its
		// own index, starting at {17}.
		return string.Format("id:{0} field_no:{1} limit_time:{2} reward_time:{3} mob_no:{4} mob_no:{14} mob_no:{15}\nportal_pos:{5} reward_pos:{6} reward_rot:{12} total_reward:[{7}]\nranking_reward1:[{8}] ranking_reward2:[{9}]\nranking_reward3:[{10}] ranking_reward4:[{11}]\nportal_effect:{13}\nuse_chr_reward:[{16}]\n",
							   raid_id,
							   field_no,
							   limit_time,
							   reward_time,
							   mob_no,
							   portal_pos,
							   reward_pos,
							   total_reward.ToString(),
							   ranking_reward1.ToString(),
							   ranking_reward2.ToString(),
							   ranking_reward3.ToString(),
							   ranking_reward4.ToString(),
							   reward_rot, 
							   portal_effect,
							   mob_no2,
							   mob_no3,
							   use_chr_reward.ToString()
							  );
	}


}
