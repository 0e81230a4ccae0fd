/*
 * Describes one cached loading image and turns its file into a texture and then an atlas.
 * LoadTexture and GetAtlas return null when the file is absent.
 */
using UnityEngine;
using System.IO;

public class LoadingImageElement
{
    /// <summary>
    /// スプライト名
    /// </summary>
    public string sprite_name;

    /// <summary>
    /// メインの横プログレスバーのY座標
    /// </summary>
    public float main_progress_y;

    /// <summary>
    /// サブの横プログレスバーのY座標
    /// </summary>
    public float sub_progress_y;

    /// <summary>
    /// ファイルのパス
    /// </summary>
    public string file_path;

    /// <summary>
    /// ファイルが存在するか
    /// </summary>
    public bool ExistsFile()
    {
        return File.Exists(file_path);
    }

    public Texture2D LoadTexture()
    {
        if (!ExistsFile())
        {
            return null;
        }

        byte[] file_bytes = File.ReadAllBytes(file_path);

        // The 2x2 size is a placeholder; LoadImage replaces it with the size of the decoded image.
        Texture2D sprite = new Texture2D(2, 2);
        sprite.LoadImage(file_bytes);
        sprite.Compress(false);
        // Apply(true, true) updates the mipmaps and marks the texture no longer readable from the
        // CPU.
        sprite.Apply(true, true);

        return sprite;
    }

    /// <summary>
    /// アトラスを生成して返す
    /// </summary>
    public UIAtlas GetAtlas()
    {
        Texture2D texture = LoadTexture();

        if (null == texture)
        {
            return null;
        }

        return UIUtil.CreateAtlas(texture, "LoadingBackgroundAtlas", sprite_name);
    }
}
