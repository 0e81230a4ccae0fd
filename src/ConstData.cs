/*
 * Loads named constant records, each a name with three string values, from a binary stream and
 * answers lookups by name. After loading, create gathers every record named QuestRandomAutoAccept
 * into groups keyed by its third value. Each group holds trigger and accept quest numbers in
 * stream order. dispose clears the records, and create resets the groups too, so create can be
 * called again to reload.
 */
using System.Collections.Generic;
using PluginsOnly;

public class ConstData
{
    public ConstData()
    {
        this.element_count = 0;
        this.elements = null;
        this.autoAcceptList = null;
    }

    public bool create(byte[] bytes, int size)
    {
        ByteArrayInputStream ist = new ByteArrayInputStream(bytes, size);
        if (ist == null)
        {
            return false;
        }

        bool rv = create(ist);

        ist = null;

        return rv;
    }

    public bool create(InputStream ist)
    {
        // The previous data is cleared first, the auto-accept groups with it.
        dispose();
        // dispose leaves the auto-accept groups alone, so they are reset here to keep stale groups
        // from surviving when the new data has none.
        autoAcceptList = null;

        FileDataInputStream dis = new FileDataInputStream(ist);
        dis.readHeader();
        element_count = dis.readInt();
        // A count of zero leaves elements null, and every lookup then returns empty, null or 0.
        if (element_count > 0)
        {
            elements = new ConstElement[element_count];
        }
        for (int i = 0; i < element_count; i++)
        {
            dis.seekElementAt(i);
            elements[i] = new ConstElement();
            ConstElement e = elements[i];

            e.const_name = dis.readUtf8Len1();

            // Each record reads as many strings as ConstElement allocates, which is three.
            for (int j = 0; j < e.value.Length; j++)
            {
                e.value[j] = dis.readUtf8Len2();
            }
        }

        #region イベントクエスト受注のランダムノードに対応した自動受注情報の作成
        List<ConstElement> autoAcceptElementList = FindList("QuestRandomAutoAccept");
        if (autoAcceptElementList.Count > 0)
        {
            // Starts empty and grows one group at a time as new group numbers appear.
            autoAcceptList = new QuestRandomAutoAcceptGroupInfo[0];
            //個別に収集
            for (int i = 0; i < autoAcceptElementList.Count; i++)
            {
                // The three values are parsed as trigger quest, accepted quest and group number. A
                // non-numeric value throws from int.Parse and stops the load.
                int triggerQNO = int.Parse(autoAcceptElementList[i].value[0]);
                int acceptQNO = int.Parse(autoAcceptElementList[i].value[1]);
                int groupNo = int.Parse(autoAcceptElementList[i].value[2]);
                // For example, records (10,11,1), (12,13,1) and (20,21,2) produce two groups:
                // group 1 with two entries and group 2 with one.
                int findGroupIndex = ArrayUtilityPluginsOnly.FindIndex<QuestRandomAutoAcceptGroupInfo>(autoAcceptList, info=> { return info.groupNo == groupNo; });
                if (findGroupIndex >= 0)
                {
                    autoAcceptList[findGroupIndex].AddInfo(new QuestRandomAutoAcceptInfo(triggerQNO, acceptQNO, groupNo));
                }
                else
                {
                    QuestRandomAutoAcceptGroupInfo addInfo = new QuestRandomAutoAcceptGroupInfo();
                    addInfo.groupNo = groupNo;
                    addInfo.AddInfo(new QuestRandomAutoAcceptInfo(triggerQNO, acceptQNO, groupNo));
                    ArrayUtilityPluginsOnly.Add<QuestRandomAutoAcceptGroupInfo>(ref autoAcceptList, addInfo);
                }
            }
        }
        #endregion
        return true;
    }

    public void dispose()
    {
        if (null != elements)
        {
            // Slots are set to null before the array is dropped, and the count is reset with it.
            for (int i = 0; i < element_count; i++)
            {
                if (null != elements[i])
                {
                    elements[i] = null;
                }
            }
            elements = null;
            element_count = 0;
        }
    }


    public int? GetIntValueTry(string const_name)
    {
        ConstElement element = Find(const_name);
        if (element != null)
        {
            // Returns null only when the name is absent. A value that is not an integer throws
            // rather than returning null.
            return int.Parse(element.value[0]);
        }
        return null;
    }



    /// <summary>
    /// An empty or disposed table leaves elements null, and nothing is found. The first match wins
    /// when a name repeats.
    /// </summary>
    public ConstElement Find(string const_name)
    {
        // An empty or disposed table leaves elements null, and nothing is found. The first match
        // wins when a name repeats.
        if (null == elements)
        {
            return null;
        }
        foreach (ConstElement element in elements)
        {
            if (element.const_name == const_name)
            {
                return element;
            }
        }
        return null;
    }

    public List<ConstElement> FindList(string const_name)
    {
        List<ConstElement> retList = new List<ConstElement>();
        if (null == elements)
        {
            return retList;
        }
        foreach (ConstElement element in elements)
        {
            if (element.const_name == const_name)
            {
                retList.Add(element);
            }
            
        }
        return retList;
    }



    /// <summary>
    /// Only the first entry's trigger in each group is checked. With the example groups above,
    /// quest 10 gives true but quest 12 gives false.
    /// </summary>
    public bool IsRandomAutoAcceptQuest(int quest_no)
    {
        if (autoAcceptList != null)
        {
            for (int i = 0; i < autoAcceptList.Length; i++)
            {
                if (autoAcceptList[i].infoS.Length > 0)
                {
                    if (autoAcceptList[i].infoS[0].triggerQuestNo == quest_no)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    public int GetEverydayLoginBonus(int day)
    {
        if (null == elements)
        {
            return 0;
        }
        foreach (ConstElement element in elements)
        {
            // The name is the prefix followed by the day number, so day 3 matches the prefix plus
            // "3". A missing day gives 0.
            if (element.const_name == GameConstants.LOGIN_BONUS_CONST_NAME + day)
            {
                return int.Parse(element.value[0]);
            }
        }
        return 0;
    }

    #region   イベントクエスト受注のランダムノードに対応した自動受注情報の作成

    private class QuestRandomAutoAcceptInfo
    {
        public int triggerQuestNo;
        public int acceptQuestNo;
        public int groupNo;
        public QuestRandomAutoAcceptInfo()
        {
            triggerQuestNo = 0;
            acceptQuestNo = 0;
            groupNo = 0;
        }

        public QuestRandomAutoAcceptInfo(int triggerQuestNo,int acceptQuestNo,int groupNo)
        {
            this.triggerQuestNo = triggerQuestNo;
            this.acceptQuestNo = acceptQuestNo;
            this.groupNo = groupNo;
        }
    }

    private class QuestRandomAutoAcceptGroupInfo
    {
        public int groupNo;
        public QuestRandomAutoAcceptInfo[] infoS;
        public QuestRandomAutoAcceptGroupInfo()
        {
            this.groupNo = 0;
            infoS = new QuestRandomAutoAcceptInfo[0];
        }

        public void AddInfo(QuestRandomAutoAcceptInfo info)
        {
            ArrayUtilityPluginsOnly.Add<QuestRandomAutoAcceptInfo>(ref infoS, info);
        }
    }

    QuestRandomAutoAcceptGroupInfo[] autoAcceptList;
    #endregion

    public int element_count;
    public ConstElement[] elements;
}
