/*
 * Parses a versioned binary table of NPC dialogue lines into NpcTextElement records and answers
 * lookups over them. create reads a header version, a record count and then one record per index,
 * filling in defaults for fields that older versions lack and swapping in translated text when the
 * language is not Japanese. The lookups scan elements in file order and return a first, random or
 * threshold-based match, and the string lookups give an empty string when nothing qualifies.
 * create must run before any lookup, since until then elements stays null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//=========================================================================================
/** NPC会話定義用のデータEntry
 */
public class NpcTextElement
{
    public int			text_no;			//!< 会話セットNO
    public int			npc_no;				//!< 会話発言NPCのNo
    public int			raise_lv_min;		//!< 対象プレイヤーレベル下限
    public int			raise_lv_max;		//!< 対象プレイヤーレベル上限

    public byte			special_conditions;	//!< 特殊条件

    public string		text;				//!< 表示文字列

    public NpcTextType	text_type;			//!< 会話タイプ

    /// <summary>
    /// A negative value means no bound on that side; records from versions below 3 get -1 for both
    /// bounds, and the lookups skip the check in that case.
    /// </summary>
    public int			raise_reincarnation_count_min;	//!< 対象プレイヤー生まれ変わり回数下限
    public int			raise_reincarnation_count_max;	//!< 対象プレイヤー生まれ変わり回数上限
}

//=========================================================================================
/** 会話の情報格納
 */
public class NpcTextData {

    public int element_count;
    public NpcTextElement[] elements;

    public NpcTextData() {
        element_count = 0;
        elements = null;
    }

//-----------------------------------------------------------------------------------------
/** LoadしたBINARYを自分の形に解釈し直す
 */
    public bool create(byte[] bytes,int size) {
        // Wraps the buffer and its size in a stream and leaves all parsing to create(InputStream).
        ByteArrayInputStream bais = new ByteArrayInputStream(bytes,size);
        if(bais == null) return false;
        bool bRet = create(bais);
        bais = null;
        return bRet;
    }

//-----------------------------------------------------------------------------------------
/** LoadしたBINARYを自分の形に解釈し直す
 */
    public bool create(InputStream ist) {
        // Drops any previously loaded records first, so a second create replaces the table rather
        // than appending to it.
        dispose();
        FileDataInputStream	dis = new FileDataInputStream(ist);
        short version;
        dis.readHeader(out version);

        element_count = dis.readInt();
        // With a count of zero the array is never allocated and elements stays null; the
        // GetText-style lookups check for that, and find's count loop simply does not run.
        if (0 < element_count) {
            elements = new NpcTextElement[element_count];
        }

        for(int i=0;i<element_count;i++) {
            // Positions the stream at the start of record i before its fields are read.
            dis.seekElementAt(i);

            elements[i] = new NpcTextElement();
            
            NpcTextElement ele = elements[i];

            ele.text_no = dis.readInt();
            ele.npc_no = dis.readInt();
            ele.raise_lv_min = dis.readInt();
            ele.raise_lv_max = dis.readInt();
            ele.text = dis.readUtf8Len2();
            
            // Fields are appended per format version: 1 adds special_conditions, 2 adds text_type
            // and 3 adds the reincarnation bounds, so the reads must stay in this order.
            if ( 1 <= version ) {
                ele.special_conditions = dis.readByte();
            }

            if ( 2 <= version ) {
                ele.text_type = (NpcTextType)dis.readByte();
            } else {
                // Older records default to Normal, so they never show up in GetRandomText or
                // GetCountText.
                ele.text_type = NpcTextType.Normal;
            }

            if ( 3 <= version ) {
                ele.raise_reincarnation_count_min = dis.readInt();
                ele.raise_reincarnation_count_max = dis.readInt();
            } else {
                ele.raise_reincarnation_count_min = -1;
                ele.raise_reincarnation_count_max = -1;
            }

            // For other languages the text is replaced from the string table keyed by text number,
            // e.g. text_no 12 looks up NpcTexts12_1; without an entry the text from the file is
            // kept.
            if ( StringTable.languageType != StringTable.LanguageType.JAPANESE ) {
                // 表示文字列
                string text;
                if ( StringTable.XlsDataDictionary.TryGetValue ( "NpcTexts" + ele.text_no + "_1", out text ) ) {
                    ele.text					= text;							// 表示文字列
                }
            }
        }

        return true;
    }

//-----------------------------------------------------------------------------------------
/** 格納データの開放.
 */
    public void dispose() {
        if(elements!=null) {
            for(int i=0;i<element_count;i++) {
                if(elements[i] != null) {
                    elements[i] = null;
                }
            }
            elements = null;
            element_count = 0;
        }
    }

//-----------------------------------------------------------------------------------------
    public NpcTextElement find(int npc_no) {
        // Returns the first record for the NPC regardless of level, reincarnation or type.
        for(int i=0;i<element_count;i++) {
            if(elements[i].npc_no==npc_no) {
                return elements[i];
            }
        }
        return null;
    }

    /// <summary>
    /// そのNPCの指定のレベルのメッセージ取得
    /// </summary>
    /// <param name="npc_no">NPC番号</param>
    /// <param name="num_lv">プレイヤーのレベル</param>
    /// <returns>該当したメッセージ、なけらば空文字</returns>
    public string GetText ( int npc_no, int num_lv, int reincarnation_count ) {
        if ( elements == null || element_count <= 0 )	return string.Empty;

        foreach ( NpcTextElement elem in elements ) {
            // Each reincarnation bound is applied only when it is zero or more; e.g. min -1 and
            // max 2 with a count of 3 skips the record on the max check.
            if ( 0 <= elem.raise_reincarnation_count_min && reincarnation_count < elem.raise_reincarnation_count_min )	continue;
            if ( 0 <= elem.raise_reincarnation_count_max && reincarnation_count > elem.raise_reincarnation_count_max )	continue;
            // Level bounds are inclusive, and the first record in file order that passes wins, so
            // earlier rows take priority over overlapping later ones.
            if ( elem.npc_no == npc_no								// 対象NPC番号
                && elem.raise_lv_min <= num_lv						// 最低レベル
                && elem.raise_lv_max >= num_lv ) {					// 最高レベル
                return elem.text;		// テキスト
            }
        }
        return string.Empty;
    }
    public string GetText ( int npc_no, int num_lv ) {
        // Passes a reincarnation count of 0, so records whose minimum bound is above 0 never
        // match.
        return GetText( npc_no, num_lv, 0);
    }

    /// <summary>
    /// そのNPCのメッセージを特殊条件で取得
    /// </summary>
    /// <param name="npc_no">NPC番号</param>
    /// <param name="sp_con">特殊条件ナンバー</param>
    /// <returns>該当したメッセージ、なければ空文字</returns>
    public string GetText ( int npc_no, byte sp_con ) {
        // Reached only with a byte-typed second argument; an int literal call such as GetText(5,
        // 3) binds to the level overload instead. Level, type and reincarnation bounds are ignored
        // here.
        if ( elements == null || element_count <= 0 )	return string.Empty;

        foreach ( NpcTextElement elem in elements ) {
            if ( elem.npc_no == npc_no								// 対象NPC番号
                && (elem.special_conditions == sp_con) ) {			// 特殊条件
                return elem.text;		// テキスト
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// ランダム指定のものの中からランダムに表示
    /// </summary>
    /// <param name="npc_no">NPC番号</param>
    /// <returns>該当したメッセージ、なければ空文字</returns>
    public string GetRandomText ( int npc_no ) {
        if ( elements == null || element_count <= 0 )	return string.Empty;

        List<NpcTextElement> rndList = new List<NpcTextElement>();
        foreach ( NpcTextElement elem in elements ) {
            if ( elem.npc_no == npc_no								// 対象NPC番号
                && (elem.text_type == NpcTextType.Rundom) ) {		// 会話パターン
                rndList.Add ( elem );
            }
        }
        if ( rndList.Count <= 0 )	return string.Empty;
        
        // The int overload of Random.Range excludes its upper bound, so the index falls in 0 to
        // Count - 1 with equal chance for each record.
        int rndIndex = UnityEngine.Random.Range( 0, rndList.Count );
        return rndList[rndIndex].text;		// テキスト
    }
    
    /// <summary>
    /// ランダム指定のものの中からランダムに表示
    /// </summary>
    /// <param name="npc_no">NPC番号</param>
    /// <param name="num_lv">条件レベル</param>
    /// <param name="reincarnation_count">条件生まれ変わり回数</param>
    public string GetRandomText ( int npc_no, int num_lv, int reincarnation_count ) {
        if ( elements == null || element_count <= 0 )	return string.Empty;

        // Filters the same way as the level-based GetText, but keeps every Rundom record that
        // passes instead of only the first.
        List<NpcTextElement> rndList = new List<NpcTextElement>();
        foreach ( NpcTextElement elem in elements ) {
            if ( 0 <= elem.raise_reincarnation_count_min && reincarnation_count < elem.raise_reincarnation_count_min )	continue;
            if ( 0 <= elem.raise_reincarnation_count_max && reincarnation_count > elem.raise_reincarnation_count_max )	continue;
            if ( elem.npc_no == npc_no								// 対象NPC番号
                && (elem.text_type == NpcTextType.Rundom)			// 会話パターン
                && elem.raise_lv_min <= num_lv						// 最低レベル
                && elem.raise_lv_max >= num_lv ) {					// 最高レベル
                rndList.Add ( elem );
            }
        }
        if ( rndList.Count <= 0 )	return string.Empty;
        
        int rndIndex = UnityEngine.Random.Range( 0, rndList.Count );
        return rndList[rndIndex].text;		// テキスト
    }
    public string GetRandomText ( int npc_no, int num_lv ) {
        // Uses a reincarnation count of 0, as the matching GetText overload does.
        return GetRandomText( npc_no, num_lv, 0 );
    }


    /// <summary>
    /// カウントNPC会話取得
    /// </summary>
    /// <param name="npc_no">NPC番号</param>
    /// <param name="count">カウント数</param>
    /// <returns>該当したメッセージ、なければ空文字</returns>
    public string GetCountText ( int npc_no, int count ) {
        if ( elements == null || element_count <= 0 )	return string.Empty;

        // For CountUp records, special_conditions holds the count threshold that each line belongs
        // to.
        List<NpcTextElement> targetlist = new List<NpcTextElement>();
        foreach ( NpcTextElement elem in elements ) {
            if ( elem.npc_no == npc_no								// 対象NPC番号
                && (elem.text_type == NpcTextType.CountUp) ) {		// 会話タイプ
                targetlist.Add ( elem );
            }
        }
        if ( targetlist.Count <= 0 )	return string.Empty;

        // Returns at once on an exact threshold match and otherwise tracks the record with the
        // highest threshold. With thresholds 1, 3 and 5, a count of 3 gives the 3 line, 7 gives
        // the 5 line, and 4 or 0 gives an empty string.
        NpcTextElement maxElem = targetlist[0];
        for ( int i = 0; i < targetlist.Count; i++ ) {
            if ( targetlist[i].special_conditions == count ) {
                return targetlist[i].text;
            } else {
                if ( maxElem.special_conditions < targetlist[i].special_conditions ) {
                    maxElem = targetlist[i];
                }
            }
        }

        if ( maxElem != null && maxElem.special_conditions < count ) {
            return maxElem.text;
        }
        return string.Empty;
    }
}
