/*
 * Holds point-threshold reward rows for ranked battles and guild contests, and filters them by
 * mode. The MasterData base parses them on first use from a versioned binary table, and each row
 * is read in a fixed field order. findArray and the isPvReward and isGvReward flags all compare
 * the raw mode byte with LEAGUE_MODE.
 */
using System.Collections.Generic;

/*
 * ランキング対戦/ギルド対抗報酬テーブル
 */
public class LeaguePointRewardData : MasterData<LeaguePointRewardElement> {

	public LeaguePointRewardData() {}

	protected override void Create(FileDataInputStream dis, short version, int element_count) {

		LeaguePointRewardElement[] _elements = new LeaguePointRewardElement[element_count];
		this.elements = _elements;

		for (int ii = 0; ii < element_count; ii++) {
			dis.seekElementAt(ii);
			LeaguePointRewardElement element = _elements[ii] = new LeaguePointRewardElement();
			element.reward_id = dis.readInt();
			element.mode = dis.readByte();
			element.need_point = dis.readInt();
			element.item_id = dis.readInt();
			element.item_num = dis.readInt();

			// gain_gp is the last field of a row and exists only from version 1, so rows of older
			// tables keep 0.
			if (version >= 1) // あぷろだに置いてあるversion管理するマスターに含まれてるので大丈夫だと思うが、怖いので一応チェック
			{
				element.gain_gp = dis.readInt();
			}
		}
	}

	/// <summary>
	/// Linear scan in table order. For example, mode 2 (GVG) returns only the GVG rows, and a mode
	/// with no rows gives an empty array, not null. Reading elements may trigger the base class's
	/// lazy parse.
	/// </summary>
	public LeaguePointRewardElement[] findArray(byte mode) {
		LeaguePointRewardElement[] elementArray = this.elements;
		List<LeaguePointRewardElement> resultList = new List<LeaguePointRewardElement>();
		for (int index = 0, count = elementArray.Length; index < count; ++index) {
			if (elementArray[index].mode == mode) {
				resultList.Add(elementArray[index]);
			}
		}
		return resultList.ToArray();
	}
}

public class LeaguePointRewardElement {
	public enum LEAGUE_MODE : byte {
		INVALID = 0,
		PVP,
		GVG
	};

	/** 報酬ID */
	public int reward_id = 0;
	/** モード */
	public byte mode = (byte)LEAGUE_MODE.INVALID;
	/** 必要ポイント */
	public int need_point = 0;
	/** アイテムID */
	public int item_id = 0;
	/** アイテム数 */
	public int item_num = 0;
	/** 花数報酬 */
	public int gain_gp = 0;

	public bool isPvReward {
		get { return (mode == (byte)LEAGUE_MODE.PVP); }
	}

	public bool isGvReward {
		get { return (mode == (byte)LEAGUE_MODE.GVG); }
	}
	public override string ToString() {
		return string.Format(
			"reward_id:{0} mode:{1} need_point:{2} item_id:{3} item_num:{4} gain_gp:{5}\n",
			reward_id,
			(LEAGUE_MODE)mode,
			need_point,
			item_id,
			item_num,
			gain_gp
		);
	}
}
