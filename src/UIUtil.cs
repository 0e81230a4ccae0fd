using UnityEngine;

/// <summary>
/// Helpers for NGUI trees: the labels whose wording CreateUi may replace, and a one-sprite atlas.
/// </summary>
public static class UIUtil
{
    /// <summary>
    /// The labels of a UI tree, the root and inactive ones included; each is named after its object.
    /// </summary>
    public static UILabel[] GetUiChildList(GameObject root)
    {
        return root.GetComponentsInChildren<UILabel>(true);
    }

    /// <summary>
    /// Sets the text of the first label in the tree whose object has the given name.
    /// </summary>
    public static void SetUiChildStringValue(GameObject root, string childName, string text)
    {
        foreach (UILabel label in GetUiChildList(root))
        {
            if (label.name == childName)
            {
                label.text = text;
                return;
            }
        }
    }

    /// <summary>
    /// A new atlas object whose material shows the texture, with one sprite covering all of it.
    /// </summary>
    public static UIAtlas CreateAtlas(Texture2D texture, string atlasName, string spriteName)
    {
        UIAtlas atlas = new GameObject(atlasName).AddComponent<UIAtlas>();
        atlas.spriteMaterial = new Material(Shader.Find("Unlit/Transparent Colored"));
        atlas.spriteMaterial.mainTexture = texture;

        UIAtlas.Sprite sprite = new UIAtlas.Sprite();
        sprite.name = spriteName;
        sprite.outer = new Rect(0f, 0f, texture.width, texture.height);
        sprite.inner = sprite.outer;
        atlas.spriteList.Add(sprite);
        return atlas;
    }
}
