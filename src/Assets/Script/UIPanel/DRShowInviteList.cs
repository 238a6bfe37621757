/*
 * Shows one entry in the invite list: reward labels read from CommonScripTable, an invite request
 * sent under this object's name, and a toggle between the claim and done buttons.
 */
using UnityEngine;

public class DRShowInviteList : MonoBehaviour
{	
	public GameObject Btn_Getall;
	public UISprite Btn_Getall_sprite;
	public GameObject BTn_Getall_Done;

	public UILabel GiftPointLabel;
	public UILabel GoldPointLabel;

	// 사용자 이름.
	public UILabel userName;

	// 초대 보낸 사람들 사진.
	public UITexture userTexture;

	// 사진.
	public DownloadTexture userDownLoadTexture;

	void Start () {

		GiftPointLabel.text = "+ 30p";
		GoldPointLabel.text = "+ 1,000";

		// Entries 10012 and 10051 replace the default texts. "{0:#,0}" groups thousands, so 1000
		// shows as "+ 1,000p".
		if(DRMainUIStateMgr.instance.CommonScripTable.ContainsKey(10012)) {
			GiftPointLabel.text = string.Format("+ {0}p", DRMainUIStateMgr.instance.CommonScripTable[10012].value_1);
		}

		if(DRMainUIStateMgr.instance.CommonScripTable.ContainsKey(10051)) {
			GoldPointLabel.text = string.Format("+ {0:#,0}p", DRMainUIStateMgr.instance.CommonScripTable[10051].value_1);
		}
	}

	/// <summary>
	/// 초대 하기 버튼을 눌렀을 때.
	/// </summary>
	void ClickInvite()
	{
		// The object's name is the identifier sent with the invite check.
		DRNetworkMgr.instance.SEND_PACKET_CG_COMMUNITY_FRIEND_INVITE_CHECK_SYN(transform.name);
	}
	
	public void EnableButton(bool i_enable = true)
	{
		if (i_enable)
		{
			Btn_Getall.gameObject.SetActive(true);
			BTn_Getall_Done.SetActive(false);
		}
		else
		{
			Btn_Getall.gameObject.SetActive(false);
			BTn_Getall_Done.SetActive(true);
		}
	}
	
}
