/*
 * Records, per player and quest, whether a guerrilla quest accept notification is pending, and
 * builds quest sort keys. Records live either in the static notifyList or in PlayerPrefs keys of
 * the form GueAcc-player-quest. Every public call rereads the constant to choose between them, so
 * records written under one mode are not seen after the constant changes. Clearing, setting and
 * querying all route through the same mode check.
 */
using System;
using UnityEngine;
using PluginsOnly;

public class QuestUtilBase
{
    // PlayerPrefs保存用のクエスト受注フラグ情報
    class QuestNotifyInfo
    {
        /// <summary>
        /// notify_start starts false, which isGuerrillaAcceptNotify reads as still needing a
        /// notification.
        /// </summary>
        public QuestNotifyInfo(int player_no, int quest_id)
        {
            this.player_no = player_no;
            this.quest_id = quest_id;
        }

        public override string ToString()
        {
            return string.Format("player_no:{0} quest_id:{1} notify_start:{2}\n", this.player_no, this.quest_id, this.notify_start);
        }

        public int player_no;
        public int quest_id;
        public bool notify_start = false;
    }
    /// <summary>
    /// Stays null until the first AddNotifyInfo and is used only when the new mode is enabled.
    /// </summary>
    private static QuestNotifyInfo[] notifyList = null;

    /// <summary>
    /// A missing constant counts as disabled; otherwise the first value is parsed as an int and any
    /// positive value enables the new mode.
    /// </summary>
    public static bool IsEnableNewGuerrillaNotify()
    {
        ConstElement constElement = GlobalResources.GLOBAL_RESOURCES.constData.Find(GameConstants.USE_NEW_GUERRILLA_QUEST_NOTIFY);
        int v = (constElement != null) ? int.Parse(constElement.value[0]) : 0;

        return (v > 0);
    }

    /// <summary>
    /// ソート用の文字列を取得
    /// </summary>
    /// <returns></returns>
    /// <param name="_questElement"></param>
    /// <param name="_shop_no">指定のshop_noのみ優先するため</param>
    public static string GetQuestSortName(QuestElement _questElement, params int[] _shop_no)
    {
        // Builds shopMatch-worldType:id with 00 sorting before 01. For a shop match on a world
        // quest with id 42, the key is 00-00:0000000042. Padding to ten digits makes text order
        // follow numeric order for non-negative ids.
        string questType = (_questElement.isWorldQuest || _questElement.isWorldBossQuest || _questElement.isGuerrillaRaidQuest) ? "00" : "01";
        string question = isEqualShopNo(_questElement, _shop_no) ? "00" : "01";

        return question + "-" + questType + ":" + _questElement.quest_id.ToString("D10");
    }

    /// <summary>
    /// 指定のshop_noとクエストのshop_noをチェック
    /// </summary>
    /// <returns></returns>
    /// <param name="_questElement"></param>
    /// <param name="_shop_no"></param>
    public static bool isEqualShopNo(QuestElement _questElement, params int[] _shop_no)
    {
        // An empty list never matches. A first shop number of 0 or less, or a quest shop_no of 0
        // or less, matches anything. Otherwise the quest shop_no must appear somewhere in the
        // array.
        if (_shop_no.Length <= 0)
            return false;

        if (_shop_no[0] > 0 && _questElement.shop_no > 0)
        {
            if (Array.Exists(_shop_no, (int item) =>
            {
                return item == _questElement.shop_no;
            }) == false)
                return false;
        }

        return true;
    }

    /// <summary>
    /// ゲリラクエストの受注通知キーが有るか
    /// </summary>
    /// <param name="_player_no"></param>
    /// <param name="_quest_id"></param>
    /// <returns></returns>
    public static bool isExistGuerrillaAcceptNotifyKey(int _player_no, int _quest_id)
    {
        // In the new mode this checks for a record in notifyList; in the old mode it checks for
        // the PlayerPrefs key.
        if (IsEnableNewGuerrillaNotify())
        {
            return (FindNotifyInfo(_player_no, _quest_id) != null);
        }
        else
        {
            return PlayerPrefs.HasKey("GueAcc-" + _player_no + "-" + _quest_id);
        }
    }

    /// <summary>
    /// クエスト受注フラグの値を保存
    /// </summary>
    /// <param name="_player_no"></param>
    /// <param name="_quest_id"></param>
    /// <param name="_num">1受注時に通知する、違うなら通知しない</param>
    public static void SetIntGuerrillaAccept(int _player_no, int _quest_id, int _num)
    {
        // The new mode keeps only whether _num equals 1, while the old mode stores the raw
        // integer.
        if (IsEnableNewGuerrillaNotify())
        {
            AddNotifyInfo(_player_no, _quest_id, _num);
        }
        else
        {
            PlayerPrefs.SetInt("GueAcc-" + _player_no + "-" + _quest_id, _num);
        }
    }

    /// <summary>
    /// クエスト受注フラグの値を返す
    /// </summary>
    /// <param name="_player_no"></param>
    /// <param name="_quest_id"></param>
    /// <returns>true:通知する false:通知しない</returns>
    public static bool isGuerrillaAcceptNotify(int _player_no, int _quest_id)
    {
        // True when no record exists. After SetIntGuerrillaAccept with 1, both modes return false.
        // In the old mode a missing key reads as 0 and returns true.
        if (IsEnableNewGuerrillaNotify())
        {
            QuestNotifyInfo quest_notify_info = FindNotifyInfo(_player_no, _quest_id);
            if (quest_notify_info != null)
            {
                return !quest_notify_info.notify_start;
            }
            else
            {
                return true;
            }
        }
        else
        {
            return (PlayerPrefs.GetInt("GueAcc-" + _player_no + "-" + _quest_id) == 0);
        }
    }

    /// <summary>
    /// 通知初期化（クエスト未受注状態にする）
    /// </summary>
    /// <param name="_player_no"></param>
    public static void GuerrillaAcceptNotifyClear(int _player_no)
    {
        // The new mode drops every record for the player. The old mode writes 0 only to keys that
        // already exist for quests in guerrillaRaidQuestIdArray, so other keys stay as they are.
        if (IsEnableNewGuerrillaNotify())
        {
            if (notifyList != null)
            {
                ArrayUtilityPluginsOnly.RemoveAll(ref notifyList, (QuestNotifyInfo info) =>
                {
                    return info.player_no == _player_no;
                });
            }
        }
        else
        {
            int[] ids = GlobalResources.GLOBAL_RESOURCES.questData.guerrillaRaidQuestIdArray;

            foreach (int id in ids)
            {
                QuestElement questElement = GlobalResources.GLOBAL_RESOURCES.questData.find(id);
                if (questElement != null && isExistGuerrillaAcceptNotifyKey(_player_no, questElement.quest_id))
                {
                    SetIntGuerrillaAccept(_player_no, questElement.quest_id, 0);
                }
            }
        }
    }

    /// <summary>
    /// Returns null in the old mode or when no entry matches; otherwise it returns the first entry
    /// for the player and quest pair.
    /// </summary>
    private static QuestNotifyInfo FindNotifyInfo(int _player_no, int _quest_id)
    {
        QuestNotifyInfo result = null;

        if (IsEnableNewGuerrillaNotify() && notifyList != null)
        {
            int index = ArrayUtilityPluginsOnly.FindIndex(notifyList, (QuestNotifyInfo info) =>
            {
                return info.player_no == _player_no && info.quest_id == _quest_id;
            });
            if (index >= 0)
            {
                result = notifyList[index];
            }
        }

        return result;
    }

    /// <summary>
    /// Updates a matching entry in place or appends a new one, so this path keeps at most one entry
    /// for each player and quest pair.
    /// </summary>
    private static void AddNotifyInfo(int _player_no, int _quest_id, int _num)
    {
        if (IsEnableNewGuerrillaNotify())
        {
            bool notify_start = (_num == 1);

            if (notifyList == null)
            {
                // An empty array lets FindIndex and Add work without a separate null branch.
                notifyList = new QuestNotifyInfo[0];
            }

            int index = ArrayUtilityPluginsOnly.FindIndex(notifyList, (QuestNotifyInfo info) =>
            {
                return info.player_no == _player_no && info.quest_id == _quest_id;
            });
            if (index >= 0)
            {
                notifyList[index].notify_start = notify_start;
            }
            else
            {
                QuestNotifyInfo new_info = new QuestNotifyInfo(_player_no, _quest_id);
                new_info.notify_start = notify_start;

                ArrayUtilityPluginsOnly.Add(ref notifyList, new_info);
            }
        }
    }
}
