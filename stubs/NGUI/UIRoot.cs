// Stand-in for the NGUI plug-in, written for this project: the root of a UI tree.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    // Height of the screen in UI units.
    public int manualHeight = 720;
}
