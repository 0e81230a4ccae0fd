/*
 * Loads the emotion table and tracks which emotions a player has released. create reads
 * version-gated fields from each record, sets emotion_no_two as the lookup number and, outside
 * Japanese, replaces the name and description from the string table. find and findShop skip
 * unreleased entries unless debug mode or a caller flag lets them through. Release flags can be
 * recomputed from a list of released ids, or saved and restored per player as a bool array whose
 * positions follow element order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EmotionData
{
    private bool isDebugEmotionMode;
    public bool IsDebugEmotionMode { get { return isDebugEmotionMode; } set { isDebugEmotionMode = value; } }
	public int element_count;
	public EmotionElement[] elements;

    /// <summary>
    /// Appended directly after the player number, so player 7 uses Application.persistentDataPath
    /// plus /7_EmotionReleaseData.dat.
    /// </summary>
    public string resourceName = "_EmotionReleaseData.dat";

    public EmotionData()
    {
        this.element_count = 0;
        this.elements = null;
    }
	public bool create(byte[] bytes, int size) {
		ByteArrayInputStream bais = new ByteArrayInputStream(bytes, size);
		if (bais == null)
			return false;
		bool ret_create = this.create(bais);
		bais = null;
		return ret_create;
	}
	public bool create(InputStream ist) {
		this.dispose();
		
		FileDataInputStream fdis = new FileDataInputStream(ist);
        short version;
        fdis.readHeader(out version);
										
										//	element_count
										this.element_count = fdis.readInt();
										// With no records, elements stays null, and the scans
										// below loop to element_count, which is then zero or less,
										// so they return without touching the array.
										if ( this.element_count > 0 ) {
											this.elements = new EmotionElement[this.element_count];
										}
										for ( int i=0; i < this.element_count; ++i) {
											fdis.seekElementAt( i );
											
											EmotionElement s = this.elements[i] = new EmotionElement();
											s.emotion_no		= fdis.readByte();
                                            s.weapon_category   = fdis.readByte();
											s.emotion_name		= fdis.readUtf8Len1();
											s.motion_type1      = fdis.readUtf8Len1();
											s.motion_type2      = fdis.readUtf8Len1();
											s.motion_type3      = fdis.readUtf8Len1();
											s.motion1_playTime 	= fdis.readFloat();
											s.emotion_Description		= fdis.readUtf8Len2();
											s.iconPath					= fdis.readUtf8Len1();
											// Any nonzero byte counts as true.
											s.weapon_Disp       = (fdis.readByte() != 0) ? true : false;
											s.loopFlag   		= (fdis.readByte() != 0) ? true : false;
											s.break_time		= fdis.readFloat();
											s.motion3_playTime 	= fdis.readFloat();
                                            if (version >= 3){
                                                s.action_tag_name = fdis.readUtf8Len1();
                                            }
                                            // The version 4 bool is read only to move past it.
                                            if (version >= 4)
                                            {
                                                fdis.readBool();//廃止 premium_only
                                            }

                                            //リリースデータ
                                            if (version >= 5)
                                            {
                                                s.clear_quest = fdis.readInt();
                                            }

                                            if (version >= 6)
                                            {
                                                s.effect = fdis.readInt();
                                            }
                                            if (version >= 7)
                                            {
                                                s.itemNumber = fdis.readInt();

                                                // Elements start with release set to true in their
                                                // constructor and create never sets it false; only
                                                // IsReleaseCheck and SetReleaseData can lock an
                                                // emotion.
                                                if (this.elements[i].itemNumber == 0)
                                                {
                                                    this.elements[i].release = true;
                                                }
                                            }
                                            // Before version 8 the lookup number is the byte
                                            // emotion_no widened to int. From version 8 it is a
                                            // separate int, so find, findShop and IsReleaseCheck
                                            // compare against this value, not emotion_no.
                                            s.emotion_no_two = s.emotion_no;
                                            if (version >= 8)
                                            {
                                                s.emotion_no_two = fdis.readInt();
                                            }

                                            if (StringTable.languageType != StringTable.LanguageType.JAPANESE)
                                            {
                                                string str = string.Empty;
                                                // The string keys use the same number as lookups,
                                                // for example Emotion15_1 for the name and
                                                // Emotion15_2 for the description; a missing key
                                                // keeps the file text.
                                                if (version >= 8)
                                                {
                                                    if (StringTable.XlsDataDictionary.TryGetValue("Emotion" + s.emotion_no_two + "_1", out str))
                                                    {
                                                        s.emotion_name = str;
                                                    }
                                                    if (StringTable.XlsDataDictionary.TryGetValue("Emotion" + s.emotion_no_two + "_2", out str))
                                                    {
                                                        s.emotion_Description = str;
                                                    }
                                                }
                                                else
                                                {
                                                    if (StringTable.XlsDataDictionary.TryGetValue("Emotion" + s.emotion_no + "_1", out str))
                                                    {
                                                        s.emotion_name = str;
                                                    }
                                                    if (StringTable.XlsDataDictionary.TryGetValue("Emotion" + s.emotion_no + "_2", out str))
                                                    {
                                                        s.emotion_Description = str;
                                                    }
                                                }
                                            }
                                        }

		return true;
	}
	public void dispose() {
		if (this.elements != null) {
			for ( int i=0; i < this.element_count; ++i) {
                if (elements[i] != null)
                {
                    elements[i] = null;
                }
			}
			this.elements = null;
			this.element_count = 0;
		}
	}

	public EmotionElement find(int emotionNo, bool isOpsPlayer = false) {
		for ( int i=0; i < this.element_count; ++i )
		{
			// An entry is visible if it is released, debug mode is on, or the caller passes
			// isOpsPlayer; the first visible entry with a matching number wins.
			if( elements[i].release || isDebugEmotionMode || isOpsPlayer)
			{
				if (elements[i].emotion_no_two == emotionNo)
				{
					return (elements[i]);		
				}
			}
		}

		return null;
	}

    public EmotionElement findTargetUnRelease(int emotionNo, bool isOpsPlayer = false)
    {
        for (int i = 0; i < this.element_count; ++i)
        {
            {
                // Matches on number alone, ignoring release flags and debug mode.
                if (elements[i].emotion_no_two == emotionNo)
                {
                    return (elements[i]);
                }
            }
        }

        return null;
    }

	public EmotionElement findItem(int itemNumber) {
		for ( int i=0; i < this.element_count; ++i )
		{
			// Returns the first entry with the given item number; with debug mode on, the
			// condition holds at index 0, so the first loaded entry is returned whatever the
			// number.
			if( elements[i].itemNumber == itemNumber || isDebugEmotionMode)
			{
				return (elements[i]);
			}
		}
		
		return null;
	}

    public EmotionElement findShop(int emotionNo, bool bShopShow) {
        for (int i = 0; i < this.element_count; ++i) {
            // bShopShow lets unreleased entries be found, as debug mode does.
            if (elements[i].release || bShopShow || isDebugEmotionMode ) {
                if (elements[i].emotion_no_two == emotionNo) {
                    return (elements[i]);
                }
            }
        }
        
        return null;
    }

    public void IsReleaseCheck(int [] releaseId)
    {
        int foundIndex = -1;

        // Array.Sort reorders the caller's array in place, which BinarySearch needs for a correct
        // result.
        System.Array.Sort(releaseId);

        for (int i = 0; i < this.element_count; ++i)
        {
            foundIndex = System.Array.BinarySearch(releaseId, elements[i].emotion_no_two);
            // An entry is released when its number is in the list or it has no item number. For
            // example, ids {9, 3} sort to {3, 9}, so number 9 is released, and number 4 is
            // released only if its itemNumber is 0.
            elements[i].release = (foundIndex >= 0 || elements[i].itemNumber == 0) ? true : false;
        }
    }

    public void SetReleaseData(bool [] releaseData)
    {
        // Index i of the array sets elements[i], so the array must come from GetReleaseData on a
        // table with the same order and must not be longer than element_count.
        for (int i = 0; i < releaseData.Length; i++)
        {
            elements[i].release = releaseData[i];
        }
    }

    public bool [] GetReleaseData()
    {
        List<bool> releaseList = new List<bool>();

        for(int i = 0; i < this.element_count; i++)
        {
            releaseList.Add(elements[i].release);
        }

        return releaseList.ToArray();
    }

    public void SaveReleaseData(int playerNo)
    {
        var path = Application.persistentDataPath + "/" + playerNo + resourceName;
        // Writes only when no file exists yet; an existing file is left as it is, so this does not
        // update saved flags.
        if (!System.IO.File.Exists(path))
        {
            CommonUtilBase.Seialize<bool[]>(path, GetReleaseData());
        }
    }
    
    public void LoadReleaseData(int playerNo)
    {
        var path = Application.persistentDataPath + "/" + playerNo + resourceName;
        // Without a saved file the current flags are kept.
        if (System.IO.File.Exists(path))
        {
            SetReleaseData(CommonUtilBase.Deserialize<bool[]>(path));
        }
    }

    public void DeleteReleaseData(int playerNo)
    {
        var path = Application.persistentDataPath + "/" + playerNo + resourceName;
        if (System.IO.File.Exists(path))
        {
            System.IO.File.Delete(path);
        }
    }

}
