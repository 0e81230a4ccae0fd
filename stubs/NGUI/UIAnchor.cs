// Stand-in for the NGUI plug-in, written for this project: an anchor that UI is placed under.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
}
