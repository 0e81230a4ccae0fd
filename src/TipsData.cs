/*
 * Loads a binary table of tips with level ranges and picks tips for a player level. create reads
 * each tip's id and text, the level bounds from version 1 and an image path from version 2. For
 * non-Japanese languages it replaces the text with a translation keyed Tips{id}_1. GetRandomTips
 * returns one matching text at random, while FindAll returns every matching tip or, when none
 * match, the whole table.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TipsData {
	public int			element_count;
	public TipsElement[]	elements;
	
	public TipsData() {
		element_count = 0;
		elements = null;
	}
	
	// バイナリからの読み込み
	public bool create( byte[] bytes, int size ) {
		ByteArrayInputStream bs = new ByteArrayInputStream( bytes, size );
		if( bs == null )
			return false;
		bool ret = create( bs );
		bs = null;
		return ret;
	}
	public bool create( InputStream ist ) {
		dispose();
		FileDataInputStream ds = new FileDataInputStream( ist );
		short version;
		ds.readHeader( out version );

		element_count = ds.readInt();
		if( element_count > 0 ) {
			elements = new TipsElement[element_count];
		}
	
		for( int i = 0; i < element_count; i++ ) {
			ds.seekElementAt( i );
			TipsElement element = elements[i] = new TipsElement();
			element.id		= ds.readShort();
			element.text	= ds.readUtf8Len2();
			if( version >= 1 ) {
				// Before version 1, lv_min and lv_max stay 0. GetRandomTips raises the level to at
				// least 1, so it never picks those tips.
				element.lv_min  = ds.readShort();
				element.lv_max  = ds.readShort();
			}
			if (version >= 2) {
				element.image_resource_path = ds.readUtf8Len1();
			}
			if( StringTable.languageType != StringTable.LanguageType.JAPANESE ) {
				string dataLanguage;
				if( StringTable.XlsDataDictionary.TryGetValue( "Tips" + element.id + "_1", out dataLanguage ) ) {
					element.text = dataLanguage;
				}
			}
		}
		return true;
	}
	
	// 終了
	public void dispose() {
		if( elements != null ) {
			for( int i = 0; i < element_count; i++ ) {
				if( elements[i] != null ) {
					elements[i] = null;
				}
			}
			elements = null;
			element_count = 0;
		}
	}
	
	//指定したレベルのTips文を取得
	public string GetRandomTips(int nowPlLv) {
		string text = string.Empty;
		if(elements != null){
			// Clamps the level into 1..999, so 0 is treated as 1 and 1500 as 999, before the
			// inclusive range test.
			nowPlLv = Mathf.Clamp(nowPlLv,1,999);
			List<int> lvTipsList = new List<int>();

			//指定したレベルのリストを取得
			for (int i = 0; i < elements.Length; i++) {
				TipsElement element = elements[i];

				if ((element.lv_min <= nowPlLv) && (nowPlLv <= element.lv_max)) {
					lvTipsList.Add (i);
				}
			}

			//そのリスト内からランダムでチョイス
			if (lvTipsList.Count > 0) {
				// The int overload of Random.Range excludes its upper bound, so ran is always a
				// valid index into lvTipsList.
				int ran = UnityEngine.Random.Range(0,lvTipsList.Count);
                text = elements[lvTipsList[ran]].text;
			}
		}
		return text;
	}

	/// <summary>
	/// Unlike GetRandomTips, this does not clamp the level. When no tip matches, it returns the
	/// stored elements array itself rather than a copy, so a caller that changes it changes this
	/// table. With nothing loaded, it returns an empty array.
	/// </summary>
	public TipsElement[] FindAll(int player_level)
	{
		List<TipsElement> result = new List<TipsElement>();
		if(elements != null)
		{
			foreach (TipsElement element in elements)
			{
				if (element.lv_min <= player_level && player_level <= element.lv_max)
				{
					result.Add (element);
				}
			}
			if (result.Count == 0)
				return elements;
		}
		return result.ToArray ();
	}
}


// 要素
public class TipsElement {
	public short			id;
	public string			text;
	public short			lv_min;
	public short			lv_max;
	public string			image_resource_path;
	public TipsElement(){
	}
}
