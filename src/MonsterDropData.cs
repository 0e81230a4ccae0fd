/*
 * Holds drop entries, each a monster mesh name with an item_kind_num, and fills them in the Create
 * override that the MasterData base calls. Find turns a monster number into a mesh name through
 * the MonsterData set on monster_data. It then returns the first drop entry with that mesh name,
 * or null if no entry matches or nothing is loaded.
 */
#define JP_VERSION

using UnityEngine;


/**
 * モンスターが落とすアイテム確率情報
 **/
public class MonsterDropData : MasterData<MonsterDropElement>
{
	// モンスター情報アクセス
	private	MonsterData m_monster_data;
	/// <summary>
	/// Find reads the monster through this reference, so it must be set before Find is called.
	/// </summary>
	public MonsterData monster_data { set { this.m_monster_data = value; } }

	// 初期処理
	public MonsterDropData() : base()
	{
	}

	// バイナリからドロップ情報を作成する
	protected override void Create(FileDataInputStream dis, short version, int element_count)
	{
		MonsterDropElement[] newElements = new MonsterDropElement[element_count];
		this.elements = newElements;
		for (int i = 0; i < element_count; i++) {
			dis.seekElementAt(i);

			MonsterDropElement element = newElements[i] = new MonsterDropElement();
			element.monster_mesh_name = dis.readUtf8Len1();
			element.item_kind_num = dis.readInt();
		}
	}

	// モンスター番号でドロップ情報を取得する
	public MonsterDropElement Find( int monster_no)
	{
		// モンスター情報を取得する
		Monster	monster = this.m_monster_data.find(monster_no);

		MonsterDropElement[] ets	= this.elements;
		if (ets == null) {
			return null;
		}

		// モンスターメッシュ名が一致するドロップ情報を検索する
		string	msh_name = monster.msh_name;

		foreach (MonsterDropElement et in ets) {
			if (et == null) {
				continue;
			}

			if (et.monster_mesh_name == msh_name) {
				return et;
			}
		}

		return null;
	}
}

public class MonsterDropElement
{
	public string	monster_mesh_name;
	public int		item_kind_num;

	// 初期処理
	public MonsterDropElement ()
	{
	}
}
