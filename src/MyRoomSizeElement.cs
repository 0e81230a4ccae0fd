/*
 * Describes one room size and adapts furniture to it: it builds resource paths for patterned
 * furniture and picks preview settings by the furniture's type bits.
 */
using System;
using UnityEngine;

public class MyRoomSizeElement
{
	public int id;

	public string suffix;

	public int grid_count_x;

	public int grid_count_y;

	public float grid_size;

	public Vector3 first_grid_position;

	public string replace_target;

	public string replace_string;

	public int ceiling_preview_id;

	public int wall_preview_id;

	public int floor_preview_id;

	public string GetResourcePath(FurnitureElement furniture)
	{
		if (furniture == null)
		{
			return string.Empty;
		}
		string text = furniture.resource_path;
		// Patterned furniture gets the replacement first, then the suffix. Example: path
		// "room/wall", target "wall", replacement "wall_b" and suffix "_s" give "room/wall_b_s".
		// Other furniture keeps its path.
		if (furniture.is_pattern)
		{
			if (!string.IsNullOrEmpty(replace_target))
			{
				text = text.Replace(replace_target, replace_string);
			}
			text += suffix;
		}
		return text;
	}

	public PreviewSettingElement GetPreviewSetting(FurnitureElement furniture)
	{
		// Unlike GetResourcePath, this reads furniture without a null check, so callers pass a
		// non-null one.
		int preview_id = furniture.preview_id;
		short type_category = furniture.type_category;
		// Bits are tested in the order 1, 4, 0x20 and the first set one wins, so type 5 takes the
		// ceiling preview. With none set, the furniture's own preview id is used.
		if ((type_category & 1) > 0)
		{
			preview_id = ceiling_preview_id;
		}
		else if ((type_category & 4) > 0)
		{
			preview_id = wall_preview_id;
		}
		else if ((type_category & 0x20) > 0)
		{
			preview_id = floor_preview_id;
		}
		return GlobalResources.GLOBAL_RESOURCES.previewSettingData.Find(preview_id);
	}
}
