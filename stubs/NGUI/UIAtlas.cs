// Stand-in for the NGUI plug-in, written for this project: a sprite atlas.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
