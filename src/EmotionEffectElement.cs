/// <summary>
/// One effect choice in an emotion's list, with its play time and selection weight.
/// </summary>
public class EmotionEffectElement
{
    //リストID
    public int id;

    //エフェクトID
    public string effect_id;

    //表示フレーム
    public float play_time;

    //エフェクト発生確率
    public float probability;

    public EmotionEffectElement() { }
}
