using System;
using UnityEngine;


/// <summary>
/// マイルームショップ品用アイテムカテゴリマスタ
/// MyRoomShopItemCategory.dat を読み込み、管理する。
/// </summary>
public class MyRoomShopItemCategoryData : MasterData<MyRoomShopItemCategoryElement>
{
	public MyRoomShopItemCategoryData()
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
	protected override void Create( FileDataInputStream dis, short version, int element_count)
	{
		this.elements = new MyRoomShopItemCategoryElement[element_count];

		MyRoomShopItemCategoryElement[]	elements = this.elements;
		for( int i = 0; i < element_count; ++i )
		{
			dis.seekElementAt(i);
			elements[i] = new MyRoomShopItemCategoryElement();
			MyRoomShopItemCategoryElement	element = elements[i];
			// ヘッダ　RMRC2

			element.id					= dis.readInt();					// ID
			element.name				= dis.readUtf8Len1();				// カテゴリ名
			element.need_housing_level	= dis.readInt();					// 必要ハウジングレベル
			DateTime temp_date = DateTime.Now;
			string date_string = dis.readUtf8Len1();
			if (!string.IsNullOrEmpty(date_string) && DateTime.TryParseExact(date_string, "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out temp_date)) {
				element.start_date = temp_date;					// 公開期間（開始日）
			}
			else {
				// 日付の変換失敗
			}
			date_string = dis.readUtf8Len1();
			if (!string.IsNullOrEmpty(date_string) && DateTime.TryParseExact(date_string, "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out temp_date)) {
				element.end_date = temp_date;					// 公開期間（終了日）
			}
			else {
				// 日付の変換失敗
			}
		}

#if !ASMO_GA_PLATFORM
		// 英語版対応
		if (StringTable.languageType != StringTable.LanguageType.JAPANESE)
		{
			int	i;
			MyRoomShopItemCategoryElement element;
			string temp;
			for (i = 0; i < element_count; ++i)
			{
				element = elements[i];
				if (StringTable.XlsDataDictionary.TryGetValue("MyRoomShopItemCategory" + string.Format("{0:000000000}", element.id) + "_1", out temp) ||
					StringTable.XlsDataDictionary.TryGetValue("MyRoomShopItemCategory" + element.id + "_1", out temp)) {
					element.name = temp;
				}
			}
		}
#endif

		return;
	}

	/// <summary>
	/// 指定のIDのショップ品用アイテムカテゴリ情報を取得する。
	/// </summary>
	/// <returns>ショップ品用アイテムカテゴリ情報</returns>
	/// <param name="id">ID。</param>
	public MyRoomShopItemCategoryElement Find(int id)
	{
		MyRoomShopItemCategoryElement[] elements = this.elements;
		if (elements == null) {
			return null;
		}

		int index = Array.FindIndex(elements, delegate(MyRoomShopItemCategoryElement element) {
			return element.id == id;
		});
		if (0 <= index) {
			return elements[index];
		}

		return null;
	}

	/// <summary>
	/// マイルームショップ品用アイテムカテゴリ情報の配列を取得する
	/// </summary>
	/// <returns>ショップ品用アイテムカテゴリ情報の配列</returns>
	/// <param name="housing_level">ハウジングレベル</param>
	/// <param name="now_time">現在時刻</param>
	public MyRoomShopItemCategoryElement[] FindAll(int housing_level, DateTime now_time)
	{
		MyRoomShopItemCategoryElement[] elements = this.elements;
		if (elements == null) {
			return new MyRoomShopItemCategoryElement[0];
		}

		MyRoomShopItemCategoryElement[]	find_elements = Array.FindAll(elements, delegate(MyRoomShopItemCategoryElement element) {
			if (element.need_housing_level > housing_level) {
				// 要ハウジングレベルに達していない
				return false;
			}
			if (element.start_date.HasValue && element.start_date.Value > now_time) {
				// 公開期間前
				return false;
			}
			if (element.end_date.HasValue && element.end_date.Value < now_time.Date) {
				// 公開期間終了
				return false;
			}

			return true;
		});

		if (find_elements == null) {
			find_elements = new MyRoomShopItemCategoryElement[0];
		}

		return find_elements;
	}
}
