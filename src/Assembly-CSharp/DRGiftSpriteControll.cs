/*
 * Hides whichever of the three gift sprites are assigned; the null checks skip unassigned fields,
 * so any subset may be wired.
 */
using UnityEngine;

public class DRGiftSpriteControll : MonoBehaviour 
{
	public UISprite		GoldPackage;
	public UISprite		Item;
	public UISprite		Pet;
	
	public void AllDisable()
	{
		if (GoldPackage != null)
		{
			GoldPackage.gameObject.SetActive(false);
		}
		if (Item != null)
		{
			Item.gameObject.SetActive(false);
		}
		if (Pet != null)
		{
			Pet.gameObject.SetActive(false);
		}
	}
}
