// Stand-in for NGUI 2.x UIAtlas: a sprite atlas and the material its texture sits on.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	public Material spriteMaterial;
}
