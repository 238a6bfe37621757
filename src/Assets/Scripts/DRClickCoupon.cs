/*
 * Drives the coupon popup. Opening it clears the input and shows the entry popup, and OnSubmit
 * stores the typed text. SendCheckCoupon sends that text to the server and starts a coroutine that
 * polls the network manager's ack state. The success, wrong-code and open paths all clear both the
 * label and the stored string.
 */
using UnityEngine;
using System.Collections;

public class DRClickCoupon : MonoBehaviour {
	
	public UIInput CouponInput;
	public string currentCouponStr;
	
	public void CouponOpen()
	{
		CouponInput.label.text	= string.Empty;
		currentCouponStr				= string.Empty;
		
		DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.CouponInput,0L);
	}
	
	public void CouponClose()
	{
		
	}
	
	public void OnSubmit(string str)
	{
		Debug.Log(str);
		currentCouponStr = str;
	}
	
	public void SendCheckCoupon()
	{
		// An empty code sends nothing and shows the server-error popup with code 996 after a 0.5 s
		// delay.
		if(currentCouponStr != string.Empty)
		{
			DRNetworkMgr.instance.SEND_PACKET_CG_SYSTEM_EVENT_COUPON_REWARD_SYN(currentCouponStr);
			StartCoroutine(CheckEventCoupon());
		}
		else
		{
			DRMainUIStateMgr.instance.OnDelayPopupMsg(DRMainUIStateMgr.PopupState.Server_Error, 996L, 0.5f);
		}
	}
	
	public void NotInvalidCoupon()
	{
		CouponInput.label.text	= string.Empty;
		currentCouponStr	= string.Empty;
		
		DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.CouponWrong,0L);
	}
	
	public void CouponSuccess()
	{
		CouponInput.label.text	= string.Empty;
		currentCouponStr	= string.Empty;
		
		DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.CouponCorrect,0L);
	}
	
	/// <summary>
	/// Checks the ack state every 0.6 s. Success clears the input and shows the correct-coupon
	/// popup, failure just ends the loop, and any other state keeps it polling.
	/// </summary>
	private IEnumerator CheckEventCoupon()
	{
		while(true)
		{
			yield return new WaitForSeconds(0.6f);
			
			if(DRNetworkMgr.instance.currentAckEvent == DRNetworkMgr.Packet_Ack_Event.Event_Coupon_Reward_AckSuccess)
			{
				CouponSuccess();
				break;
			}
			else if(DRNetworkMgr.instance.currentAckEvent == DRNetworkMgr.Packet_Ack_Event.Event_Coupon_Reward_AckFail)
			{
				break;
			}
			
		}
	}
}
