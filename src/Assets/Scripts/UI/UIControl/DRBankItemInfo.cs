/*
 * Holds the scene references for one bank product entry: event badges, image, bonus, price and
 * quantity labels.
 */
using UnityEngine;

public class DRBankItemInfo : MonoBehaviour {


	public GameObject BuyEvent;

	public GameObject DiscountEvent;

	public UISprite ItemImage;

	public GameObject ExtraBonus;

	public UILabel ExtraBonusLabel;

	public UILabel Price_Label;

	public UILabel Quantity_Label;

}
