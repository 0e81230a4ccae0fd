/*
 * Loads guide-line entries that point the player toward NPCs, portals or positions, and tracks
 * which of them are cleared. Create reads each record through the MasterData base, parsing the
 * field list and line colour, and swaps in translated mission text for languages other than
 * Japanese. GetElementToQueue turns the uncleared entries into a queue, and IsClear marks progress
 * on each element. ResetClearInfo removes every mark so the queue can be rebuilt in full.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ガイドラインデータ
/// </summary>
public class GuideLineData : MasterData<GuideLineElement>
{
	public GuideLineData() { }
	
	protected override void Create( FileDataInputStream dis, short version, int element_count )
	{
		GuideLineElement[] element_array;
		element_array = this.elements = new GuideLineElement[element_count];

		// エレメント数分読み込む
		for ( int i = 0; i < element_count; ++i ) {
			dis.seekElementAt( i );

			var ele = element_array[i] = new GuideLineElement();
			
			ele.guideID = dis.readInt();
			// Field numbers are separated by '|', and any part that is not an integer becomes 0,
			// so "10|x|20" gives 10, 0, 20 and an empty string gives a single 0.
			string[] fieldArray = dis.readUtf8Len1().Split('|');
			int[] intArray = new int[fieldArray.Length];
			for(int j = 0; j < fieldArray.Length; j++)
			{
				if(!int.TryParse(fieldArray[j], out intArray[j]))
				{
					// 0は指定がない
					intArray[j] = 0;
				}
			}
			ele.showFieldsNo = intArray;
			ele.targetType = (GuideLineElement.TargetType)dis.readByte();
			ele.targetID = dis.readInt();
			ele.npcType = dis.readByte();
			ele.targetPos = new Vector3(dis.readFloat(), dis.readFloat(), dis.readFloat());
			// The colour is three bytes with alpha fixed at 255; assigning the Color32 to the
			// Color field maps each byte from 0 to 255 onto 0 to 1.
			ele.lineColor = new Color32(dis.readByte(), dis.readByte(), dis.readByte(), (byte)255);
			ele.progressCondition = (GuideLineElement.ProgressCondition)dis.readByte();
			ele.progressConditionID = dis.readInt();
			ele.makerEffectName = dis.readUtf8Len1();
			ele.missionDescText = dis.readUtf8Len1();
			ele.skipID = dis.readInt();
			
			// 多言語対応テキスト取得
			if( StringTable.languageType != StringTable.LanguageType.JAPANESE )
			{
				string text;
				// The key is built from the guide ID, for example "GuideLine7_1"; when it is
				// missing, the text from the file stays.
				if( StringTable.XlsDataDictionary.TryGetValue("GuideLine" + ele.guideID + "_1", out text) )
				{
					ele.missionDescText = text;
				}
			}
		}
	}
	
	//================================================================================
	/**
	 * 全ガイドラインキューを取得
	 *
	 * @params	なし
	 * @return	キュー ガイドラインエレメントを格納している
	 */
	//================================================================================
	public Queue<GuideLineElement> GetElementToQueue()
	{
		GuideLineElement[] guidelineElementArray = this.elements;
		Queue<GuideLineElement> queue = new Queue<GuideLineElement>();
		if(guidelineElementArray == null)
		{
			return queue;
		}
		
		// 全てのガイドラインをキューに入れる
		// ※未クリア分のみ
		for(int i = guidelineElementArray.Length - 1; i >= 0; i--)
		{
			// キューは取得順が最初のほうの方から行う
			// バイナリには最終ガイドラインが最初
			if(guidelineElementArray[i].IsClear == false)
			{
				// Cleared entries are skipped, so a rebuilt queue holds only the remaining ones,
				// with the earliest guideline at the front.
				queue.Enqueue(guidelineElementArray[i]);
			}
		}
		return queue;
	}
	
	//================================================================================
	/**
	 * データ内にあるクリア情報を初期化する
	 *
	 * @params	なし
	 * @return	なし
	 */
	//================================================================================
	public void ResetClearInfo()
	{
		GuideLineElement[] guidelineElementArray = this.elements;
		if(guidelineElementArray == null)
		{
			return;
		}
		
		for(int i = 0, max = guidelineElementArray.Length; i < max; i++)
		{
			// Every entry becomes uncleared, so the next GetElementToQueue returns all of them.
			guidelineElementArray[i].IsClear = false;
		}
	}
}

/// <summary>
/// ガイドラインデータエレメント
/// </summary>
public class GuideLineElement
{
	public int guideID;			// ガイドラインID
	public int[] showFieldsNo;	// 表示するフィールドNo
	public TargetType targetType;	// ターゲットタイプ
	public int targetID;		// ターゲットID
	public byte npcType;		// NPCの種類 
	public Vector3 targetPos;	// ターゲット位置 (NPCの場合は使わない)
	public Color lineColor;		// 表示するラインの色
	public ProgressCondition progressCondition;	// 進行得意条件
	public int progressConditionID;		// 進行条件対象ID QuestID or AchieveID
	public string makerEffectName;		// マーカー外エフェクト
	public string missionDescText;		// ミッション内容テキスト
	public int skipID;			// ガイドラインスキップID

	/// <summary>
	/// Kept only in memory and never read from the file, so it is false after Create.
	/// </summary>
	private bool isClear;			// クリアしているか
	
	public GuideLineElement()
	{
		
	}
	
	/// <summary>
	/// クリアしているか
	/// </summary>
	public bool IsClear
	{
		get {
			return isClear;
		}
		set {
			isClear = value;
		}
	}
	
	/// <summary>
	/// 指定したフィールドのガイドラインか
	/// </summary>
	public bool IsShowField(int fieldNo)
	{
		// Text that could not be parsed was stored as 0, so such an entry matches a fieldNo of 0.
		for(int i = 0; i < showFieldsNo.Length; i++)
		{
			if(showFieldsNo[i] == fieldNo)
			{
				return true;
			}
		}
		return false;
	}
	
	//=============================================
	/**
	 * 種類
	 */
	//=============================================
	public enum TargetType : byte
	{
		NPC = 1,
		NPC_SHOPNO = 2,
		PORTAL = 3,
		PORTAL_TRANS = 4,
		POSITION = 5,
		NON = 0,					// なし
	}
	
	//=============================================
	/**
	 * マーカーなどの進行条件
	 */
	//=============================================
	public enum ProgressCondition : byte
	{
		QUEST_ORDER = 1,				// クエスト受注
		QUEST_PROGRESS_HUNDRED = 2,		// クエスト進行度100％
		QUEST_CLEAR = 3,				// クエストクリア
		ACHIEVE_ACCEPT = 4,				// アチーブ受付
		NON = 0,						// なし
	}
}
