/*
 * Holds model room entries: a field number, a shop product id and an optional availability window
 * parsed from two text dates. Create reads these for the MasterData base. An empty or unparsable
 * date leaves its bound null, which FindAll treats as open-ended. GetACShopProductID returns the
 * product id of the first entry for a field, or 0. FindAll returns the entries whose window
 * contains a given time.
 */
using System;
using UnityEngine;


/// <summary>
/// マイルームモデルルームマスタ
/// MyRoomModelRoom.dat を読み込み、管理する。
/// </summary>
public class MyRoomModelRoomData : MasterData<MyRoomModelRoomElement>
{
	public MyRoomModelRoomData()
	{
	}

	/// <summary>
	/// マスタ作成基底クラスのデフォルトメソッドをオーバーライド実装。
	/// インスタンス化されているインターフェースの実装メソッドを呼び出して
	/// マスタを作成する。
	/// </summary>
	/// <param name="dis">Dis.</param>
	/// <param name="version">Version.</param>
	/// <param name="element_count">Element count.</param>
	protected override void Create(FileDataInputStream dis, short version, int element_count)
	{
		this.elements = new MyRoomModelRoomElement[element_count];

		MyRoomModelRoomElement[] elements = this.elements;
		for (int i = 0; i < element_count; ++i)
		{
			dis.seekElementAt(i);
			this.elements[i] = new MyRoomModelRoomElement();
			MyRoomModelRoomElement element = elements[i];
			// ヘッダ　RMMR4

			element.field_no = dis.readInt();						// フィールド番号
			element.acshop_product_id = dis.readInt();				// 課金ショップ商品ID
			string date_string = dis.readUtf8Len1();
			if (!string.IsNullOrEmpty(date_string)) {
				// The initial value is never used: only a successful parse assigns
				// start_date_time, and a failure leaves it null.
				DateTime start_date_time = DateTime.Now;
				// TryParse reads the date the same way whatever the device's locale.
				if (DateTime.TryParse(date_string, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out start_date_time)) {
					element.start_date_time = start_date_time;
				}
				else {
					// 日付の変換失敗
				}
			}
			// The end date follows the same rules, and a failed parse leaves end_date_time null
			// instead of throwing.
			date_string = dis.readUtf8Len1();
			if (!string.IsNullOrEmpty(date_string)) {
				DateTime end_date_time = DateTime.Now;
				if (DateTime.TryParse(date_string, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out end_date_time)) {
					element.end_date_time = end_date_time;
				}
				else {
					// 日付の変換失敗
				}
			}
		}

		return;
	}

	/// <summary>
	/// 指定したフィールド番号のプロダクトIDを取得する。
	/// </summary>
	/// <returns>プロダクトID</returns>
	/// <param name="field_no">フィールドの番号</param>
	public int GetACShopProductID(int field_no) {
		MyRoomModelRoomElement[] elements = this.elements;
		if (elements == null) {
			return 0;
		}

		foreach (MyRoomModelRoomElement element in elements) {
			// The first entry for the field wins. A missing field and a product id of 0 both
			// return 0.
			if (element.field_no == field_no) {
				return element.acshop_product_id;
			}
		}

		return 0;
	}

	/// <summary>
	/// 指定の日付で選択可能なモデルルーム情報を取得する。
	/// </summary>
	/// <returns>選択可能なモデルルーム情報の配列。</returns>
	/// <param name="now_time">現在日時</param>
	public MyRoomModelRoomElement[]	FindAll( DateTime now_time )
	{
		// モデルルーム情報を検索する。
		MyRoomModelRoomElement[]	model_room_elements = this.elements;
		if (model_room_elements == null) {
			// Returns an empty array, not null, when nothing is loaded.
			return new MyRoomModelRoomElement[0];
		}

		return Array.FindAll( model_room_elements, delegate(MyRoomModelRoomElement element) {
			// Both bounds are inclusive. Example: with a start of 10:00 and an end of 18:00, a
			// now_time of 09:59 is rejected, 10:00 and 18:00 pass, and 18:01 is rejected. The
			// comparison uses the full date and time, not just the day.
			if (element.start_date_time.HasValue && element.start_date_time.Value > now_time) {
				// 公開期間前
				return false;
			}
			if (element.end_date_time.HasValue && element.end_date_time.Value < now_time) {
				// 公開期間終了
				return false;
			}

			return true;
		});
	}
}

public class MyRoomModelRoomElement
{
	public int		field_no;				// フィールド番号
	public int      acshop_product_id;			// ACショップ商品ID
	public Nullable<DateTime>	start_date_time;		// 公開開始日時
	public Nullable<DateTime>	end_date_time;			// 公開終了日時
}
