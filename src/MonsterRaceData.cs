#define JP_VERSION

using System;
using UnityEngine;



/**
 * キャラクター情報マスター
 **/
public class MonsterRaceData
{
	public int						element_count;
	public MonsterRaceElement[]		elements;

	public MonsterRaceData()
	{
		this.element_count	= 0;
		this.elements		= null;
	}

	// バイナリから作成する
	public bool	create( byte[] bytes, int size)
	{
		ByteArrayInputStream	ist = new ByteArrayInputStream( bytes, size);
		if (ist == null) {
			return false;
		}

		bool	ret = create( ist);

		ist	= null;

		return ret;
	}

	public bool	create( InputStream ist)
	{
		this.dispose();

		FileDataInputStream	dis = new FileDataInputStream( ist);

		short version;
		dis.readHeader( out version);
		
		this.element_count = dis.readInt();
		if( 0 < this.element_count ){
			this.elements	   = new MonsterRaceElement[ this.element_count];
		}

		for (int i = 0; i < this.element_count; i++) {
			dis.seekElementAt(i);

			MonsterRaceElement	elem = this.elements[i] = new MonsterRaceElement();

			elem.id		 = dis.readByte();
			elem.name	 = dis.readUtf8Len1();

			if( version >= 1 ){
				elem.display_mobbook = dis.readBool();
			}

#if !ASMO_GA_PLATFORM
			// 英語版対応
			if (StringTable.languageType != StringTable.LanguageType.JAPANESE) {
				// モンスター英語名を取得
				string temp;
				if (StringTable.XlsDataDictionary.TryGetValue("MonsterRaces" + string.Format("{0:000000}", elem.id) + "_1", out temp) ||
					StringTable.XlsDataDictionary.TryGetValue("MonsterRaces" + elem.id + "_1", out temp)) {
					elem.name = temp;
				}
			}
#endif
		}
		return true;
	}

	// データ破棄
	public void	dispose()
	{
		if (this.elements != null) {
			for (int i = 0; i < this.element_count; i++) {
				if (this.elements[i] != null) {
					this.elements[i]	= null;
				}
			}
			this.elements = null;
			this.element_count = 0;
		}
	}

	// id番号を元に引く
	public MonsterRaceElement find( byte value)
	{
		foreach ( MonsterRaceElement	elem in this.elements) {

			if (elem == null) {
				continue;
			}
			if ( elem.id == value) {
				return elem;
			}
		}
		return null;
	}

	/// <summary>
	/// モンスター図鑑に表示するモンスター種族の情報を取得する。
	/// </summary>
	/// <returns>モンスター種族の情報の配列。</returns>
	public MonsterRaceElement[] GetDisplayMobBookElements()
	{
		// モンスター図鑑に表示するモンスター種族の情報を検索する。
		MonsterRaceElement[]	display_mobbook_elements	= Array.FindAll(
			this.elements, delegate(MonsterRaceElement element) { return element.display_mobbook; });

		return display_mobbook_elements;
	}
}

public class MonsterRaceElement
{
	// モンスター種族
	public enum MONSTER_RACE : byte {
		INVALID  = 0,		// 無効値
		ANIMAL   = 1,		// 動物
		INSECT   = 2,		// 虫
		PLANT    = 3,		// 植物
		AQUATIC  = 4,		// 水棲
		HUMAN    = 5,		// 人型
		SPIRIT   = 6,		// 精霊
		ASMODIAN = 7,		// 神族
		PHANTOM  = 8,		// 幻蟲
	};

	public byte		id;					// ID(1 origin)
	public string	name;				// 表示名
	public bool		display_mobbook;	// モンスター図鑑に表示する。
}
