/// <summary>
/// Data for one emotion: motions, display text, icon, flags and timings read by EmotionData, plus
/// release state and an effect list id.
/// </summary>
public class EmotionElement
{
    public byte emotion_no;
    public byte weapon_category;
    public string emotion_name;
    public string motion_type1;
    public string motion_type2;
    public string motion_type3;
    public float motion1_playTime;
    public string emotion_Description;
    public string iconPath;
    public bool weapon_Disp;
    public bool loopFlag;
    public float break_time;
    public float motion3_playTime;
    public string action_tag_name;

    //リリースデータ。無い場合はデフォルトとしてクエストID0、IemID0とする。
    public int clear_quest;
    //エフェクトデータ。指定無しデフォルトはNone。ユニークエフェクトが無い場合を考慮
    public int effect;

    public int itemNumber;
    /// <summary>
    /// Starts true; EmotionData clears it only through its release check or restored flags.
    /// </summary>
    public bool release;
    /// <summary>
    /// The number EmotionData lookups match on; before format version 8 it equals emotion_no.
    /// </summary>
    public int emotion_no_two;

    public EmotionElement() {
        emotion_no = 0;
        weapon_category = 0;
        emotion_name = string.Empty;
        motion_type1 = string.Empty;
        motion_type2 = string.Empty;
        motion_type3 = string.Empty;
        motion1_playTime = 0;
        emotion_Description = string.Empty;
        iconPath = string.Empty;
        weapon_Disp = false;
        loopFlag    = false;
        break_time  = 0.0f;
        motion3_playTime = 0.0f;

        clear_quest = 0;
        effect = 0;
        itemNumber = 0;
        release = true;

        emotion_no_two  = 0;
    }

    #region GetRandomStartEffect

    /// <summary>
    /// Picks from the global emotion effect lists using effect as the list id, so an emotion whose
    /// effect has no list gets null.
    /// </summary>
    public EmotionEffectElement GetRandomStartEffect(int random_value)
    {
        return GlobalResources.GLOBAL_RESOURCES.emotionEffectData.GetRandomEffect(this.effect, random_value);
    }

    #endregion
}
