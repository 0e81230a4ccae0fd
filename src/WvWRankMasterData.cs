/*
 * Loads the WvW rank table from a versioned binary master file, sorts it by rank id and answers
 * rank lookups. create reads six counters per record, then the display name (version 2) and the
 * prerequisite rank id (version 3). For non-Japanese languages it replaces the name with
 * translated text. After the sort the lowest rank id sits at index 0 and acts as the default rank
 * that DefaultElement, IsDefault and GetElementsExceptDetault use. GetNextRank walks prerequisites
 * forward from a given rank.
 */
using System;

/// <summary>
/// WvWランク情報
/// </summary>
public class WvWRankData
{
	/// <summary>
	/// UI上で表示するランクテーブル
	/// </summary>
	public enum RankTable
	{
		/// <summary>
		/// Numbering starts at 1, so Nothing is 1 and Ultimater is 6.
		/// </summary>
		Nothing = 1,		//一般人
		Adventurer,			//冒険家
		Researcher,			//研究者
		Knight,				//騎士
		Commander,			//指揮官
		Ultimater,			//内なる神
	}

	private int		element_count;
	private WvWRankElement[]	elements;

	public WvWRankData()
	{
		element_count	= 0;
		elements		= null;
	}

	public int ElementCount { get { return element_count; } }
	public WvWRankElement[] Elements { get { return elements; } }
	public bool Empty { get { return Elements == null || Elements.Length <= 0; } }

	public WvWRankElement DefaultElement
	{
		get
		{
			if (Empty) { return null; }
			//ランクにはデフォルトのものが存在しており、テーブルの先頭に存在しなければならない☆
			return Elements[0];
		}
	}

	public bool create( byte[] bytes, int size )
	{
		ByteArrayInputStream bis = new ByteArrayInputStream( bytes, size );
		if( bis == null ) { return false; }
		bool result = create( bis );			//読み込み
		bis = null;
		return result;
	}

	public bool create( InputStream ist )
	{
		dispose();

		FileDataInputStream dis = new FileDataInputStream( ist );
		short ver;
		dis.readHeader( out ver );				//header確認

		element_count = dis.readInt();
		if( element_count > 0 ) { elements = new WvWRankElement[element_count]; }

		// The sort runs only after every record is read, so index j here follows file order, not
		// rank order.
		for( int j = 0; j < element_count; j++ )
		{
			dis.seekElementAt( j );

			WvWRankElement ele;
			// Arguments are evaluated left to right, so the six ints map in file order to rank id,
			// player defeats, obelisks, cores, play time and crystals.
			ele = new WvWRankElement(dis.readInt(), dis.readInt(), dis.readInt(), dis.readInt(), dis.readInt(), dis.readInt());
			if (2 <= ver) { ele.Name = dis.readUtf8Len1(); }
			if (3 <= ver) { ele.RankCondition = dis.readInt(); }
			// 言語対応 ////////////////////////////////////////////////////////////////////////////
			string val;
			// The key uses the rank id, e.g. rank 3 looks up "WvWRank3_1"; without a match the
			// file name stays, or null before version 2.
			if(StringTable.languageType != StringTable.LanguageType.JAPANESE && StringTable.XlsDataDictionary.TryGetValue("WvWRank" + ele.RankId + "_1", out val))
			{
				ele.Name = val;
			}
			////////////////////////////////////////////////////////////////////////////////////////
			elements[j] = ele;
		}

		//Rankのid順に並び替える☆
		if( elements != null ) { Array.Sort(elements, (p, q) => p.RankId - q.RankId); }

		return true;
	}

	public void dispose()
	{
		if( elements != null )
		{
			for( int j = 0; j < element_count; j++ )
			{
				if( elements[j] != null ) { elements[j] = null; }
			}
			elements = null;
			element_count = 0;
		}
	}

	/// <summary>
	/// Find
	/// </summary>
	/// <param name="rank_id"></param>
	/// <returns></returns>
	public WvWRankElement GetOrDefault(int rank_id)
	{
		if( Empty ) { return DefaultElement; }

		// On a loaded table an unknown id gives null from Array.Find, not the default; only an
		// empty table takes the branch above, where DefaultElement is itself null. IsExist relies
		// on this null result.
		return Array.Find(Elements,ele=>ele.RankId == rank_id);
	}

	/// <summary>
	/// 指定したIDのランクが存在するか？
	/// </summary>
	/// <param name="rank_id"></param>
	/// <returns></returns>
	public bool IsExist(int rank_id) { return GetOrDefault(rank_id) != null; }

	/// <summary>
	/// リスト内のデフォルトのランクか？
	/// </summary>
	/// <param name="rank_id"></param>
	/// <returns></returns>
	public bool IsDefault(int rank_id) { return DefaultElement != null && rank_id == DefaultElement.RankId; }
	public bool IsDefault(WvWRankElement ele) { return DefaultElement != null && ele.RankId == DefaultElement.RankId; }

	public WvWRankElement[] GetElementsExceptDetault()
	{
		if( Empty ) { return new WvWRankElement[0]; }
		// Filters by RankId, so any record sharing the default's id is left out as well.
		return Array.FindAll(elements, element => IsDefault(element) == false);
	}

	/// <summary>
	/// 自分に依存している次のランクのIDを取得する。
	/// ※続くランクが複数ある場合は一個だけ
	/// </summary>
	/// <param name="rank_id"></param>
	/// <returns></returns>
	public int GetNextRank(int rank_id)
	{
		// Returns the first rank in rank id order whose prerequisite is rank_id, or -1 when none
		// exists; e.g. ranks 1 (condition 0), 2 (condition 1) and 3 (condition 2) give
		// GetNextRank(1) = 2 and GetNextRank(3) = -1.
		if( Empty ) { return -1; }
		foreach (var ele in elements)
		{
			if (ele.RankCondition == rank_id)
			{
				return ele.RankId;
			}
		}
		return -1;
	}
}

/// <summary>
/// ランク要素
/// </summary>
public class WvWRankElement
{
	private int		rank_id;					//Rank id
	private int		defeat_player_count;		//プレイヤー討伐数
	private int		destroy_obelisk_count;		//オベリスク破壊数
	private int		destroy_core_count;			//コア破壊数
	private int		play_time;					//プレイ時間
	private int		cost_crystal;				//使用クリスタル
	private string	name;						//表示テキスト
	private int		rank_condition;				//フラグが立つ、ランクを起動する条件になるランク_id(なければ0)

	public WvWRankElement(int rank_id, int defeat_player_count, int destroy_obelisk_count, int destroy_core_count, int play_time, int cost_crystal)
	{
		this.rank_id = rank_id;
		this.defeat_player_count = defeat_player_count;
		this.destroy_obelisk_count = destroy_obelisk_count;
		this.destroy_core_count = destroy_core_count;
		this.play_time = play_time;
		this.cost_crystal = cost_crystal;
	}

	public int RankId { get{ return rank_id; } }
	public int DefeatPlayerCount { get { return defeat_player_count; } }
	public int DestroyObeliskCount { get { return destroy_obelisk_count; } }
	public int DestroyCoreCount { get { return destroy_core_count; } }
	public int PlayTime { get { return play_time; } }
	public int CostCrystal { get { return cost_crystal; } }
	/// <summary>
	/// 出力用の名前
	/// </summary>
	public string Name { get{ return name; } set{ name = value; } }
	public int RankCondition { get { return rank_condition; } set { rank_condition = value; } }
}
