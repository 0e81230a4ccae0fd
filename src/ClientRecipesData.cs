/*
 * Loads the recipe master table from a versioned binary stream into ClientRecipesElement rows,
 * then looks recipes up by recipe number or by the first material of evolution recipes. Create
 * reads each element's fields in a fixed order, and each newer version adds its fields after the
 * older ones, so the read order must match the file layout exactly. While loading, it swaps in
 * translated names for non-Japanese languages. It also sorts each recipe's category name into one
 * of two de-duplicated lists, depending on whether the recipe needs a skill. Dispose clears those
 * lists after the base data is released.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ClientRecipesData : MasterData<ClientRecipesElement>
{
	// 職人カテゴリー リスト
	public List<string> npc_category_name_list;
	// スキルカテゴリー リスト
	public List<string> skill_category_name_list;

	protected override void Create(FileDataInputStream dis, short version, int element_count)
	{
		ClientRecipesElement[] _elems = new ClientRecipesElement[element_count];
		base.elements = _elems;

		// Both lists are created anew on every load; without this, categories from an earlier load
		// would remain.
		npc_category_name_list = new List<string>();
		skill_category_name_list = new List<string>();

		for(int i = 0;i < element_count;i++)
		{
			dis.seekElementAt(i);
			
			_elems[i] = new ClientRecipesElement();

			_elems[i].recipe_no = dis.readInt();
			_elems[i].recipe_name = dis.readUtf8Len1();
			_elems[i].recipe_description = dis.readUtf8Len1();
			_elems[i].usable_skill = dis.readInt();

			// The loop count comes from the array size set in the ClientRecipesElement
			// constructor, so every row reads exactly that many material slots. Each slot is
			// written in place, because elements of a struct array are changed directly rather
			// than copied.
			for (int j = 0; j < _elems[i].createMaterialInfos.Length; ++j)
			{
				_elems[i].createMaterialInfos[j].item_no = dis.readInt();
				_elems[i].createMaterialInfos[j].need_count = dis.readByte();
			}
			
			for (int j = 0; j < _elems[i].createProductInfos.Length; ++j)
			{
				_elems[i].createProductInfos[j].item_no = dis.readInt();
				_elems[i].createProductInfos[j].min_num = dis.readByte();
				_elems[i].createProductInfos[j].max_num = dis.readByte();
				_elems[i].createProductInfos[j].probability = dis.readFloat();
			}

			_elems[i].success_effect_id = dis.readUtf8Len1();
			_elems[i].success_effect_start_time = dis.readFloat();
			_elems[i].success_effect_disp_time = dis.readFloat();
			_elems[i].success_sound_id = dis.readUtf8Len1();
			_elems[i].success_sound_start_time = dis.readFloat();

			_elems[i].failue_effect_id = dis.readUtf8Len1();
			_elems[i].failue_effect_start_time = dis.readFloat();
			_elems[i].failue_effect_disp_time = dis.readFloat();
			_elems[i].failue_sound_id = dis.readUtf8Len1();
			_elems[i].failue_sound_start_time = dis.readFloat();
			
			//バージョン2以上用
			if(version >= 2)
			{
			// From version 2, the material item levels come in a second pass after the key
			// material rather than inside the first material loop, so they must be read here in
			// the same slot order.
			_elems[i].category_name = dis.readUtf8Len1();
			_elems[i].key_material_info.item_no = dis.readInt();
			_elems[i].key_material_info.need_count = dis.readByte();
			_elems[i].key_material_info.item_level = dis.readByte();
			
			for (int j = 0; j < _elems[i].createMaterialInfos.Length; ++j)
			{
					_elems[i].createMaterialInfos[j].item_level= dis.readByte();
				}
				_elems[i].create_cost = dis.readInt();
			}

			//バージョン3以上用
			if(version >= 3)
			{
				_elems[i].hide = dis.readByte();
			}
			
			//バージョン4以上用
			if(version >= 4)
			{
				_elems[i].shop_no = dis.readInt();
			}
			
			//バージョン5以上用
			if(version >= 5)
			{
				_elems[i].recipeType = (ClientRecipesElement.RecipeType)dis.readByte();
			}
			
			
			//バージョン6以上用
			if(version >= 6)
			{
				_elems[i].releas_level_min = dis.readShort();
				_elems[i].releas_level_max = dis.readShort();
			}
			
			//バージョン7以上用
			if(version >= 7)
			{
				_elems[i].taking = dis.readByteAsBool();
			}
			if(version >= 8)
			{
				_elems[i].permitLangCSV = dis.readUtf8Len1();
			}
			
			//バージョン9以上用
			if(version >= 9)
			{
				// These defaults give an unbounded availability window, and an empty string from
				// the stream leaves that bound unbounded.
				_elems[i].startPeriod = new DateTime(1,1,1,0,0,0);
				_elems[i].endPeriod = new DateTime(9999,12,31,23,59,59);
				string _dateStr = dis.readUtf8Len1();
				if(_dateStr != string.Empty)
				{
					// The exact format with the invariant culture rejects any other layout, such
					// as a date without seconds; on failure the start falls back to the earliest
					// DateTime.
					if(!DateTime.TryParseExact(_dateStr , 
					                           "yyyy/MM/dd HH:mm:ss" , 
					                           System.Globalization.CultureInfo.InvariantCulture , 
					                           System.Globalization.DateTimeStyles.None , 
					                           out _elems[i].startPeriod))
					{
						_elems[i].startPeriod = new DateTime(1,1,1,0,0,0);
					}
				}
				_dateStr = dis.readUtf8Len1();
				if(_dateStr != string.Empty)
				{
					if(!DateTime.TryParseExact(_dateStr , 
					                           "yyyy/MM/dd HH:mm:ss" , 
					                           System.Globalization.CultureInfo.InvariantCulture , 
					                           System.Globalization.DateTimeStyles.None , 
					                           out _elems[i].endPeriod))
					{
						_elems[i].endPeriod = new DateTime(1,1,1,0,0,0);
					}
				}
			}
			
			//バージョン10以上用
			if(version >= 10)
			{
				_elems[i].is_origin_check = dis.readByteAsBool();
			}

            //言語によっては多言語テーブルを使う
            if (StringTable.languageType != StringTable.LanguageType.JAPANESE)
            {
                // Keys join the recipe number with a suffix: recipe 12 looks up Recipes12_1 for
                // the category name and Recipes12_2 for the recipe name. A missing key keeps the
                // value read from the stream.
                string xlsDataStr;
                if (StringTable.XlsDataDictionary.TryGetValue("Recipes" + _elems[i].recipe_no.ToString() + "_1", out xlsDataStr))
                {
                    _elems[i].category_name = xlsDataStr;
                }
                if (StringTable.XlsDataDictionary.TryGetValue("Recipes" + _elems[i].recipe_no.ToString() + "_2", out xlsDataStr))
                {
                    _elems[i].recipe_name = xlsDataStr;
                }
		}

            //職人・スキルのカテゴリー名_レシピを読み込んだ際に各カテゴリーのレシピを振り分ける
            string _categoryName = _elems[i].category_name;
            // Recipes with usable_skill zero or negative add their category to the craftsman list,
            // and positive ones to the skill list. Contains keeps each name once per list, so two
            // recipes sharing a category add it only once. This runs after translation, so the
            // lists hold translated names.
            if (_elems[i].usable_skill <= 0 && !npc_category_name_list.Contains(_categoryName))
            {
                npc_category_name_list.Add(_categoryName);
            }
            else if(_elems[i].usable_skill > 0 && !skill_category_name_list.Contains(_categoryName))
            {
                skill_category_name_list.Add(_categoryName);
            }
        }
    }

	public override void Dispose()
	{
		base.Dispose();
		
		// The lists stay null until Create has run, so both are checked before clearing.
		if (npc_category_name_list != null)
		{
			npc_category_name_list.Clear();
		}
		
		if (skill_category_name_list != null)
		{
			skill_category_name_list.Clear();
		}
	}

	public int element_count
	{
		get{ return elements.Length; }
	}

	/// <summary>
	/// Hides the base member with a read-only view of the same array.
	/// </summary>
	public new ClientRecipesElement[] elements
	{
		get{ return base.elements; }
	}
	
	public ClientRecipesElement find(int in_recipe_no)
	{
		var _elems = elements;
		if(_elems == null){ return null; }
		
		// Searching from the end means that when two rows share a recipe number, the later row in
		// the table is returned.
		for(int i = _elems.Length - 1;i >= 0;i--)
		{
			if(_elems[i].recipe_no == in_recipe_no)
			{
				return _elems[i];
			}
		}
		
		return null;
	}
	public ClientRecipesElement findByMatZero(int in_ItemNo)
	{
		var _elems = elements;
		if(_elems == null){ return null; }
		
		for(int i = _elems.Length - 1;i >= 0;i--)
		{
			// Only Evolution recipes whose first material slot holds the item match; like find,
			// the last matching row wins.
			if(_elems[i].recipeType == ClientRecipesElement.RecipeType.Evolution && _elems[i].createMaterialInfos[0].item_no == in_ItemNo)
			{
				return _elems[i];
			}
		}
		
		return null;
	}
	public ClientRecipesElement[] FindAll(int item_no)
	{
		// Unlike findByMatZero, this collects every matching row in table order. It returns an
		// empty array, never null, when elements is null or nothing matches.
		List<ClientRecipesElement> list = new List<ClientRecipesElement>();
		var elems = this.elements;
		if (elems != null)
		{
			for(int i=0; i<elems.Length; ++i)
			{
				if(elems[i].recipeType == ClientRecipesElement.RecipeType.Evolution 
					&& elems[i].createMaterialInfos[0].item_no == item_no)
				{
					list.Add(elems[i]);
				}
			}
		}
		
		return list.ToArray();
	}
}
