/*
 * Holds one NPC's placement, messages, shop numbers and display conditions, with checks for
 * permitted locale, display time window and custom appearance.
 */
using System;
using UnityEngine;

public class NPCElement
{
	public int npcNo;

	public byte npcType;

	public string name;

	public int fieldNo;

	public Vector3 position;

	public float directionY;

	public int[] shopNos;

	public int eventNo;

	public int helpNo;

	public float tall;

	public string message1;

	public string message2;

	public string message3;

	public string modelPath;

	public byte objType;

	public string tap_start_motion_name;

	public string event_end_motion_name;

	public string resident_effect_id;

	public string iconName;

	public Vector2 iconAdjust;

	public NpcTextType textType;

	public string permitLangCSV;

	public bool receive_damage;

	public int custom_id;

	public int showQuestID;

	public int hideQuestID;

	public short showLevel;

	public short hideLevel;

	public DateTime dispStartDate;

	public DateTime dispEndDate;

	/// <summary>
	/// First entry of shopNos, which NPCData.create fills with the fixed shop number first.
	/// </summary>
	public int shopNo => shopNos[0];

	public bool isPermitLocale
	{
		get
		{
			// An empty list permits every locale. Otherwise the list is lowercased, split on
			// commas and trimmed, so "JA, en" allows "ja" and "en".
			if (string.IsNullOrEmpty(permitLangCSV))
			{
				return true;
			}
			string localeCode = CommonUtilBase.GetLocaleCode(StringTable.languageType);
			string[] permitLangs = permitLangCSV.ToLower().Split(',');
			for (int i = 0; i < permitLangs.Length; i++)
			{
				if (permitLangs[i].Trim() == localeCode)
				{
					return true;
				}
			}
			return false;
		}
	}

	public bool is_custom_npc => 0 < custom_id;

	/// <summary>
	/// Null when no custom record has this custom_id.
	/// </summary>
	public CustomNPCElement custom_element => GlobalResources.GLOBAL_RESOURCES.customNPCData.Find(custom_id);

	public bool CheckDispTime(DateTime time)
	{
		// A bound whose year is 1, the DateTime default, is ignored. Both bounds are inclusive, so
		// a time equal to either one passes.
		if ((dispStartDate.Year > 1 && time < dispStartDate) || (dispEndDate.Year > 1 && time > dispEndDate))
		{
			return false;
		}
		return true;
	}

	public bool ContainShopNo(int shopNo)
	{
		return Array.Exists(shopNos, (int item) => item == shopNo);
	}
}
