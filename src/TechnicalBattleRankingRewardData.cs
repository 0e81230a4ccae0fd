/// <summary>
/// Loads a binary table in which each record holds an id followed by five fixed ranking-reward
/// slots, and finds a record by id. The byte overload is the only public way to load; it clears any
/// earlier table and then reads every slot in order.
/// </summary>
public class TechnicalBattleRankingRewardData {
	public int								element_count;
	public TechnicalBattleRankingRewardElement[]	elements;
	
	public TechnicalBattleRankingRewardData() {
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
	
	/// <summary>
	/// Each record is an int id followed by REWARD_CNT groups of four ints: minimum rank, maximum
	/// rank, item id and item count, so one record reads 21 ints. The header version is read, but
	/// the layout does not depend on it.
	/// </summary>
	private bool create( InputStream ist ) {
		this.dispose();
		
		FileDataInputStream ds = new FileDataInputStream( ist );
		short version;
		ds.readHeader( out version );
		
		element_count = ds.readInt();
		if( element_count > 0 ) {
			elements = new TechnicalBattleRankingRewardElement[element_count];
		}
		
		for( int i = 0; i < element_count; ++i ) {
			ds.seekElementAt( i );
			TechnicalBattleRankingRewardElement element = elements[i] = new TechnicalBattleRankingRewardElement();
			element.id = ds.readInt();
			for (int f = 0; f < TechnicalBattleRankingRewardElement.REWARD_CNT; ++f)
			{
				// Assigning through rewardList[f] writes straight into the array, because an
				// element of a struct array is a variable. The same assignment through a List of
				// structs would not compile.
				element.rewardList[f].minRank = ds.readInt();
				element.rewardList[f].maxRank = ds.readInt();
				element.rewardList[f].itemId = ds.readInt();
				element.rewardList[f].itemCnt = ds.readInt();
			}
		}
		return true;
	}
	
	// idから見つける
	public TechnicalBattleRankingRewardElement find(int id) {
		// Returns the first record with this id, with no locale or date check, or null.
		for (int i = 0; i < element_count; i++) {
			if (id == elements[i].id) {
				return elements[i];
			}
		}
		return null;		
	}
	
	// 終了
	public void dispose() {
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
}


// 要素
public class TechnicalBattleRankingRewardElement {
	public int id;
	/// <summary>
	/// A value type, so changing a copy taken out of rewardList leaves the stored slot unchanged.
	/// </summary>
	public struct RankingReward
	{
		public int minRank;
		public int maxRank;
		public int itemId;
		public int itemCnt;
	}
	public const int REWARD_CNT = 5;
	public RankingReward[] rewardList;

	public TechnicalBattleRankingRewardElement() {
		rewardList = new RankingReward[REWARD_CNT];
	}
}
