// Stand-in for NGUI 2.x UIButtonColor: the button part that tints the button on hover and press.
using UnityEngine;

/// <summary>
/// Empty in this stub, unlike NGUI, where UIButtonColor tints its target on hover and press.
/// </summary>
public class UIButtonColor : MonoBehaviour
{
}
