// Stand-in for the NGUI plug-in, written for this project: fits a camera to a screen rectangle.
using UnityEngine;

public class UIViewport : MonoBehaviour
{
    // Size of the view in world units at full screen.
    public float fullSize = 1f;
}
