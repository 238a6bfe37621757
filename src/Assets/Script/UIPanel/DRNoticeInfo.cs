using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Popup that shows one image for a clicked mail item, for a URL requested from outside, or for a
/// queue of system notices shown one after another.
/// </summary>
public class DRNoticeInfo : MonoBehaviour {

	[System.Serializable]
	public class Notice_Root_Child {
		public GameObject Btn_Close;
		public GameObject Mail_BG_Sprite;
		public GameObject Upgrade_Set;
	}
	public Notice_Root_Child noticeRoot;					// 팝업에 사용되는 스프라이트.

	public UITexture NoticeTexture;							// 내용이 그려질 텍스쳐.

	Vector3 localScale = new Vector3(1, 1, 1);				// 전체 사이즈.

	private Common.Packet.CS_MAIL_INFO i_info;				// 우편 내용.

	private GameObject objShowMailList;						// 우편리스트에서 클릭한 우편.
	private bool ZENRILIANotice;									// 외부 요청 공지 팝업창 표시확인.

	Queue<Texture2D> queueNoticeTexture = new Queue<Texture2D>();			// 팝업 표시 텍스쳐.

	DRShowMailList mailList;

	/// <summary>
	/// 팝업창 생성되면서 해상도 갱신하여 표시.
	/// </summary>
	private void Start() {
		// 현재 해상도에 맞는 표시하기.
		SetPanelCurResolution();

		// 로긴 되어있지 않으면 팝업창 끔.
		if(!DRDataStorageMgr.instance.IsLogin()) {
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// 해상도에 맞게 여러가지 처리 해줌.
	/// </summary>
	public void SetPanelCurResolution() {

		// 16:9 이나 16:10 (예외 처리)
		switch(DRGameMgr.instance.CurResolution) {
		// 4:3 scales to 0.9 and unlisted ratios to 0.83. 3:2, 16:9 and 16:10 keep full size.
		case DRGameMgr.eResolution.R3_2:
			localScale = new Vector3(1f, 1f, 1f);
			break;
		case DRGameMgr.eResolution.R4_3:
			localScale = new Vector3(0.9f, 0.9f, 0.9f);
			break;
		case DRGameMgr.eResolution.R16_9:
			localScale = new Vector3(1f, 1f, 1f);
			break;
		case DRGameMgr.eResolution.R16_10:
			localScale = new Vector3(1f, 1f, 1f);
			break;
		default:
			localScale = new Vector3(0.83f, 0.83f, 0.83f);
			break;
		}
	}

	/// <summary>
	/// OnEnable.
	/// </summary>
	private void OnEnable() {

		// 로긴되어 있지 않으면.
		if(!DRDataStorageMgr.instance.IsLogin()) {
			// Without login the popup takes no input. ShowMailNotice turns the collider back on.
			gameObject.collider.enabled = false;
		}
	}

	/// <summary>
	/// 우편리스트에서 우편 아이템 클릭했을 때.
	/// </summary>
	/// <param name="i_obj_ShowMailList"></param>
	public void ShowMailNotice(GameObject i_obj_ShowMailList) {
		
		// State from the previous mail is cleared first, so nothing here acts on an earlier item.
		i_info = null;
		objShowMailList = null;
		mailList = null;

		if(i_obj_ShowMailList != null) {

			objShowMailList = i_obj_ShowMailList;
			mailList = i_obj_ShowMailList.GetComponent<DRShowMailList>();

			if(mailList != null) {
				i_info = mailList.MailInfo;
			}
		}

		// 인식되어야 한다.
		gameObject.collider.enabled = true;

		// 이벤트 공지.
		noticeRoot.Btn_Close.SetActive(false);
		noticeRoot.Mail_BG_Sprite.SetActive(false);
		noticeRoot.Upgrade_Set.SetActive(false);

		// 여기서 받은 이미지 경로로 이미지를 받아 온다.
		StartCoroutine(ShowMailImage(i_info.m_sURL));
	}

	/// <summary>
	/// 외부에서 메일 형식으로 공지사항 요청했을 때.
	/// </summary>
	/// <param name="url"></param>
	public void ShowMailNotice(string url) {

		// Marks this as an external notice, so Click_Cancle hides the popup instead of advancing
		// the notice queue.
		ZENRILIANotice = true;

		// The loading circle stays up until ShowMailImage gets the image without error.
		DRClickOpenMission.instance.Loading_Circle_Panel.SetActive(true);
		DRClickOpenMission.instance.Loading_Circle_Panel.transform.FindChild("Btn_Close").gameObject.SetActive(true);

		// 인식되어야 한다.
		gameObject.collider.enabled = true;

		// 이벤트 공지.
		noticeRoot.Btn_Close.SetActive(false);
		noticeRoot.Mail_BG_Sprite.SetActive(false);
		noticeRoot.Upgrade_Set.SetActive(false);

		// 여기서 받은 이미지 경로로 이미지를 받아 온다.
		StartCoroutine(ShowMailImage(url));
	}

	/// <summary>
	/// 시스템에서 준 정보로 공지사항 띄우기.
	/// </summary>
	/// <param name="i_info"></param>
	public void ShowNotice(Common.Packet.CS_GAME_NOTICE_INFO[] i_info) {
		
		// 없을 경우 다음으로.
		if(i_info == null || i_info.Length <= 0) {
			NoticeNextStep();
			return;
		}

		// The queue is emptied so notices from an earlier call are not shown again.
		if(queueNoticeTexture != null) {
			queueNoticeTexture.Clear();
		}
		else {
			queueNoticeTexture = new Queue<Texture2D>();
			queueNoticeTexture.Clear();
		}

		// One slot per notice. A null notice leaves its slot null.
		string[] i_url = new string[i_info.Length];
		for(int i = 0; i < i_info.Length; ++i) {

			if(i_info[i] != null) {
				i_url[i] = (string)i_info[i].m_ImgURL;
			}
		}
		StartCoroutine(GetNoticeTexture(i_url));
	}

	/// <summary>
	/// 공지사항 띄울 때 텍스쳐 다 받은 텍스쳐 리스트에서 보이게 하기.
	/// </summary>
	void NoticeNextStep() {
		// 도착한 공지사항이 없을 경우.
		if(queueNoticeTexture == null || queueNoticeTexture.Count <= 0) {
			// End of the notice chain: with nothing queued, the attendance reward request is sent
			// and the popup hides.
			DRNetworkMgr.instance.SEND_PACKET_CG_SYSTEM_ATTENDANCE_REWARD_SYN();

			// 이미지 소멸.
			gameObject.SetActive(false);
			return;
		}

		// 0번째 큐 보여주기.
		if(queueNoticeTexture.Count > 0) {

			// 닫기 버튼과 배경화면 보임.
			noticeRoot.Btn_Close.SetActive(true);
			noticeRoot.Mail_BG_Sprite.SetActive(true);
			noticeRoot.Upgrade_Set.SetActive(true);
			gameObject.SetActive(true);

			// Dequeue removes the texture as it is shown, so the next OK or Cancel moves on to the
			// following notice.
			NoticeTexture.mainTexture = queueNoticeTexture.Dequeue();
		}
	}

	/// <summary>
	/// 우편 이미지 보여주기.
	/// </summary>
	/// <returns></returns>
	IEnumerator ShowMailImage(string url)
	{
		using (WWW www = new WWW(url)) {

			yield return www;

			// On error nothing changes: the loading circle stays up and the popup parts stay
			// hidden until the user cancels.
			if(www.error == null)
			{
				DRClickOpenMission.instance.Loading_Circle_Panel.SetActive(false);
				DRClickOpenMission.instance.Loading_Circle_Panel.transform.FindChild("Btn_Close").gameObject.SetActive(false);

				// 닫기 버튼과 배경화면 보임.
				noticeRoot.Btn_Close.SetActive(true);
				noticeRoot.Mail_BG_Sprite.SetActive(true);
				noticeRoot.Upgrade_Set.SetActive(true);
				NoticeTexture.mainTexture = www.texture;
			}
		}
	}

	/// <summary>
	/// 공지사항 표시 텍스쳐 받아오기.
	/// </summary>
	/// <param name="url"></param>
	/// <returns></returns>
	IEnumerator GetNoticeTexture(string[] url) {

		// Every 0.1 s, while the "Review_Reward" key exists, the review reward request is resent
		// when its value is 1 in the main scene. The loop leaves only once the key is gone.
		while(true) {
			yield return new WaitForSeconds(0.1f);

			if(PlayerPrefs.HasKey("Review_Reward")) {
				Debug.Log("Review_Reward ___ HasKey");

				if(PlayerPrefs.GetInt("Review_Reward") == 1 && Application.loadedLevelName == "Main_Secne") {
					DRNetworkMgr.instance.SEND_PACKET_CG_SYSTEM_REQUEST_REVIEW_REWARD_SYN();
				}
			}
			else {
				break ;
			}
		}

		// Notices start only after the review reward step ends or the key is removed, so they
		// never overlap that flow.
		while(true) {
			yield return new WaitForSeconds(0.1f);

			if(!DRDataStorageMgr.instance.IsReviewRewardStep()) {
				break;
			}

			if(!PlayerPrefs.HasKey("Review_Reward")) {
				break;
			}
		}

		DRClickOpenMission.instance.Loading_Circle_Panel.SetActive(true);
		DRClickOpenMission.instance.Loading_Circle_Panel.transform.FindChild("Btn_Close").gameObject.SetActive(true);

		// Downloads run one at a time in array order and failures are skipped. The queue can end
		// up shorter than the URL list, or empty if every download fails.
		int iCnt = 0;

		while(iCnt < url.Length) {

			using (WWW www = new WWW(url[iCnt])) {

				yield return www;
				
				if(www.error == null)
				{
					// 이미지 큐 에 넣기.
					queueNoticeTexture.Enqueue(www.texture);
				}
			}
			iCnt++;
		} 
		DRClickOpenMission.instance.Loading_Circle_Panel.SetActive(false);
		DRClickOpenMission.instance.Loading_Circle_Panel.transform.FindChild("Btn_Close").gameObject.SetActive(false);

		// 마무리 작업.
		NoticeNextStep();
	}

	/// <summary>
	/// 마무리.
	/// </summary>
	private void OnDestroy() {

		if(queueNoticeTexture != null) {

			while(queueNoticeTexture.Count > 0) {

				if(queueNoticeTexture.Peek() != null) {
					Destroy(queueNoticeTexture.Dequeue());
				}
				else {
					queueNoticeTexture.Dequeue();
				}
			}
			queueNoticeTexture.Clear();
			queueNoticeTexture = null;
		}

		if(NoticeTexture != null) {
			NoticeTexture = null;
		}

		if(i_info != null) {
			i_info = null;
		}

		if(objShowMailList != null) {
			objShowMailList = null;
		}

		if(mailList != null) {
			mailList = null;
		}

		if(noticeRoot != null) {
			noticeRoot = null;
		}
	}

	/// <summary>
	/// 확인버튼.
	/// </summary>
	private void Click_OK() {

		// 시스템 메세지.
		if(objShowMailList == null) {
			// No mail item means a system notice: OK shows the next queued one instead of closing.
			NoticeNextStep();
			i_info = null;
			objShowMailList = null;
			mailList = null;
			return ;
		}

		// 보상일 경우.
		if(i_info.m_MessageType == Common.eMailType.eMailType_EventReward) {

			// 보상 우편 삭제.
			DRNetworkMgr.instance.SEND_PACKET_CG_COMMUNITY_REQUEST_MAIL_ATTACH_RECEIVE_AND_DELETE_SYN(i_info.m_MessageNo);

			// The item's buttons stop taking input once the receive-and-delete request is sent.
			mailList.Btn_Delete.collider.enabled = false;
			mailList.Btn_Get.collider.enabled = false;
			mailList.Btn_Read.collider.enabled = false;
			mailList.Btn_Reply.collider.enabled = false;

			mailList.Btn_Get.SetActive(false);
			mailList.Btn_Get_Done.SetActive(true);

			mailList.Btn_Get_Sprite.color = new Color(0.5f, 0.5f, 0.5f, 1f);
			mailList.Btn_Read_Sprite.color = new Color(0.5f, 0.5f, 0.5f, 1f);
			mailList.Btn_Reply_Sprite.color = new Color(0.5f, 0.5f, 0.5f, 1f);
		}
		else if(i_info.m_MessageType == Common.eMailType.eMailType_Notice) {

			// 일단은 읽음 처리만.
			DRNetworkMgr.instance.SEND_PACKET_CG_COMMUNITY_REQUEST_MAIL_READ_SYN(i_info.m_MessageNo);

			mailList.Btn_Get_Sprite.color = new Color(0.5f, 0.5f, 0.5f, 1f);
			mailList.Btn_Read_Sprite.color = new Color(0.5f, 0.5f, 0.5f, 1f);
			mailList.Btn_Reply_Sprite.color = new Color(0.5f, 0.5f, 0.5f, 1f);
		}

		gameObject.SetActive(false);

		i_info = null;
		objShowMailList = null;
		mailList = null;
	}

	/// <summary>
	/// 취소 버튼.
	/// </summary>
	private void Click_Cancle() {
		
		// 시스템 메세지.
		if(objShowMailList == null) {
			// An external notice closes directly. A system notice continues the queue.
			if(ZENRILIANotice) {
				ZENRILIANotice = false;
				gameObject.SetActive(false);
			}
			else {
				NoticeNextStep();
			}
			i_info = null;
			objShowMailList = null;
			mailList = null;
			return ;
		}

		// 공지일 경우를 제외하면 끄기만 한다.
		if(i_info.m_MessageType == Common.eMailType.eMailType_Notice) {

			// Only notice mail is marked read on cancel. Other mail types just close.
			DRNetworkMgr.instance.SEND_PACKET_CG_COMMUNITY_REQUEST_MAIL_READ_SYN(i_info.m_MessageNo);

			mailList.Btn_Get_Sprite.color = new Color(0.5f, 0.5f, 0.5f, 1f);
			mailList.Btn_Read_Sprite.color = new Color(0.5f, 0.5f, 0.5f, 1f);
			mailList.Btn_Reply_Sprite.color = new Color(0.5f, 0.5f, 0.5f, 1f);
		}

		gameObject.SetActive(false);

		i_info = null;
		objShowMailList = null;
		mailList = null;
	}

	/// <summary>
	/// 로딩 서클에서 취소 버튼 눌렀을 때.
	/// </summary>
	private void Click_Cancle_Loading_Circle() {

		// Stops the downloads and the review wait loops, so NoticeNextStep is not reached after
		// the user cancels.
		StopAllCoroutines();

		gameObject.SetActive(false);
		
		i_info = null;
		objShowMailList = null;
		mailList = null;

		DRClickOpenMission.instance.Loading_Circle_Panel.SetActive(false);
		DRClickOpenMission.instance.Loading_Circle_Panel.transform.FindChild("Btn_Close").gameObject.SetActive(false);
	}
}
