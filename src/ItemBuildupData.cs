/*
 * Parses item upgrade rows and finds the one for an equipment kind, equipment level and upgrade
 * count. create(InputStream) disposes earlier data, reads the header without a version, reads the
 * count, and then reads eight fields per row in file order. find compares all three keys and
 * returns the first match or null.
 */
using UnityEngine;

public class ItemBuildupData
{
	public ItemBuildupData()
	{
		this.element_count = 0;
		this.elements = null;
	}

	public bool create(byte[] bytes, int size)
	{
		ByteArrayInputStream byteArrayInputStream = new ByteArrayInputStream(bytes, size);
		if (byteArrayInputStream == null)
		{
			return false;
		}
		bool result = this.create(byteArrayInputStream);
		byteArrayInputStream = null;
		return result;
	}

	public bool create(InputStream ist)
	{
		this.dispose();
		FileDataInputStream fileDataInputStream = new FileDataInputStream(ist);
		// This layout has no version-dependent fields, so the version is not taken from the
		// header.
		fileDataInputStream.readHeader();
		this.element_count = fileDataInputStream.readInt();
		// With no rows, elements stays null, and find's loop does not run because element_count is
		// 0.
		if (this.element_count > 0)
		{
			this.elements = new ItemBuildupElement[this.element_count];
		}
		for (int i = 0; i < this.element_count; i++)
		{
			fileDataInputStream.seekElementAt(i);
			var element = this.elements[i] = new ItemBuildupElement();
			element.equipKind = fileDataInputStream.readByte();
			element.equipLv = fileDataInputStream.readByte();
			element.upgradeNum = fileDataInputStream.readByte();
			element.increase = fileDataInputStream.readShort();
			element.success = fileDataInputStream.readFloat();
			element.cost = fileDataInputStream.readFloat();
			element.useItemNo = fileDataInputStream.readInt();
			element.useItemCount = fileDataInputStream.readByte();
		}
		return true;
	}

	public void dispose()
	{
		if (this.elements != null)
		{
			for (int i = 0; i < this.element_count; i++)
			{
				if (this.elements[i] != null)
				{
					this.elements[i] = null;
				}
			}
			this.elements = null;
			this.element_count = 0;
		}
	}

	/// <summary>
	/// inUpgradeNum is cast to byte before comparing, so values outside 0 to 255 wrap, e.g. 257
	/// compares as 1.
	/// </summary>
	public ItemBuildupElement find(ItemBuildupElement.EquipKind inItemKind, byte inItemLv, int inUpgradeNum)
	{
		for (int i = 0; i < this.element_count; i++)
		{
			if (this.elements[i].equipKind == (byte)inItemKind && this.elements[i].equipLv == inItemLv && this.elements[i].upgradeNum == (byte)inUpgradeNum)
			{
				return this.elements[i];
			}
		}
		return null;
	}

	public int element_count;

	public ItemBuildupElement[] elements;
}
