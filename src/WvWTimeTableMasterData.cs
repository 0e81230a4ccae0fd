/*
 * Loads the WvW schedule table from a versioned binary master file and answers which session is
 * running, or comes next, at a given time. Each record stores start and end as separate int dates
 * and hhmm times. The element combines them into yyyyMMddHHmm strings and parses those into
 * DateTime values on every access. FindPeriod and FindPeriodNext use those parsed times, while
 * Find matches by id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PluginsOnly;

public class WvWTimeTableData
{
	public int		element_count;
	public WvWTimeTableElement[]	elements;

	public WvWTimeTableData()
	{
		element_count	= 0;
		elements		= null;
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
		if( element_count > 0 ) { elements = new WvWTimeTableElement[element_count]; }

		for( int j = 0; j < element_count; j++ )
		{
			dis.seekElementAt( j );
			var ele = this.elements[j] = new WvWTimeTableElement();

			ele.id				= dis.readInt();
			ele.startDate       = dis.readInt();
			ele.endDate         = dis.readInt();
			if (1 <= ver)
			{
				ele.startTime = dis.readInt();
				ele.endTime = dis.readInt();
			}
			else
			{
				// Version 0 files have no times, so each period runs from midnight of its start
				// date to midnight of its end date.
				ele.startTime = 0;
				ele.endTime = 0;
			}
		}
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
	/// IDから検索
	/// </summary>
	/// <param name="id"></param>
	/// <returns></returns>
	public WvWTimeTableElement Find(int id)
	{
		if( elements == null ) { return null; }
		return elements.Find(ele => ele.id == id);
	}

	/// <summary>
	/// 指定した時刻に開催中の要素を返す
	/// </summary>
	/// <param name="date"></param>
	/// <returns></returns>
	public WvWTimeTableElement FindPeriod(DateTime date)
	{
		if( elements == null ) { return null; }
		return elements.Find(ele => ele.CheckPeriodNow(date));
	}

	/// <summary>
	/// 指定した時刻から参照して、次の開催要素を返す
	/// </summary>
	/// <param name="date"></param>
	/// <returns></returns>
	public WvWTimeTableElement FindPeriodNext(DateTime date)
	{
		if( elements == null ) { return null; }
		var sorted = new List<WvWTimeTableElement>(elements);
		// Sorts a copy latest start first, so FindLast picks the earliest start after date; e.g.
		// starts at hours 10, 20 and 30 with date at 15 sort as 30, 20, 10 and yield 20. The
		// result is null when nothing starts later.
		sorted.Sort((ele, ele2) => DateTime.Compare(ele2.StartDate, ele.StartDate));
		return sorted.FindLast(ele => ele.StartDate > date);
	}
}

/// <summary>
/// WvW開催スケジュールテーブル要素
/// </summary>
public class WvWTimeTableElement
{
	public int		id;							//タイムテーブルID
	/// <summary>
	/// Date and time combine as startDate × 10000 + startTime, so a time of 930 becomes the
	/// trailing digits 0930 of the yyyyMMddHHmm string. ParseExact throws a FormatException if the
	/// result is not a valid date and time.
	/// </summary>
	public int      startDate;                  //開催開始時刻(int,yyyymmdd)
	public int      endDate;                    //終了時刻(int,yyyymmdd)
	public int      startTime;                  //開催開始時刻(int,hhmm)
	public int      endTime;                    //終了時刻(int,hhmm)

	public WvWTimeTableElement()
	{
	}

	/// <summary>
	/// WvWが開催される期間の開始時刻
	/// </summary>
	public DateTime StartDate { get { return DateTime.ParseExact(StartDateString, "yyyyMMddHHmm", System.Globalization.CultureInfo.InvariantCulture); } }

	/// <summary>
	/// WvWが開催される期間の終了時刻
	/// </summary>
	public DateTime EndDate   { get { return DateTime.ParseExact(EndDateString, "yyyyMMddHHmm", System.Globalization.CultureInfo.InvariantCulture); } }

	/// <summary>
	/// 書式をyyyyMMddHHmmに適用した開始日時
	/// </summary>
	public string StartDateString { get { return (startDate * 10000L + startTime).ToString(); } }

	/// <summary>
	/// 書式をyyyyMMddHHmmに適用した終了日時
	/// </summary>
	public string EndDateString { get { return (endDate * 10000L + endTime).ToString(); } }

	/// <summary>
	/// 指定した時刻がWvWが開催される日時にあるか
	/// </summary>
	/// <param name="date"></param>
	/// <returns></returns>
	public bool CheckPeriodNow(DateTime date)
	{
		// Both bounds are exclusive, so a time exactly at the start or end is not inside the
		// period.
		return date < EndDate && date > StartDate;
	}
}
