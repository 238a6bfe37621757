/*
 * Shows and hides a message popup that pairs a text with a price written as a plain integer, so
 * 1500 becomes "1500"; each method changes the window's active state only when it differs from the
 * target state.
 */
using UnityEngine;

/// <summary>
/// Work : 아이템 업그레이드 등급 변화시에 뜨는 팝업.
/// </summary>
public class DRUpgradePopupMsg : MonoBehaviour {

	public GameObject popupMsgWindow;
	public UILabel popupMsgLabel;
	public UILabel popupMsgPrice;
	public UISprite popupMsg_imageSprite;
	public UISprite popupMsgYes;

	public void PopupMsg(string szPopupMsgLabel, int Price)
	{

		if (!this.popupMsgWindow.activeSelf)
		{
			this.popupMsgWindow.SetActive(true);
		}
		this.popupMsgLabel.text = szPopupMsgLabel;
		
		string price = string.Format("{0}", Price);

		this.popupMsgPrice.text = price;
	}
	
	public void Close()
	{
		if (this.popupMsgWindow.activeSelf)
		{
			this.popupMsgWindow.SetActive(false);
		}
	}	
}
