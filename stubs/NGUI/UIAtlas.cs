// Stand-in for the NGUI plug-in, written for this project: a sprite atlas.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    // A named area of the atlas texture, in pixels: outer is the whole sprite, inner its centre.
    public class Sprite
    {
        public string name = string.Empty;
        public Rect outer = new Rect(0f, 0f, 1f, 1f);
        public Rect inner = new Rect(0f, 0f, 1f, 1f);
    }

    // The material whose main texture holds the sprites.
    public Material spriteMaterial;

    public List<Sprite> spriteList = new List<Sprite>();
}
