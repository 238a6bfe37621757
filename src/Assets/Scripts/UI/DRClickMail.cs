/*
 * Drives a horizontally scrolling mailbox made of one row object per mail. Each row is a child of
 * the draggable panel, named by its index and placed 145 units apart along x. SetMailCount builds
 * the rows on its first call and asks for page 1. SetMailContents fills rows from ShowCurMailCount
 * onward according to each mail's type, and dragging past the end of the list loads the next page
 * through LoadNextMail. Row buttons call ClickDelete, ClickGet or ClickRead, which record the row
 * name in ChildName; the matching OnDelete, OnGet or OnRead later finds that row by the name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DRClickMail : MonoBehaviour
{
	/// <summary>
	/// Number of mails asked for in each list request, and the most rows SetMailCount leaves
	/// visible on a later count.
	/// </summary>
	private const	int			LoadPageSize						= 12;

	public			GameObject	obj_Btn_Message;
	public			UILabel		obj_Btn_Message_Number;
	public			GameObject	obj_MailBox;
	public			GameObject	obj_Notice_Root;
	public			GameObject	obj_Mail_Child;
	public			GameObject	obj_Mail_Empty;
	public			GameObject	obj_Black_BG;
	public			UIDraggablePanel	obj_User_Panel;
	public			Texture2D	DefaultUserPhoto;
		
	/// <summary>
	/// Saved in Start and restored in OpenMailBox, together with the clip range below, so the list
	/// reopens scrolled back to its first row.
	/// </summary>
	private			Vector3		obj_User_Panel_Pos;
	private			Vector4		obj_User_Panel_Clipping_Pos;
	/// <summary>
	/// Position of row 0; row i is moved i*145 along x, so row 2 sits at -103.4957 + 290 =
	/// 186.5043.
	/// </summary>
	public			Vector3		default_MailChildPos				= new Vector3(-103.4957f, 23.32972f, 0.0f);
	public			Vector3		default_MailChildRot				= new Vector3(0.0f, 0.0f, 90.0f);
	public			Vector3		default_MailChildSca				= new Vector3(1.0f, 1.0f, 1.0f);

	/// <summary>
	/// True until the first SetMailCount call has built the rows; later calls only hide surplus
	/// rows and request a page again.
	/// </summary>
	private			bool		FirstSet							= true;
	
	/// <summary>
	/// Name of the row whose button was clicked last. It is read by OnDelete, OnGet or OnRead and
	/// emptied once that row is found, so a second click before the first is handled overwrites it.
	/// </summary>
	private			string							ChildName			= string.Empty;

	// Common.Packet.CS_MAIL_INFO save for Sort
	private			List<Common.Packet.CS_MAIL_INFO>				MailInfo;
	// mailcount
	private			int								m_iMailCount;
	// cur mailcount
	private			int								m_iCurMailCount;
	// mailchild count
	private			int								GeneratedMailChildCount;
	// yet loded mailcount
	private			int								ShowCurMailCount;
	// cur load pageid
	private			int								CurLoadPageID;
	// cur eMailType
	private			Common.eMailType				mailType			= Common.eMailType.eMailType_Max;
	// FromFriendName
	private			string							FromFriendName		= string.Empty;
	
	/// <summary>
	/// Row objects keyed by their index string. OnRead looks rows up here, while OnDelete and OnGet
	/// search the panel's children by name instead.
	/// </summary>
	private			Dictionary<string, GameObject>	mapMailChild;
	/// <summary>
	/// Handed out by GetMailItemInfo; cleared and released in OnDestroy.
	/// </summary>
	private			Queue<int>						queueMailItem		= new Queue<int>();
	
	/// <summary>
	/// Empties both collections and drops the references when the component is destroyed.
	/// </summary>
	void OnDestroy()
	{
		if(mapMailChild != null)
		{
			mapMailChild.Clear();
			mapMailChild = null;
		}
		if(queueMailItem != null)
		{
			queueMailItem.Clear();
			queueMailItem = null;
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		// 메일 차일드 오브젝트 저장할 맵
		if(mapMailChild == null)
		{
			mapMailChild = new Dictionary<string, GameObject>();
		}
		// Clears the map even when it already existed, so rows from an earlier run are not kept as
		// keys.
		mapMailChild.Clear();
		// 메일 스크롤뷰 onDragFinished 함수 등록
		obj_User_Panel.onDragFinished = onDragFinished;
		// 스크롤뷰 원본 위치 저장
		obj_User_Panel_Pos = obj_User_Panel.transform.localPosition;
		// The clip range is saved along with the position because dragging moves the panel and its
		// clipping together.
		obj_User_Panel_Clipping_Pos = obj_User_Panel.GetComponent<UIPanel>().clipRange;
		// 메일 수 요청
		DRNetworkMgr.instance.SEND_PACKET_CG_COMMUNITY_REQUEST_MAIL_COUNT_SYN();
	}
	
	// scroll view Drag 종료 시 호출
	void onDragFinished()
	{
		// Offset that would bring the content back inside the panel's bounds. Only a positive x
		// triggers a load, and the other two branches do nothing.
		Vector3 _BoundsPos = obj_User_Panel.panel.CalculateConstrainOffset(obj_User_Panel.bounds.min, obj_User_Panel.bounds.max );

		if( _BoundsPos.x < 0.0f ) 
		{
			// 당기고 있는 중
		}
		else if( _BoundsPos.x > 0.0f ) 
		{
			// 로딩
			LoadNextMail();
		} 
		else 
		{
			// 스크롤 중
		}
	}

	/// <summary>
	/// Takes a new mail count and keeps it in both m_iCurMailCount and m_iMailCount. bCountUp
	/// compares it with the previous count; going from 5 to 7 counts up, so the message button's
	/// animation plays.
	/// </summary>
	public void SetMailCount(int i_count)
	{
		m_iCurMailCount = i_count;

		bool bCountUp = false;
		if(i_count > m_iMailCount)
		{
			bCountUp = true;
		}
		
		m_iMailCount = i_count;
		
		if(m_iMailCount <= 0)
		{
			obj_Mail_Empty.SetActive(true);
		}
		else
		{
			obj_Mail_Empty.SetActive(false);
		}
		
		// The message button shows the count itself, so 0 is shown as "0".
		obj_Btn_Message_Number.text = m_iMailCount.ToString();
		// 이미 한번 세팅했으면 차일드 생성안함
		if(!FirstSet)
		{
			if( bCountUp )
			{
				obj_Btn_Message.animation.Play();
			}

			int _endchildCount = 0;
			// Visible rows are capped at one page: with 7 mails rows 7 and up are hidden, and with
			// 20 mails rows 12 and up are hidden.
			if(m_iMailCount < LoadPageSize)
			{
				_endchildCount = m_iMailCount;
			}
			else
			{
				_endchildCount = LoadPageSize;
			}
			
			// Finds rows by the names "0", "1", ..., so it relies on every child of the panel
			// being named by its index.
			for (int i=_endchildCount; i<obj_User_Panel.transform.childCount; i++)
			{
				obj_User_Panel.transform.FindChild(i.ToString()).gameObject.SetActive(false);
			}			

			// Requests page CurLoadPageID again, which CloseMailBox resets to 1.
			DRNetworkMgr.instance.SEND_PACKET_CG_COMMUNITY_REQUEST_MAIL_LIST_LOAD_SYN(CurLoadPageID, LoadPageSize);
		}
		else
		{
			// On the first call the button animation plays whenever any mail exists, and stops
			// when there is none.
			if(m_iMailCount <= 0)
			{
				obj_Btn_Message.animation.Stop();
			}
			else
			{
				obj_Btn_Message.animation.Play();
			}
			GameObject obj_mailChild = null;
			// Builds one row per mail rather than per page, so 30 mails give 30 rows before any
			// contents arrive.
			for (int i=0; i<m_iMailCount; i++)
			{
				// 메일 정리 시 로딩 순서 쉽게 하기 위해 스크롤뷰의 차일드로 생성
				obj_mailChild = Instantiate(obj_Mail_Child) as GameObject;
				
				obj_mailChild.name = i.ToString();
				obj_mailChild.transform.parent = obj_User_Panel.transform;
				obj_mailChild.transform.localPosition = new Vector3(default_MailChildPos.x + i*145, default_MailChildPos.y, default_MailChildPos.z);
				obj_mailChild.transform.localEulerAngles = default_MailChildRot;
				obj_mailChild.transform.localScale = default_MailChildSca;
				// 메일 스크롤뷰 등록
				obj_mailChild.GetComponent<UIDragPanelContents>().draggablePanel = obj_User_Panel;
				// 메일 인스턴스 세팅				
				obj_mailChild.GetComponent<DRShowMailList>().scriptClickMail = gameObject.GetComponent<DRClickMail>();
				// 메일 클릭 오브젝트 Close
				obj_mailChild.GetComponent<DRShowMailList>().CloseMailBox();

				// 리컬링 할 때 하나씩 지우고 하나 추가하기 때문에 확장시킬 메일 자식 저장
				mapMailChild.Add(i.ToString(),obj_mailChild);
			}
			GeneratedMailChildCount = m_iMailCount;
			
			// Page IDs start at 1, and LoadNextMail counts upward from here.
			CurLoadPageID = 1;
			DRNetworkMgr.instance.SEND_PACKET_CG_COMMUNITY_REQUEST_MAIL_LIST_LOAD_SYN(CurLoadPageID, LoadPageSize);
			FirstSet = false;
		}
	}

	/// <summary>
	/// Uses ShowCurMailCount as the index of the next row to fill. With 12 rows filled and 20
	/// mails, row "12" is shown as loading and page 2 is requested.
	/// </summary>
	void LoadNextMail()
	{
		GameObject	obj_mailChild = null;
		if(obj_User_Panel.transform.FindChild(ShowCurMailCount.ToString()))
		{
			obj_mailChild = obj_User_Panel.transform.FindChild(ShowCurMailCount.ToString()).gameObject;
		}
		
		// Once every mail has a filled row, the next row is hidden and nothing more is requested.
		if( ShowCurMailCount >= m_iCurMailCount )
		{
			if( obj_mailChild != null )
			{
				obj_mailChild.SetActive(false);
			}
			return;
		}

		if( obj_mailChild == null )
		{
			// 메일 정리 시 로딩 순서 쉽게 하기 위해 스크롤뷰의 차일드로 생성
			obj_mailChild = Instantiate(obj_Mail_Child) as GameObject;
			obj_mailChild.name = ShowCurMailCount.ToString();
			obj_mailChild.transform.parent = obj_User_Panel.transform;
			obj_mailChild.transform.localPosition = new Vector3(default_MailChildPos.x + ShowCurMailCount*145, default_MailChildPos.y, default_MailChildPos.z);
			obj_mailChild.transform.localEulerAngles = default_MailChildRot;
			obj_mailChild.transform.localScale = default_MailChildSca;
			// 메일 스크롤뷰 등록
			obj_mailChild.GetComponent<UIDragPanelContents>().draggablePanel = obj_User_Panel;
			// 메일 인스턴스 세팅				
			obj_mailChild.GetComponent<DRShowMailList>().scriptClickMail = gameObject.GetComponent<DRClickMail>();
		}

		// The indexer is used because the row may already be a key from the first build, where Add
		// was used.
		mapMailChild[obj_mailChild.name] = obj_mailChild;
		// Shows a blank note and a loading title with both icons hidden until SetMailContents
		// fills the row.
		obj_mailChild.GetComponent<DRShowMailList>().MailNoteLabel.text = string.Empty;
		obj_mailChild.GetComponent<DRShowMailList>().MailTitleLabel.text = "MAIL LODING...";
		obj_mailChild.GetComponent<DRShowMailList>().MailIcon_Sprite.SetActive(false);
		obj_mailChild.GetComponent<DRShowMailList>().UserIcon_Sprite.SetActive(false);

		// 더 커야 하면 잠깐 이동 시킴
		Vector3 TargetPos = Vector3.zero;
		// A SpringPanel is only present once the panel has been sprung; its target is then moved
		// 150 along -x, about one row width (145), at strength 13.
		if(obj_User_Panel.GetComponent<SpringPanel>() != null)
		{
			TargetPos = obj_User_Panel.GetComponent<SpringPanel>().target;
			SpringPanel.Begin(obj_User_Panel.gameObject, new Vector3(TargetPos.x-150, TargetPos.y, TargetPos.z), 13);
		}
		
		CurLoadPageID++;
		DRNetworkMgr.instance.SEND_PACKET_CG_COMMUNITY_REQUEST_MAIL_LIST_LOAD_SYN(CurLoadPageID, LoadPageSize);
	}
	
	public void DeleteLoadNextMail()
	{	
		// Asks for a single mail, passing CurLoadPageID*LoadPageSize as the first argument; on
		// page 2 that is 24.
		DRNetworkMgr.instance.SEND_PACKET_CG_COMMUNITY_REQUEST_MAIL_LIST_LOAD_SYN(CurLoadPageID*LoadPageSize, 1);
	}

	/// <summary>
	/// Resets the scroll before the open animation, stops the message button's animation and shows
	/// the dark background.
	/// </summary>
	void OpenMailBox()
	{
		// 그리기 전에 init 위치로 변경시킴
		obj_User_Panel.transform.localPosition = obj_User_Panel_Pos;
		obj_User_Panel.GetComponent<UIPanel>().clipRange = obj_User_Panel_Clipping_Pos;
		
		obj_Btn_Message.animation.Stop();
		
		obj_Black_BG.SetActive(true);
		StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation(null, DRGameMgr.eResolution.Error, obj_MailBox, DRGameMgr.eResolution.Error, DRMainUIStateMgr.UIState.Main));
	}

	/// <summary>
	/// Fills rows starting at ShowCurMailCount. With ShowCurMailCount 12 and 3 entries, rows 12, 13
	/// and 14 are filled, ShowCurMailCount becomes 15, and rows 15 and up are hidden.
	/// </summary>
	public void SetMailContents(Common.Packet.CS_MAIL_INFO[] i_info)
	{
		DRShowMailList scriptMail		= null;
		GameObject obj_mailChild		= null;
		Common.Packet.CS_MEMBER_FRIENDS_INFO friendsInfo = null;
		int _CurIndex					= 0;

		for(int _Idx=0; _Idx<i_info.Length; _Idx++)
		{
			_CurIndex = ShowCurMailCount;
			_CurIndex += _Idx;
			friendsInfo = null;

			// 로딩 페이지 날라가 있으면 변수 저장
			if(obj_User_Panel.transform.FindChild((_CurIndex).ToString()))
			{
				obj_User_Panel.transform.FindChild((_CurIndex).ToString()).gameObject.SetActive(true);
				scriptMail = obj_User_Panel.transform.FindChild((_CurIndex).ToString()).gameObject.GetComponent<DRShowMailList>();
			}
			else
			{
				// 로딩 페이지 없으면 생성
				// 메일 정리 시 로딩 순서 쉽게 하기 위해 스크롤뷰의 차일드로 생성
				obj_mailChild = Instantiate(obj_Mail_Child) as GameObject;
				obj_mailChild.name = (_CurIndex).ToString();
				obj_mailChild.transform.parent = obj_User_Panel.transform;
				obj_mailChild.transform.localPosition = new Vector3(default_MailChildPos.x + (_CurIndex)*145, default_MailChildPos.y, default_MailChildPos.z);
				obj_mailChild.transform.localEulerAngles = default_MailChildRot;
				obj_mailChild.transform.localScale = default_MailChildSca;
				// 메일 스크롤뷰 등록
				obj_mailChild.GetComponent<UIDragPanelContents>().draggablePanel = obj_User_Panel;
				// 메일 인스턴스 세팅				
				obj_mailChild.GetComponent<DRShowMailList>().scriptClickMail = gameObject.GetComponent<DRClickMail>();

				scriptMail = obj_mailChild.GetComponent<DRShowMailList>();
				mapMailChild[obj_mailChild.name] = obj_mailChild;
			}

			if(scriptMail != null)
			{
				// Turns every button and icon off first, so a reused row does not keep buttons
				// from the mail it showed before.
				InitMailList(scriptMail);
				scriptMail.mFromFriendName = string.Empty;
			}

			// A null entry leaves its row blank but still counts toward ShowCurMailCount.
			if(i_info[_Idx] == null)
			{
				continue;
			}
			
			// 우편함 입성 아이템
			// 1. In Game Message						: 닉네임이 날라옴(친구로 추가하면 이미지나오고 친구표시 나옴)
			if(i_info[_Idx].m_MessageType == Common.eMailType.eMailType_InGame)
			{
				scriptMail.MailInfo = i_info[_Idx];
				// 버튼 UI ON
				scriptMail.Btn_Get.SetActive(true);
				scriptMail.Btn_Get.collider.enabled = true;
				// 유저 사진 ON
				scriptMail.UserIcon_Sprite.SetActive(true);

				// 친구 정보
				if (DRDataStorageMgr.instance.GetFriendsInfo(i_info[_Idx].m_FromUserNo) != null)
				{
					friendsInfo = DRDataStorageMgr.instance.GetFriendsInfo(i_info[_Idx].m_FromUserNo);
				}

				// m_ContentsIndex 세팅
				// 0 : 세이브 업로드 알림
				if(i_info[_Idx].m_ContentsIndex == 0)
				{
					// 타이틀
					scriptMail.MailTitleLabel.text = DRMainUIStateMgr.instance.notiTable[414].notiDesc;
					// 유저 사진
					if (scriptMail.UserIcon_Sprite.GetComponent<UITexture>() != null)
					{
						// ShowMailImage runs as a coroutine, so the default photo shows until the
						// download finishes.
						StartCoroutine(ShowMailImage("PlatformUserUrl",scriptMail.UserIcon_Sprite.GetComponent<UITexture>()));
					}
					// 노트
					scriptMail.MailNoteLabel.text = string.Format(DRMainUIStateMgr.instance.notiTable[415].notiDesc, "TargetUserName");
				}
				// 1 : 세이브 추천 알림
				else if(i_info[_Idx].m_ContentsIndex == 1)
				{
					// 타이틀
					scriptMail.MailTitleLabel.text = DRMainUIStateMgr.instance.notiTable[601].notiDesc;
					// 유저 사진
					if (scriptMail.UserIcon_Sprite.GetComponent<UITexture>() != null)
					{
						StartCoroutine(ShowMailImage("PlatformUserUrl",scriptMail.UserIcon_Sprite.GetComponent<UITexture>()));
					}
					// 노트
					scriptMail.MailNoteLabel.text = string.Format(DRMainUIStateMgr.instance.notiTable[602].notiDesc, "TargetUserName", 0);
				}
			}
			// 2. Notice Or Event						: 이미지
			else if(i_info[_Idx].m_MessageType == Common.eMailType.eMailType_Notice)
			{
				scriptMail.MailInfo = i_info[_Idx];
				scriptMail.Btn_Delete.SetActive(true);
				scriptMail.Btn_Delete.collider.enabled = true;
				scriptMail.Btn_Read.SetActive(true);
				scriptMail.Btn_Read.collider.enabled = true;
				
				scriptMail.MailIcon_Sprite.SetActive(true);
				
				scriptMail.MailTitleLabel.text = i_info[_Idx].m_sTitle;
				scriptMail.MailNoteLabel.text = i_info[_Idx].m_sContent;;
			}
			// 3. Event Reward							: NEW
			else if(i_info[_Idx].m_MessageType == Common.eMailType.eMailType_EventReward)
			{
				scriptMail.MailInfo = i_info[_Idx];

				// An event reward with content index 0 or below offers Get; a higher index offers
				// Delete and Read.
				if(i_info[_Idx].m_ContentsIndex <= 0)
				{
					// 버튼 UI ON
					scriptMail.Btn_Get.SetActive(true);
					scriptMail.Btn_Get.collider.enabled = true;
				}
				else
				{
					// 버튼 UI ON
					scriptMail.Btn_Delete.SetActive(true);
					scriptMail.Btn_Delete.collider.enabled = true;
					scriptMail.Btn_Read.SetActive(true);
					scriptMail.Btn_Read.collider.enabled = true;
				}

				scriptMail.MailIcon_Sprite.SetActive(true);
				
				scriptMail.MailTitleLabel.text = i_info[_Idx].m_sTitle;
				scriptMail.MailNoteLabel.text = i_info[_Idx].m_sContent;;
			}
			
			// 4. System										: 유저에게 남기는 멘트
			else if(i_info[_Idx].m_MessageType == Common.eMailType.eMailType_System)
			{
				DRSystemMailData systemMail = null;
				// The system mail text comes from SystemMailTable by content index. Index 1 offers
				// Get and any other offers Delete and Read; if the index is not in the table, the
				// icon and texts are left unset.
				if((DRGameMgr.instance.SystemMailTable != null) && DRGameMgr.instance.SystemMailTable.ContainsKey(i_info[_Idx].m_ContentsIndex))
				{
					DRGameMgr.instance.SystemMailTable.TryGetValue(i_info[_Idx].m_ContentsIndex, out systemMail);
				}

				scriptMail.MailInfo = i_info[_Idx];
				if(i_info[_Idx].m_ContentsIndex == 1)
				{
					// 버튼 UI ON
					scriptMail.Btn_Get.SetActive(true);
					scriptMail.Btn_Get.collider.enabled = true;
				}
				else
				{
					// 버튼 UI ON
					scriptMail.Btn_Delete.SetActive(true);
					scriptMail.Btn_Delete.collider.enabled = true;
					scriptMail.Btn_Read.SetActive(true);
					scriptMail.Btn_Read.collider.enabled = true;
				}

				if (systemMail != null) 
				{
					scriptMail.MailIcon_Sprite.SetActive (true);
				
					scriptMail.MailTitleLabel.text = systemMail.Sysmail_title;
					scriptMail.MailNoteLabel.text = systemMail.Sysmail_desc;;
				}
			}
		}
		
		// 노트 한번에 다 보여지면 잘라내기 '...' 붙이기
		int _textCount				= 0;
		int _ProcessedTextCount		= 0;
		_textCount = scriptMail.MailNoteLabel.text.Length;
		_ProcessedTextCount = scriptMail.MailNoteLabel.processedText.Length;
		
		// If the label shows fewer characters than the text holds, the shown part loses two
		// characters and gets "...". For 50 characters with 40 shown, 38 are kept and "..." is
		// added.
		if((_textCount - _ProcessedTextCount) > 0)
		{
			scriptMail.MailNoteLabel.text = scriptMail.MailNoteLabel.processedText;
			
			// '...' 을 추가로 붙임
			char[] text = scriptMail.MailNoteLabel.text.ToCharArray();
			//스크린 절반넘어간거 삭제
			System.Array.Resize(ref text,_ProcessedTextCount - 2);
			string _scalptitle = new string(text);
			scriptMail.MailNoteLabel.text = string.Format("{0}{1}",_scalptitle,"...");
		}

		// 여러개 로딩 시 포지션 때문에 넣음
		ShowCurMailCount += i_info.Length;

		// 페이지 로딩 시 차이나는 수를 구해 이미 지워진 로딩페이지를 새로 생성 방지
		for(int i=_CurIndex+1; i<obj_User_Panel.transform.childCount; i++)
		{
			obj_User_Panel.transform.FindChild(i.ToString()).gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Hides every action button and disables its collider so it takes no clicks. The Done buttons
	/// are only hidden.
	/// </summary>
	void InitMailList(DRShowMailList i_List)
	{
		// 버튼 UI Off
		i_List.Btn_Delete.SetActive(false);
		i_List.Btn_Delete.collider.enabled = false;
		i_List.Btn_Delete_Done.SetActive(false);
		
		i_List.Btn_Get.SetActive(false);
		i_List.Btn_Get.collider.enabled = false;
		i_List.Btn_Get_Done.SetActive(false);
		
		i_List.Btn_Read.SetActive(false);
		i_List.Btn_Read.collider.enabled = false;

		i_List.Btn_Reply.SetActive(false);
		i_List.Btn_Reply.collider.enabled = false;
		
		// 이미지 Off
		i_List.MailIcon_Sprite.SetActive(false);
		
		// 유저 사진 Off
		i_List.UserIcon_Sprite.SetActive(false);
	}

	/// <summary>
	/// Plays the closing animation and resets paging. It then requests the count again; with
	/// FirstSet already false, SetMailCount hides surplus rows and reloads page 1.
	/// </summary>
	void CloseMailBox()
	{
		obj_Black_BG.SetActive(false);
		StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation(obj_MailBox, DRGameMgr.eResolution.Error, null, DRGameMgr.eResolution.Error, DRMainUIStateMgr.UIState.Main));

		ShowCurMailCount = 0;
		CurLoadPageID = 1;
		DRNetworkMgr.instance.SEND_PACKET_CG_COMMUNITY_REQUEST_MAIL_COUNT_SYN();
	}

	// 메일 차일드의 유저 사진 로딩
	IEnumerator ShowMailImage(string url, UITexture i_texture)
	{
		// 원래 사진으로 되돌림
		i_texture.mainTexture = DefaultUserPhoto;

		using(WWW www = new WWW(url))
		{
			yield return www;
			
			// Only a download without an error replaces the picture. The WWW object is disposed
			// when the using block ends.
			if (www.error == null)
			{
				i_texture.mainTexture = www.texture;
			}
		}
	}

	#region PACKET
	/// <summary>
	/// Records the row so that OnDelete can find it when the delete is handled.
	/// </summary>
	public void ClickDelete(string childName, long i_MessageNo)
	{
		ChildName = childName;
		DRNetworkMgr.instance.SEND_PACKET_CG_COMMUNITY_REQUEST_MAIL_DELETE_SYN(i_MessageNo);
	}

	/// <summary>
	/// Stores the mail type and sender name along with the row. The name can be read back through
	/// GetFromFriendName.
	/// </summary>
	public void ClickGet(string childName, long i_MessageNo, Common.eMailType i_type = Common.eMailType.eMailType_EventReward , string i_fromFriendName = "")
	{
		FromFriendName = i_fromFriendName;
		mailType = i_type;

		ChildName = childName;
		DRNetworkMgr.instance.SEND_PACKET_CG_COMMUNITY_REQUEST_MAIL_ATTACH_RECEIVE_AND_DELETE_SYN(i_MessageNo);
	}

	public string GetFromFriendName()
	{
		return FromFriendName;
	}
	
	public void ClickRead(string childName, long i_MessageNo)
	{
		ChildName = childName;
		DRNetworkMgr.instance.SEND_PACKET_CG_COMMUNITY_REQUEST_MAIL_READ_SYN(i_MessageNo);
	}

	/// <summary>
	/// Passes the delete on to the row found by name. ChildName is only emptied when that row
	/// exists.
	/// </summary>
	public void OnDelete()
	{
		if( obj_User_Panel.transform.FindChild(ChildName) != null )
		{
			obj_User_Panel.transform.FindChild(ChildName).gameObject.GetComponent<DRShowMailList>().OnDelete();
			ChildName = string.Empty;
		}
	}

	/// <summary>
	/// Updates the clicked row, then shows one popup per reward type with its amount. A popup
	/// appears even if the row was not found.
	/// </summary>
	public void OnGet(Dictionary<Common.eRewardType, int> i_GetItem)
	{
		if( obj_User_Panel.transform.FindChild(ChildName) != null )
		{
			obj_User_Panel.transform.FindChild(ChildName).gameObject.GetComponent<DRShowMailList>().OnGet();
			ChildName = string.Empty;
		}


		foreach(Common.eRewardType _itemtype in i_GetItem.Keys)
		{
			DRMainUIStateMgr.PopupState _popupState = DRMainUIStateMgr.PopupState.Error;
			switch(_itemtype)
			{
			case Common.eRewardType.RewardType_BoostItem :
				_popupState = DRMainUIStateMgr.PopupState.Mail_Get_Item;
				break;
			case Common.eRewardType.RewardType_Character :
				_popupState = DRMainUIStateMgr.PopupState.Mail_Get_Character;
				break;
			case Common.eRewardType.RewardType_DrillStone :
				_popupState = DRMainUIStateMgr.PopupState.Mail_Get_DrillStone;
				break;
			case Common.eRewardType.RewardType_DrillTicket :
				_popupState = DRMainUIStateMgr.PopupState.Mail_Get_DrillTicket;
				break;
			case Common.eRewardType.RewardType_Gold :
				_popupState = DRMainUIStateMgr.PopupState.Mail_Get_Gold;
				break;
			case Common.eRewardType.RewardType_RelicPoint :
				_popupState = DRMainUIStateMgr.PopupState.Mail_Get_RelicCount;
				break;
			case Common.eRewardType.RewardType_GiftPoint:
				_popupState = DRMainUIStateMgr.PopupState.Mail_Get_GiftPoint;
				break;
			case Common.eRewardType.RewardType_Pet:
				_popupState = DRMainUIStateMgr.PopupState.Mail_Get_Pet;
				break;
			}
			// A reward type with no case keeps PopupState.Error and shows no popup.
			if( _popupState == DRMainUIStateMgr.PopupState.Error )
			{
				continue;
			}
			
			DRMainUIStateMgr.instance.OnPopupMsg(_popupState, i_GetItem[_itemtype]);
		}
	}
	
	public Queue<int> GetMailItemInfo()
	{
		return queueMailItem;
	}

	/// <summary>
	/// Finds the row through mapMailChild rather than the panel's children.
	/// </summary>
	public void OnRead()
	{
		if(mapMailChild.ContainsKey(ChildName))
		{
			GameObject obj_mailChild;
			mapMailChild.TryGetValue(ChildName, out obj_mailChild);
			obj_mailChild.GetComponent<DRShowMailList>().OnRead();
			ChildName = string.Empty;
		}
	}
	#endregion
	
}
