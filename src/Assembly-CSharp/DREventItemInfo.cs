/*
 * Holds inspector-assigned references to one event item's animation object, sprites, label and
 * star lines.
 */
using UnityEngine;

public class DREventItemInfo : MonoBehaviour 
{
	public GameObject SelectAnimation;
	
	public GameObject RoulletSprite;
	public UILabel ItemLabel;
	public UISprite ItemSprite;
	public UISprite StarLine1;
	public UISprite StarLine2;
}
