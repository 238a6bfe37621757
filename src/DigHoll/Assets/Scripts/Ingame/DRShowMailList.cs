/*
 * Draws one row of a mail list and sends that row's button clicks to the shared DRClickMail
 * script, using the row's object name and the mail's message number. After a request goes out, the
 * click handlers turn off button colliders so the same row can't send it twice. OnDelete, OnGet
 * and OnRead then give the row its finished look. ClickGet, ClickRead and OnGet all branch on
 * MailInfo.m_MessageType, so MailInfo must be set before any button is used.
 */
using UnityEngine;

public class DRShowMailList : MonoBehaviour
{
	public GameObject Btn_Delete;
	public GameObject Btn_Get;
	public GameObject Btn_Read;
	public GameObject Btn_Reply;

	public GameObject Btn_Delete_Done;
	public GameObject Btn_Get_Done;

	public UISprite Btn_Delete_Sprite;
	public UISprite Btn_Get_Sprite;
	public UISprite Btn_Read_Sprite;
	public UISprite Btn_Reply_Sprite;

	public GameObject MailIcon_Sprite;
	public GameObject UserIcon_Sprite;

	public UILabel MailTitleLabel;
	public UILabel MailNoteLabel;

	public DRClickMail scriptClickMail;

	public int MailIndex;
	public Common.Packet.CS_MAIL_INFO MailInfo;
	bool isReply = false;

    public string mFromFriendName = string.Empty;

	/// <summary>
	/// Right after the request, all four colliders are disabled so no second request for this mail
	/// can go out. CloseMailBox does not turn them back on.
	/// </summary>
	void ClickDelete()
	{
		scriptClickMail.ClickDelete(this.name, MailInfo.m_MessageNo);
		Btn_Delete.collider.enabled = false;
		Btn_Get.collider.enabled = false;
		Btn_Read.collider.enabled = false;
		Btn_Reply.collider.enabled = false;
	}

	void ClickGet()
	{
		isReply = false;


		// Only three mail kinds are handled. Any other type, or a System mail whose
		// m_ContentsIndex is not 1, sends nothing and leaves the row unchanged.
		if(MailInfo.m_MessageType == Common.eMailType.eMailType_InGame)
		{
            // In-game mail passes the sender from mFromFriendName and also greys every sprite (0.5
            // grey, full alpha) at once. The other two branches only block clicks.
            scriptClickMail.ClickGet(this.name, MailInfo.m_MessageNo, Common.eMailType.eMailType_InGame, mFromFriendName);
			Btn_Delete.collider.enabled = false;
			Btn_Get.collider.enabled = false;
			Btn_Read.collider.enabled = false;
			Btn_Reply.collider.enabled = false;
			
			Btn_Delete_Sprite.color = new Color(0.5f, 0.5f, 0.5f, 1f);
			Btn_Get_Sprite.color = new Color(0.5f, 0.5f, 0.5f, 1f);
			Btn_Read_Sprite.color = new Color(0.5f, 0.5f, 0.5f, 1f);
			Btn_Reply_Sprite.color = new Color(0.5f, 0.5f, 0.5f, 1f);
		}
		else if(MailInfo.m_MessageType == Common.eMailType.eMailType_EventReward)
		{
			scriptClickMail.ClickGet(this.name, MailInfo.m_MessageNo, Common.eMailType.eMailType_EventReward, string.Empty);
			Btn_Delete.collider.enabled = false;
			Btn_Get.collider.enabled = false;
			Btn_Read.collider.enabled = false;
			Btn_Reply.collider.enabled = false;
		}
		else if(MailInfo.m_MessageType == Common.eMailType.eMailType_System && 
		   MailInfo.m_ContentsIndex == 1)
		{
            scriptClickMail.ClickGet(this.name, MailInfo.m_MessageNo, Common.eMailType.eMailType_System, string.Empty);
			Btn_Delete.collider.enabled = false;
			Btn_Get.collider.enabled = false;
			Btn_Read.collider.enabled = false;
			Btn_Reply.collider.enabled = false;
		}
		
	}

	void ClickRead()
	{
		if(MailInfo.m_MessageType == Common.eMailType.eMailType_Notice)
		{
			// For notices, the loading panel and its Btn_Close child are shown. The Read collider
			// stays off until OnRead turns it back on.
			DRClickOpenMission.instance.Loading_Circle_Panel.SetActive(true);
			DRClickOpenMission.instance.Loading_Circle_Panel.transform.FindChild("Btn_Close").gameObject.SetActive(true);
			Btn_Read.collider.enabled = false;
			scriptClickMail.ClickRead(this.name, MailInfo.m_MessageNo);
		}
		else if(MailInfo.m_MessageType == Common.eMailType.eMailType_EventReward)
		{
			// Event reward mail only opens a gift popup with m_ContentsIndex; nothing is sent to
			// DRClickMail.
			DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Mail_Get_Find_Gift, MailInfo.m_ContentsIndex);
		}
	}

	void ClickReply()
	{
		isReply = true;
		scriptClickMail.ClickGet(this.name, MailInfo.m_MessageNo, Common.eMailType.eMailType_EventReward, string.Empty);
	}

	/// <summary>
	/// Sets the four sprites back to plain white. Colliders and the Done objects are left as they
	/// are.
	/// </summary>
	public void CloseMailBox()
	{
		Btn_Delete_Sprite.color = new Color(1f, 1f, 1f, 1f);
		Btn_Get_Sprite.color = new Color(1f, 1f, 1f, 1f);
		Btn_Read_Sprite.color = new Color(1f, 1f, 1f, 1f);
		Btn_Reply_Sprite.color = new Color(1f, 1f, 1f, 1f);
	}

	public void OnDelete()
	{
		Btn_Delete_Sprite.color = new Color(0.5f, 0.5f, 0.5f, 1f);
		Btn_Delete.SetActive(false);
		Btn_Delete_Done.SetActive(true);

		Btn_Get_Sprite.color = new Color(0.5f, 0.5f, 0.5f, 1f);
		Btn_Read_Sprite.color = new Color(0.5f, 0.5f, 0.5f, 1f);
		Btn_Reply_Sprite.color = new Color(0.5f, 0.5f, 0.5f, 1f);
	}

	/// <summary>
	/// Uses the same branches as ClickGet: each of the three kinds swaps Btn_Get for Btn_Get_Done.
	/// In-game mail is greyed, and the other two have their colliders turned off again here.
	/// </summary>
	public void OnGet()
	{
		if(MailInfo.m_MessageType == Common.eMailType.eMailType_InGame)
		{
			Btn_Get.SetActive(false);
			Btn_Get_Done.SetActive(true);

			Btn_Delete_Sprite.color = new Color(0.5f, 0.5f, 0.5f, 1f);
			Btn_Get_Sprite.color = new Color(0.5f, 0.5f, 0.5f, 1f);
			Btn_Read_Sprite.color = new Color(0.5f, 0.5f, 0.5f, 1f);
			Btn_Reply_Sprite.color = new Color(0.5f, 0.5f, 0.5f, 1f);
		}
		else if(MailInfo.m_MessageType == Common.eMailType.eMailType_EventReward)
		{
			Btn_Get.SetActive(false);
			Btn_Get_Done.SetActive(true);
			Btn_Delete.collider.enabled = false;
			Btn_Get.collider.enabled = false;
			Btn_Read.collider.enabled = false;
			Btn_Reply.collider.enabled = false;
		}
		else if(MailInfo.m_MessageType == Common.eMailType.eMailType_System && 
		   MailInfo.m_ContentsIndex == 1)
		{
			Btn_Get.SetActive(false);
			Btn_Get_Done.SetActive(true);
			Btn_Delete.collider.enabled = false;
			Btn_Get.collider.enabled = false;
			Btn_Read.collider.enabled = false;
			Btn_Reply.collider.enabled = false;
		}
	}

	/// <summary>
	/// Greys the Read sprite but turns its collider back on, so the notice can be opened again. It
	/// then shows both notice roots and hands this row's GameObject to ShowMailNotice.
	/// </summary>
	public void OnRead()
	{
		Btn_Read_Sprite.color = new Color(0.5f, 0.5f, 0.5f, 1f);
		Btn_Read.collider.enabled = true;
		
		DRMainUIStateMgr.instance.Notice_Root.gameObject.SetActive(true);
		scriptClickMail.obj_Notice_Root.SetActive(true);
		scriptClickMail.obj_Notice_Root.GetComponent<DRNoticeInfo>().ShowMailNotice(gameObject);
	}
}
