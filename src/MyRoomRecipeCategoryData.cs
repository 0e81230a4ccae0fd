using System;
using UnityEngine;


/// <summary>
/// マイルームレシピカテゴリマスタ
/// MyRoomRecipeCategory.dat を読み込み、管理する。
/// </summary>
public class MyRoomRecipeCategoryData : MasterData<MyRoomRecipeCategoryElement>
{
	public MyRoomRecipeCategoryData()
	{
	}

	/// <summary>
	/// データ要素の配列を取得する
	/// </summary>
	/// <value>データ要素の配列</value>
	new public MyRoomRecipeCategoryElement[] elements {
		get { return base.elements; }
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
		base.elements = new MyRoomRecipeCategoryElement[element_count];

		MyRoomRecipeCategoryElement[]	elements = base.elements;
		for( int i = 0; i < element_count; ++i )
		{
			dis.seekElementAt(i);
			elements[i] = new MyRoomRecipeCategoryElement();
			MyRoomRecipeCategoryElement	element = elements[i];
			// ヘッダ　LMT2

			element.id					= dis.readInt();					// ID
			element.name				= dis.readUtf8Len1();				// カテゴリ名
			element.key_item			= dis.readInt();					// キーアイテム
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

			if (1 <= version) {
				element.category	= (MyRoomRecipeCategoryElement.CATEGORY)dis.readByte();		// カテゴリ
			}
		}

#if !ASMO_GA_PLATFORM
		// 英語版対応
		if (StringTable.languageType != StringTable.LanguageType.JAPANESE)
		{
			int	i;
			MyRoomRecipeCategoryElement element;
			string temp;
			for (i = 0; i < element_count; ++i)
			{
				element = elements[i];
				if (StringTable.XlsDataDictionary.TryGetValue("MyRoomRecipeCategory" + string.Format("{0:000000000}", element.id) + "_1", out temp) ||
					StringTable.XlsDataDictionary.TryGetValue("MyRoomRecipeCategory" + element.id + "_1", out temp)) {
					element.name = temp;
				}
			}
		}
#endif

		return;
	}

	/// <summary>
	/// 指定のIDのレシピカテゴリ情報を取得する。
	/// </summary>
	/// <returns>レシピカテゴリ情報。見つからない場合は、nullが返る。</returns>
	/// <param name="id">ID。</param>
	public MyRoomRecipeCategoryElement Find(int id)
	{
		MyRoomRecipeCategoryElement[] elements = this.elements;
		if (elements == null) {
			return null;
		}

		int index = Array.FindIndex(elements, delegate(MyRoomRecipeCategoryElement element) {
			return element.id == id;
		});
		if (0 <= index) {
			return elements[index];
		}

		return null;
	}

	/// <summary>
	/// 条件に合うレシピカテゴリ情報を取得する。
	/// </summary>
	/// <returns>レシピカテゴリ情報の配列。</returns>
	/// <param name="housing_level">ハウジングレベル。</param>
	/// <param name="now_time">現在日時。</param>
	/// <param name="items">所持アイテムリスト。</param>
	/// <param name="category"> 開発対象カテゴリ。</param>
	public MyRoomRecipeCategoryElement[] FindAll(int housing_level, DateTime now_time, int[] items, MyRoomRecipeCategoryElement.CATEGORY category)
	{
		MyRoomRecipeCategoryElement[] elements = this.elements;
		if (elements == null) {
			return new MyRoomRecipeCategoryElement[0];
		}

		MyRoomRecipeCategoryElement[] find_elements = Array.FindAll(elements, delegate(MyRoomRecipeCategoryElement element) {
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
			if (element.key_item != 0) {
				int index = Array.FindIndex(items, delegate(int item) {
					return item == element.key_item;
				});
				if (index < 0) {
					// 該当アイテムを未所有
					return false;
				}
			}
			if (element.category != category) {
				// 開発対象カテゴリが異なる
				return false;
			}

			return true;
		});

		if (find_elements == null) {
			find_elements = new MyRoomRecipeCategoryElement[0];
		}
		
		return find_elements;
	}
}

public class MyRoomRecipeCategoryElement
{
	public enum CATEGORY
	{
		MATERIAL	= 0,		// 材料アイテム
		GOLD		= 1,		// ゴールド
	};

	public int		id;						// ID
	public string		name;					// カテゴリ名
	public int		key_item;				// キーアイテム
	public int		need_housing_level;		// 必要ハウジングレベル
	public Nullable<DateTime>	start_date;		// 公開期間（開始日）
	public Nullable<DateTime>	end_date;		// 公開期間（終了日）
	public CATEGORY	category;				// カテゴリ
}
