/*
 * Loads the WvW field-object table from a versioned binary master file into read-only
 * WvWObjectElement records and searches them. create reads each record's placement, mob numbers
 * and text fields, filling version-gated values with defaults for older files, then passes
 * everything to the element constructor. Each element classifies itself by comparing varName
 * against the string constants, and keeps one mob number per force in mobNos. FindByMobNo and
 * IsWvWMobObject match a number against all four of those entries. Lookups return null, false or
 * an empty list when no table is loaded.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PluginsOnly;

public class WvWObjectData
{
	public int		element_count;
	public WvWObjectElement[]	elements;

	public WvWObjectData()
	{
		element_count	= 0;
		elements		= null;
	}

	public bool create( byte[] bytes, int size )
	{
		ByteArrayInputStream bis = new ByteArrayInputStream( bytes, size );
		if( bis == null ) { return false; }
		bool result = create( bis );			//読み込み
		bis = null;
		return result;
	}

	public bool create( InputStream ist )
	{
		dispose();

		FileDataInputStream dis = new FileDataInputStream( ist );
		short ver;
		dis.readHeader( out ver );				//header確認

		element_count = dis.readInt();
		// With no records the array stays null, and the lookups find nothing.
		if( element_count > 0 ) { elements = new WvWObjectElement[element_count]; }

		for( int j = 0; j < element_count; j++ )
		{
			dis.seekElementAt( j );
			var id = dis.readInt();
			var varName = dis.readUtf8Len1();
			var fieldNo = dis.readInt();
			// Position is three floats in x, y, z order, since arguments are evaluated left to
			// right, followed by one Y-axis rotation value.
			var pos = new Vector3( dis.readFloat(), dis.readFloat(), dis.readFloat() );
			var rot = dis.readFloat();
			var portalNo = dis.readInt();
			var defaultMobNo = dis.readInt();

			var resName = dis.readUtf8Len1();
			var explain = dis.readUtf8Len1();
			var inGameName = string.Empty;
			var icon = string.Empty;

			// Versions gate trailing fields: 2 adds the in-game name, 3 an icon, 4 per-force mob
			// numbers and 5 two flag bytes. Missing ones keep the empty string, 0 or false set
			// here.
			if (2 <= ver)
			{
				inGameName = dis.readUtf8Len1();
			}

			if (3 <= ver)
			{
				icon = dis.readUtf8Len1();
			}

			int mobNoRed = 0, mobNoBlue = 0, mobNoGreen = 0;
			if (4 <= ver)
			{
				mobNoRed = dis.readInt();
				mobNoBlue = dis.readInt();
				mobNoGreen = dis.readInt();
			}

			var stationaryFlg = false;
			var passFlg = false;
			if (5 <= ver)
			{
				// Convert.ToBoolean on a byte is true for any nonzero value.
				stationaryFlg = Convert.ToBoolean(dis.readByte());
				passFlg = Convert.ToBoolean(dis.readByte());
			}

			// The last four strings fill the params array, so addAttr holds resource name,
			// explanation, in-game name and icon at indexes 0 to 3.
			elements[j] = new WvWObjectElement(
				id, varName, fieldNo, pos, rot, portalNo,
				defaultMobNo, mobNoRed, mobNoBlue, mobNoGreen,
				stationaryFlg, passFlg,
				resName, explain, inGameName, icon);
		}

		return true;
	}



	public void dispose()
	{
		if( elements != null )
		{
			for( int j = 0; j < element_count; j++ )
			{
				if( elements[j] != null ) { elements[j] = null; }
			}
			elements = null;
			element_count = 0;
		}
	}

	/// <summary>
	/// IDからオブジェクトを検索
	/// </summary>
	/// <param name="id"></param>
	/// <returns></returns>
	public WvWObjectElement FindByID(int id)
	{
		if (elements == null) { return null; }
		foreach (var ele in elements)
		{
			if (ele.id == id)
			{
				return ele;
			}
		}

		return null;
	}

	/// <summary>
	/// モブ番号からオブジェクトを検索
	/// </summary>
	/// <param name="mobNo"></param>
	/// <returns></returns>
	public WvWObjectElement FindByMobNo(int mobNo)
	{
		// Returns the first element using mobNo for any force, including the default NONE entry.
		if (elements == null) { return null; }
		foreach (var ele in elements)
		{
			if (ele.CheckMobNo(mobNo))
			{
				return ele;
			}
		}

		return null;
	}

	/// <summary>
	/// フィールド番号から何らかのオベリスクを検索する
	/// </summary>
	/// <param name="fieldID"></param>
	/// <returns></returns>
	public WvWObjectElement FindObeliskByFieldID(int fieldID)
	{
		if (elements == null) { return null; }
		return elements.Find(ele => ele.isObeliskObject && ele.fieldNo == fieldID);
	}

	/// <summary>
	/// オベリスクになりうるオブジェクトを全て取得する
	/// </summary>
	/// <returns></returns>
	public List<WvWObjectElement> GetObelisks()
	{
		// An unloaded table yields a new empty list rather than null.
		if (elements == null) { return new List<WvWObjectElement>(); }
		return elements.FindAll(ele => ele.isObeliskObject);
	}

	/// <summary>
	/// 指定したモブ番号がこのデータ専用のモブ番号か？
	/// </summary>
	/// <param name="mobNo"></param>
	/// <returns></returns>
	public bool IsWvWMobObject(int mobNo)
	{
		// Same test as FindByMobNo, reduced to whether any element matched.
		if (elements == null) { return false; }
		foreach(var ele in elements)
		{
			if (ele.CheckMobNo(mobNo))
			{
				return true;
			}
		}

		return false;
	}
}

public class WvWObjectElement
{
	/// <summary>
	/// varName is compared to these by string equality; InstallationWeapon matches the text
	/// "Weapon", not its field name.
	/// </summary>
	public static readonly string Obelisk = "Obelisk";								//オベリスク
	public static readonly string RespawnObject = "RespawnObject";					//リスポーンポイント
	public static readonly string ObjectControl = "ObjectControl";					//操作オブジェクト
	public static readonly string CORE = "Core";								//コア 
	public static readonly string Gardian = "Gardian";							//ガーディアン
	public static readonly string GateDef = "GateDef";							//壁
	public static readonly string BaseReturnPortal = "BaseReturnPortal";		//拠点帰還ポータル
	public static readonly string SpecialMonster = "SpecialMonster";			//特別なモンスター
	public static readonly string BattleExistPortal = "BattleExistPortal";		//フィールド帰還ポータル
	public static readonly string InstallationWeapon = "Weapon";				//破壊兵器
	public static readonly string WeaponControl = "WeaponControl";				//兵器操作
	public static readonly string WeaponCreate = "WeaponCreate";				//兵器生成


	public readonly int		id;					//オブジェクトID
	public readonly string varName;				//用途名
	public readonly int		fieldNo;			//フィールド番号
	public readonly Vector3 pos;				//フィールド設置位置
	public readonly float	rot;				//フィールド設置回転Y軸
	public readonly int		portalNo;			//タッチしたときに表示するポータル番号
	/// <summary>
	/// Keyed by force: NONE holds the default mob number, and RED, BLUE and GREEN hold the
	/// per-force ones.
	/// </summary>
	public readonly CompactDictionary<WvWForceType, int> mobNos;			//モブ番号（その他）
	public readonly int     dispTime;
	public readonly List<string> addAttr;

	public readonly bool stationaryFlg;			//フィールド移動禁止フラグ
	public readonly bool passFlg;			//通過フラグ

	public WvWObjectElement(
		int id,
		string varName,
		int fieldNo,
		Vector3 pos,
		float rot,
		int portalNo,
		int defaultMobNo, int mobNoRed, int mobNoBlue, int mobNoGreen,
		bool stationaryFlg,
		bool passFlg,
		params string[] addAttr)
	{
		this.id = id;
		this.varName = varName;
		this.fieldNo = fieldNo;
		this.pos = pos;
		this.rot = rot;
		this.portalNo = portalNo;
		this.mobNos = new CompactDictionary<WvWForceType, int>();
		this.mobNos.Add(WvWForceType.NONE, defaultMobNo);
		this.mobNos.Add(WvWForceType.RED, mobNoRed);
		this.mobNos.Add(WvWForceType.BLUE, mobNoBlue);
		this.mobNos.Add(WvWForceType.GREEN, mobNoGreen);
		this.stationaryFlg = stationaryFlg;
		this.passFlg = passFlg;
		this.addAttr = new List<string>(addAttr);
	}
	
	/// <summary>
	/// 用途名が「オベリスク」か？
	/// </summary>
	public bool isObeliskObject { get { return varName == Obelisk; } }

	/// <summary>
	/// 用途名が「リスポーンポイント」か？
	/// </summary>
	public bool isRespawnObject { get { return varName == RespawnObject; } }

	/// <summary>
	/// 用途名が「操作オブジェクト」か？
	/// </summary>
	public bool isObjectControlObject { get { return varName == ObjectControl; } }

	/// <summary>
	/// 用途名が「コア」か？
	/// </summary>
	public bool isCoreObject { get { return varName == CORE; } }

	/// <summary>
	/// 用途名が「ガーディアン」か？
	/// </summary>
	public bool isGardianObject { get { return varName == Gardian; } }

	/// <summary>
	/// 用途名が「壁」か？
	/// </summary>
	public bool isGateDefObject { get { return varName == GateDef; } }

	/// <summary>
	/// 用途名が「拠点帰還ポータル」か？
	/// </summary>
	public bool isBaseReturnPortal { get { return varName == BaseReturnPortal; } }

	/// <summary>
	/// 用途名が「特別なモンスター」か？
	/// </summary>
	public bool isSpecialMonster { get { return varName == SpecialMonster; } }

	/// <summary>
	/// 用途名が「フィールド帰還ポータル」か？
	/// </summary>
	public bool isBattleExistPortal { get { return varName == BattleExistPortal; } }

	/// <summary>
	/// 用途名が「設置型兵器」か？
	/// </summary>
	public bool isInstallationWeapon { get { return varName == InstallationWeapon; } }

	/// <summary>
	/// 用途名が「兵器生成」か？
	/// </summary>
	public bool isWeaponCreate { get { return varName == WeaponCreate; } }

	/// <summary>
	/// 用途名が「兵器操作」か？
	/// </summary>
	public bool isWeaponControl { get { return varName == WeaponControl; } }

	/// <summary>
	/// 用途名が「占領ポイントか？」
	/// </summary>
	public bool isOccupyObject { get { return isObeliskObject || isCoreObject || isGateDefObject; } }

	/// <summary>
	/// 用途名が「建物・NPC系オブジェクトか？」
	/// </summary>
	public bool isNPCObject { get { return isRespawnObject || isObjectControlObject || isWeaponCreate || isWeaponControl; } }

	/// <summary>
	/// 所望の軍団番号に対応するモブ番号を取得する。存在しない場合はデフォルトの値を返す
	/// </summary>
	/// <param name="type"></param>
	/// <returns></returns>
	public int GetMobNoOrDefault(WvWForceType type)
	{
		// All four force keys are always added in the constructor; a force whose number is 0 (none
		// in the file, or a table before version 4) falls back to the default as well.
		return mobNos.ContainsKey(type) && mobNos[type] != 0 ? mobNos[type] : mobNos[WvWForceType.NONE];
	}

	/// <summary>
	/// 指定したモブ番号がこのオブジェクトで使用するモブ番号に関連するかチェックする
	/// </summary>
	public bool CheckMobNo(int mobNo)
	{
		// Forces without their own number store 0, so CheckMobNo(0) is true for any object that
		// has such a force, e.g. every object read from a table before version 4.
		var ret = false;
		for (int i = 0; i < mobNos.Values.Count; i++)
		{
			if (mobNos.Values[i] == mobNo)
			{
				ret = true;
				break;
			}
		}
		return ret;
	}
}
