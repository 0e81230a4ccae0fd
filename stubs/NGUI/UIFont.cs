// Stand-in for the NGUI plug-in, written for this project: a font asset for labels.
using UnityEngine;

public class UIFont : MonoBehaviour
{
}
