/*
 * Holds one recipe row: name, description, skill requirement, fixed-size material and product
 * slots, success and failure effects, and later-version fields such as the availability period and
 * permitted locales. The constructor fixes both slot arrays at five entries, the count the loader
 * reads. It sets the period to the widest DateTime span, so a recipe without dates is always
 * inside it. recipe_name adds a prefix string when taking is set, and isMaterialDuplicate scans
 * the material slots for a repeated item.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ClientRecipesElement
{
	public int recipe_no;
	private string _recipe_name; 
	public string recipe_description; 
	public int usable_skill;
	public short releas_level_min;
	public short releas_level_max;

	public string success_effect_id;
	public float success_effect_disp_time;
	public float success_effect_start_time;
	public string success_sound_id;
	public float success_sound_start_time;

	public string failue_effect_id;
	public float failue_effect_disp_time;
	public float failue_effect_start_time;
	public string failue_sound_id;
	public float failue_sound_start_time;
 
	public string category_name;
	public CreateMaterialInfo key_material_info;

    public struct CreateMaterialInfo
    {
        public int item_no;
        public byte need_count;
        public byte item_level;// 等级条件
    }
	public CreateMaterialInfo[] createMaterialInfos;
	
	public struct CreateProductInfo
	{
		public int item_no;
		public byte min_num;
		public byte max_num;
		public float probability;
	}
    public CreateProductInfo[] createProductInfos;

	public int create_cost;

	public byte hide;

	public int shop_no;

	public RecipeType recipeType;

	public bool taking;

	public bool is_origin_check; //オリジンで調合する
	public string permitLangCSV; //対応しているロケール情報
	
	public DateTime startPeriod; //利用可能期間(開始)
	public DateTime endPeriod; //利用可能期間(終了)

	public ClientRecipesElement()
	{
		recipe_no = 0;
		// This assignment goes through the property setter, so it initialises the backing field.
		recipe_name = string.Empty;
		recipe_description = string.Empty;
		usable_skill = 0;

		success_effect_id = string.Empty;
		success_effect_disp_time = 0f;
		success_effect_start_time = 0f;
		success_sound_id = string.Empty;
		success_sound_start_time = 0f;

		failue_effect_id = string.Empty;
		failue_effect_disp_time = 0f;
		failue_effect_start_time = 0f;
		failue_sound_id = string.Empty;
		failue_sound_start_time = 0f;

		category_name = string.Empty;

		createMaterialInfos = new CreateMaterialInfo[5];
		createProductInfos = new CreateProductInfo[5];

		create_cost = 0;

		hide = 0;

		shop_no = 0;

		recipeType = RecipeType.Non;

		permitLangCSV = string.Empty;
		startPeriod = new DateTime(1,1,1,0,0,0); //利用可能期間(開始)(初期値は無限に利用可能)
		endPeriod = new DateTime(9999,12,31,23,59,59); //利用可能期間(終了)(初期値は無限に利用可能)
	}
	
	public string recipe_name 
	{
		// The prefix is added on each read rather than stored, so setting taking later still
		// changes the returned name.
		get{ return taking ? StringTable.GetStringTable(StringTable.TableData.RecipeDataUI1) + _recipe_name : _recipe_name;}
		set{ _recipe_name = value; }
	}
	
	public bool isPermitLocale
	{
		get{ return CommonUtilBase.CheckPermitLocale(permitLangCSV); }
	}

	public bool isPeriod(DateTime date)
	{
		// Both bounds are inclusive, so a date equal to endPeriod still counts as in period.
		return startPeriod <= date && date <= endPeriod;
	}

	public bool isMaterialDuplicate(out int deplicateItemNo, out int amount)
	{
		deplicateItemNo = 0;
		amount = 0;

		List<int> buffList = new List<int>();
		// Slot 0 is skipped both here and in the count below. For item numbers 7, 3, 5, 3, 0 the
		// repeat is found at slot 3, and amount counts slots 1 and 3, giving 2. Only the first
		// repeated item is reported, and a repeated 0 is treated like any other value.
		for (int i = 1; i < createMaterialInfos.Length; i++)
		{
			if(!buffList.Contains(createMaterialInfos[i].item_no))
			{
				buffList.Add(createMaterialInfos[i].item_no);
			}
			else
			{
				deplicateItemNo = createMaterialInfos[i].item_no; 
				for (int ib = 1; ib < createMaterialInfos.Length; ib++)
				{
					if(createMaterialInfos[ib].item_no == deplicateItemNo)
					{
						amount++;
					}
				}
				return true;
			}
		}

		return false;
	}

	public enum RecipeType
	{
		Non = 0,	//職人(npc)やスキルに依存しない
		Npc = 1,	//職人(npc)のみ
		Skill = 2,	//スキルのみ
		Evolution = 3,	//スキル - 進化
	}
}
