/*
 * Holds one custom NPC's look (appearance ids, animations, sheathing flags) and turns it into
 * display data through global resource tables. The color getters search the global skin and hair
 * color lists by id. avatar_display copies the ids into a new AvatarDisplay. all_motion_elements
 * resolves the base and extra animations against the system motion table for the NPC's sex and
 * weapons.
 */
using System.Collections.Generic;
using UnityEngine;

public class CustomNPCElement
{
	public int id;

	public int sex;

	public int face;

	public int skin_color;

	public int hair;

	public int hair_color;

	public int head_item;

	public int tops_item;

	public int bottoms_item;

	public int right_weapon_item;

	public int left_weapon_item;

	public int accessory1_item;

	public int accessory2_item;

	public int pet_id;

	public float add_character_scale;

	/// <summary>
	/// Default base animation; CustomNPCData.Create keeps it for the first record when that
	/// record's stored name is empty.
	/// </summary>
	public string base_animation = "cm_standby";

	/// <summary>
	/// Four slots, each filled by CustomNPCData.Create; all_motion_elements skips null or empty
	/// slots.
	/// </summary>
	public string[] add_animations = new string[4];

	public bool is_sheathing_right_weapon = true;

	public bool is_sheathing_left_weapon = true;

	public byte right_weapon_type => ItemUtil.GetWeaponCategory(right_weapon_item);

	/// <summary>
	/// An item id of 0 gives category 0 without a lookup, while the right-hand getter always looks
	/// its item up.
	/// </summary>
	public byte left_weapon_type
	{
		get
		{
			if (left_weapon_item != 0)
			{
				return ItemUtil.GetWeaponCategory(left_weapon_item);
			}
			return 0;
		}
	}

	public Color GetSkinColor()
	{
		// Linear search of the global list by skin_color. When nothing matches, the result is
		// opaque white: Color32(255, 255, 255, 255) converts to Color(1, 1, 1, 1).
		List<CharactorColorInfo> list = GlobalResources.GLOBAL_RESOURCES.charaSkinColorList;
		int index = list.FindIndex((CharactorColorInfo info) => info.id == skin_color);
		if (0 <= index)
		{
			return list[index].color;
		}
		return new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
	}

	public Color GetHairColor()
	{
		// Same search and white fallback as GetSkinColor, over the hair color list.
		List<CharactorColorInfo> list = GlobalResources.GLOBAL_RESOURCES.charaHairColorList;
		int index = list.FindIndex((CharactorColorInfo info) => info.id == hair_color);
		if (0 <= index)
		{
			return list[index].color;
		}
		return new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
	}

	public AvatarDisplay avatar_display
	{
		get
		{
			// A new AvatarDisplay is built on every read, and SetFromIds runs only after all ids
			// are copied.
			AvatarDisplay avatarDisplay = new AvatarDisplay();
			avatarDisplay.sex_no = sex;
			avatarDisplay.face_id_org = face;
			avatarDisplay.body_color_id_org = skin_color;
			avatarDisplay.hair_id_org = hair;
			avatarDisplay.hair_color_id_org = hair_color;
			avatarDisplay.head_id_org = head_item;
			avatarDisplay.tops_id_org = tops_item;
			avatarDisplay.bottoms_id_org = bottoms_item;
			avatarDisplay.rightweapon_id_org = right_weapon_item;
			avatarDisplay.leftweapon_id_org = left_weapon_item;
			avatarDisplay.acce1_id_org = accessory1_item;
			avatarDisplay.acce2_id_org = accessory2_item;
			avatarDisplay.SetFromIds();
			return avatarDisplay;
		}
	}

	public SysmotionElement[] all_motion_elements
	{
		get
		{
			// Both stay 255 when the right weapon is not in the item table; dualType also stays
			// 255 unless the left weapon is found too.
			byte weaponType = byte.MaxValue;
			byte dualType = byte.MaxValue;
			ItemElement rightWeapon = GlobalResources.GLOBAL_RESOURCES.itemData.find(right_weapon_item);
			ItemElement leftWeapon = GlobalResources.GLOBAL_RESOURCES.itemData.find(left_weapon_item);
			if (rightWeapon != null)
			{
				weaponType = rightWeapon.itemsubKind;
				if (leftWeapon != null)
				{
					dualType = ItemUtil.GetDualType(right_weapon_item, left_weapon_item);
				}
			}
			List<SysmotionElement> list = new List<SysmotionElement>();
			// The base animation is always the first entry, followed by the extra names in slot
			// order. Example: slots {"a", null, "", "b"} give three entries: base, a, b.
			list.Add(GlobalResources.GLOBAL_RESOURCES.sysMotionData.findElem((byte)sex, weaponType, dualType, base_animation));
			int i = 0;
			int count = add_animations.Length;
			while (i < count)
			{
				if (!string.IsNullOrEmpty(add_animations[i]))
				{
					list.Add(GlobalResources.GLOBAL_RESOURCES.sysMotionData.findElem((byte)sex, weaponType, dualType, add_animations[i]));
				}
				i++;
			}
			return list.ToArray();
		}
	}
}
