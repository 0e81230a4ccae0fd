/*
 * Holds furniture crafting recipes. Each recipe has a category, a required housing level, an
 * optional key item, four material slots, the produced item, a craft time, a gold cost and
 * experience. Create reads each recipe for the MasterData base. Find looks a recipe up by id, and
 * FindAll filters by category, level, recipes already handed out and the items the player holds.
 * Each element fills its fixed four-slot material array in its constructor, and Create then writes
 * into those slots.
 */
using System;
using UnityEngine;


/// <summary>
/// マイルームレシピマスタ
/// MyRoomRecipe.dat を読み込み、管理する。
/// </summary>
public class MyRoomRecipeData : MasterData<MyRoomRecipeElement>
{
	public MyRoomRecipeData()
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
		this.elements = new MyRoomRecipeElement[element_count];

		MyRoomRecipeElement[]	elements = this.elements;
		for( int i = 0; i < element_count; ++i )
		{
			dis.seekElementAt(i);
			elements[i] = new MyRoomRecipeElement();
			MyRoomRecipeElement	element = elements[i];

			// ヘッダ　LMR3

			element.id					= dis.readInt();					// ID
			element.category			= dis.readInt();					// カテゴリ
			element.need_housing_level	= dis.readInt();					// 必要ハウジングレベル
			element.key_item.item_id	= dis.readInt();					// 必要キーアイテムのアイテム名
			element.key_item.item_amount= dis.readInt();					// 必要キーアイテムの個数
			// Every record is read with exactly kMaxMaterialItemCount id and amount pairs. This
			// relies on the constructor having filled every slot, so material_items[j] is not
			// null.
			for (int j = 0; j < MyRoomRecipeElement.kMaxMaterialItemCount; ++j) {
			element.material_items[j].item_id = dis.readInt();				// 必要材料アイテム(n)のアイテム名
			element.material_items[j].item_amount = dis.readInt();			// 必要材料アイテム(n)の個数
			}
			element.create_item			= dis.readInt();					// 生成する家具 アイテム番号
			// The file stores fractional hours, so 1.5 becomes a TimeSpan of 1 hour 30 minutes.
			element.create_time			= TimeSpan.FromHours(dis.readFloat());		// 生成所要時間
			element.cost				= dis.readInt();					// 生成するのに必要なゴールド
			element.exp					= dis.readInt();					// 生成するのに必要な経験値
		}

		return;
	}

	/// <summary>
	/// 指定のIDのレシピ情報を取得する。
	/// </summary>
	/// <returns>レシピ情報</returns>
	/// <param name="id">ID。</param>
	public MyRoomRecipeElement Find(int id)
	{
		MyRoomRecipeElement[] elements = this.elements;
		if (elements == null) {
			return null;
		}

		int index = Array.FindIndex(elements, delegate(MyRoomRecipeElement element) {
			return element.id == id;
		});
		if (0 <= index) {
			return elements[index];
		}

		return null;
	}

	/// <summary>
	/// マイルームレシピ情報の配列を取得する
	/// </summary>
	/// <returns>マイルームレシピ情報の配列</returns>
	/// <param name="category">カテゴリ</param>
	/// <param name="level">ハウジングレベル</param>
	/// <param name="items">所持アイテム</param>
	/// <param name="delivery_recipes">配布されているレシピ</param>
	public MyRoomRecipeElement[] FindAll(int category, int level, MyRoomRecipeElement.MaterialInfo[] items, int[] delivery_recipes)
	{
		MyRoomRecipeElement[]	elements = this.elements;
		if (elements == null) {
			// Returns null, not an empty array, when nothing is loaded.
			return null;
		}

		return Array.FindAll(elements, delegate(MyRoomRecipeElement element) {
			if (element.category != category) {
				return false;
			}
			if (element.need_housing_level > level) {
				return false;
			}
			// A recipe listed in delivery_recipes passes without any key item check, but only
			// after the category and level checks have passed.
			if (Array.FindIndex(delivery_recipes, delegate(int delivery_recipe) {
				return element.id == delivery_recipe;
			}) >= 0) {
				// レシピが配布済みの場合
				return true;
			}
			// The key item is checked only when its id is nonzero and its amount is at least 1.
			// Then some held entry must have the same id and at least that amount. Example: for
			// key item 500 x2, holding {500,1} fails and {500,3} passes. Material items are not
			// checked here.
			if (element.key_item.item_id != 0 && element.key_item.item_amount >= 1 && Array.FindIndex(items, delegate(MyRoomRecipeElement.MaterialInfo item) {
				return item.item_id == element.key_item.item_id && item.item_amount >= element.key_item.item_amount;
			}) < 0) {
				return false;
			}

			return true;
		} );
	}
}

public class MyRoomRecipeElement
{
	/// <summary>
	/// Fixes both the material array length and the number of id and amount pairs that Create reads
	/// for each record.
	/// </summary>
	public const int	kMaxMaterialItemCount = 4;

	public class MaterialInfo
	{
		public int		item_id;			// 材料アイテムのアイテム名
		public int		item_amount;		// 材料アイテムの数

		public MaterialInfo()
		{}

		public MaterialInfo(int item_id, int item_amount)
		{
			this.item_id = item_id;
			this.item_amount = item_amount;
		}
	}

	public int		id;						// ID
	public int		category;				// カテゴリ
	public int		need_housing_level;		// 必要ハウジングレベル
    /// <summary>
    /// Created here, so Create can assign item_id and item_amount directly.
    /// </summary>
    public MaterialInfo key_item = new MaterialInfo();		// 必要キーアイテムのアイテム名
	public MaterialInfo[] material_items = new MaterialInfo[kMaxMaterialItemCount];		// 必要材料アイテムの情報配列
	public int		create_item;			// 生成する家具
	public TimeSpan	create_time;			// 生成所要時間
	public int		cost;					// 生成に必要なゴールド
	public int		exp;					// 生成するのに必要な経験値

	public MyRoomRecipeElement() : base()
	{
		// Fills every slot, so Create and material_item_count can use the entries without null
		// checks.
		for (int i = 0; i < kMaxMaterialItemCount; ++i) {
			this.material_items[i] = new MaterialInfo();
		}
	}

	// 必要材料アイテムの個数
	public int		material_item_count {
		get {
			int		item_count = 0;
			foreach(MaterialInfo item in this.material_items) {
				// Counts only slots whose id and amount are both positive. For example, slots
				// (10,2), (11,0), (0,3) and (12,1) give a count of 2.
				if (item.item_id > 0 && item.item_amount > 0) {
					++item_count;
				}
			}

			return item_count;
		}
	}

	// 生成する家具の名前
	public string	create_item_name {
		get {
			string name = string.Empty;
			// Falls back to an empty string when the global item table has no entry for
			// create_item.
			ItemElement	element = GlobalResources.GLOBAL_RESOURCES.itemData.find(this.create_item);
			if (element != null) {
				name = element.jpName;
			}

			return name;
		}
	}
}
