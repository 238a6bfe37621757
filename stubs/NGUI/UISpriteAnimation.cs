// Stand-in for NGUI 2.x UISpriteAnimation: a sprite's frame animation, switched on and off by its enabled state (the frames are art).
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
}
