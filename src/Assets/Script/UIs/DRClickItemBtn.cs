/*
 * Swaps this object's UISprite between the pressed and released button sprite names.
 */
using UnityEngine;

public class DRClickItemBtn : MonoBehaviour {
	public void PressBtn()
	{
        transform.GetComponent<UISprite>().spriteName = "Btn_item_use_01";
	}
	public void ReleaseBtn()
	{
        transform.GetComponent<UISprite>().spriteName = "Btn_item_use_00";
	}
}
