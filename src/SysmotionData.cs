using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The motion table: one SysmotionElement per row, its columns in declaration order. Each row is
/// handed a loader that loads its animation clip through the engine in a coroutine.
/// </summary>
public class SysmotionData : MasterData<SysmotionElement>
{
    public SysmotionData()
    {
    }

    protected override void Create(FileDataInputStream dis, short version, int element_count)
    {
        SysmotionElement[] array = new SysmotionElement[element_count];
        elements = array;
        for (int i = 0; i < element_count; i++)
        {
            dis.seekElementAt(i);
            SysmotionElement element = array[i] = new SysmotionElement();
            element.sex_no = dis.readByte();
            element.weapon_category = dis.readByte();
            element.motion_type = dis.readUtf8Len1();
            element.file_path = dis.readUtf8Len1();
            element.motion_name = dis.readUtf8Len1();
            element.voiceType = dis.readUtf8Len1();
            element.voiceStartTime = dis.readFloat();
            element.load_animation_clip = LoadAnimationClip;
        }
    }

    /// <summary>
    /// The first row of the sex, weapon type and motion name, or null. The rows carry no dual type,
    /// so dualType does not narrow the search.
    /// </summary>
    public SysmotionElement findElem(byte sex, byte weaponType, byte dualType, string motionName)
    {
        return Find(element => element.sex_no == sex && element.weapon_category == weaponType && element.motion_name == motionName);
    }

    static Coroutine LoadAnimationClip(Action<AnimationClip> dst, string file_path)
    {
        return CommonUtilBase.StartCoroutine(LoadAnimationClipTask(dst, file_path));
    }

    static IEnumerator LoadAnimationClipTask(Action<AnimationClip> dst, string file_path)
    {
        dst(Resources.Load<AnimationClip>(file_path));
        yield break;
    }
}
