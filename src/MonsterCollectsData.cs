/*
 * Loads a binary table that links a mesh name to a monster number and, depending on the file
 * version, adds a vertical correction, a scale and a preview id. create(byte[], int) wraps the
 * bytes in a stream and passes it to create(InputStream). That method first clears earlier data
 * with dispose, then reads the header version and the element count, and then reads each element
 * at its index. find scans the loaded array for the first entry with a matching monster number.
 * Each element can fetch its preview settings from the global preview table.
 */
#define JP_VERSION

using System;
using UnityEngine;

/**
 * キャラクター情報マスター
 **/
public class MonsterCollectsData
{
	public int	element_count;
	public MonsterCollectsElement[]	elements;

	public MonsterCollectsData()
	{
		this.element_count = 0;
		this.elements = null;
	}

	// バイナリから作成する
	public bool create(byte[] bytes, int size)
	{
		ByteArrayInputStream	ist = new ByteArrayInputStream(bytes, size);
		if (ist == null) {
			return false;
		}

		bool ret = create(ist);

		ist = null;

		return ret;
	}

	public bool	create(InputStream ist)
	{
		this.dispose();

		FileDataInputStream	dis = new FileDataInputStream(ist);

		short					version;

		dis.readHeader(out version);

		// 要素数取得
		this.element_count = dis.readInt();
		// A zero or negative count creates no array, and the loop below runs zero times, so
		// elements stays null.
		if (this.element_count > 0) {
			this.elements = new MonsterCollectsElement[this.element_count];
		}

		for (int i = 0; i < this.element_count; i++) {
			dis.seekElementAt(i);

			MonsterCollectsElement	elem = this.elements[i] = new MonsterCollectsElement();

			elem.mesh_name = dis.readUtf8Len1();
			elem.monster_no = dis.readInt();

			// Version 0 files do not carry these fields, so the element keeps its constructor
			// defaults: y_correction 0 and scale 400.
			if (version >= 1) {	// version
				elem.y_correction = dis.readInt();
				elem.scale = dis.readInt();
			}

			// Before version 2, preview_id keeps the int default of 0.
			if (version >= 2) {	// version
				elem.preview_id = dis.readInt();
			}
		}

		return true;
	}

	// データ破棄
	public void dispose()
	{
		if (this.elements != null) {
			for (int i = 0; i < this.element_count; i++) {
				if (this.elements[i] != null) {
					this.elements[i] = null;
				}
			}

			this.elements = null;
			this.element_count = 0;
		}
	}

	// 検索
	public MonsterCollectsElement find(int monster_no)
	{
		foreach (MonsterCollectsElement elem in this.elements) {
			if (elem == null) {
				continue;
			}

			// The first match wins, so a later entry with the same monster number is never
			// returned.
			if (elem.monster_no == monster_no) {
				return elem;
			}
		}

		return null;
	}
}

public class MonsterCollectsElement
{
	public string	mesh_name;
	public int		monster_no;
	public float	y_correction;
	public float	scale;
	public int		preview_id;

	// 初期処理
	public MonsterCollectsElement()
	{
		this.mesh_name			= String.Empty;
		this.monster_no			= 0;
		this.y_correction		= 0.0f;
		this.scale				= 400;
	}

	/// <summary>
	/// プレビュー情報を取得する。
	/// </summary>
	/// <returns>プレビュー情報。</returns>
	public PreviewSettingElement GetPreviewElement()
	{
		return GlobalResources.GLOBAL_RESOURCES.previewSettingData.Find(this.preview_id);
	}
}
