/*
 * Parses per-tournament schedules, each holding a wait time and a list of start and end times for
 * its individual games, and finds the schedule for a tournament number.
 */
using System;

//=========================================================================================
/** OfficialPv期間情報格納用のデータEntry
 */
public class OfficialPvTournamentElement
{
	/// 大会開催期間（Dates）
	public struct TournamentDates
	{
		public DateTime start_dates;
		public DateTime end_dates;
	}

    public int tournament_no;
    public int wait_time;
    public int games_num;
    /// <summary>
    /// Starts as an empty array, so a new record has a non-null list before Create sets the parsed
    /// one.
    /// </summary>
    public TournamentDates[] tournament_dates = new TournamentDates[0];

	public OfficialPvTournamentElement() {
		tournament_no = 0;
		wait_time = 0;
		games_num = 0;
	}
}

//=========================================================================================
/** OfficialPv定義用の時間情報データ一式
 */
public class OfficialPvTournamentData : MasterData<OfficialPvTournamentElement>
{
	protected override void Create(FileDataInputStream dis, short version, int element_count) {
		var eles			= new OfficialPvTournamentElement [ element_count ];
		this.elements		= eles;

		for ( int i = 0; i < element_count; i++ ) {
			dis.seekElementAt(i);

			OfficialPvTournamentElement ele	= eles[ i ] = new OfficialPvTournamentElement ();
			// 大会番号
			ele.tournament_no		= dis.readInt ();
			// 大会余裕時間
			ele.wait_time			= dis.readInt ();
			// 大会開始日
			dis.readInt ();
			// 大会終了日
			dis.readInt ();
			// 大会数
			ele.games_num			= dis.readInt ();
			// The two ints read before the count are discarded, and the count then sizes the list
			// of time pairs that follow; each pair is two yyyy/MM/dd-HH:mm strings parsed with the
			// invariant culture.
			ele.tournament_dates	= new OfficialPvTournamentElement.TournamentDates[ ele.games_num ];
			// 大会日
			for ( int j = 0; j < ele.games_num; j++ ) {
				// 大会開催時間(from)
				ele.tournament_dates[ j ].start_dates = DateTime.ParseExact ( dis.readUtf8Len1 (),
                    "yyyy/MM/dd-HH:mm", System.Globalization.CultureInfo.InvariantCulture );
				// 大会開催時間(to)
				ele.tournament_dates[ j ].end_dates = DateTime.ParseExact ( dis.readUtf8Len1 (),
                    "yyyy/MM/dd-HH:mm", System.Globalization.CultureInfo.InvariantCulture );
			}
		}
	}

	/// <summary>
	/// 大会番号で大会時間情報検索
	/// </summary>
	public OfficialPvTournamentElement Find ( int t_no ) {
		var eles = this.elements;
		if ( eles == null ) {
			return null;
		}

		// Scans from the end, so the last record with that number wins.
		for ( int i = eles.Length - 1; 0 <= i; --i ) {
			if ( eles [ i ].tournament_no == t_no ) {
				return eles [ i ];
			}
		}
		return null;
	}
}
