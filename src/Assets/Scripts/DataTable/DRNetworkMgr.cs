/*
 * Holds the game's single network manager, which queues serialized request packets, feeds them to
 * the server one at a time and routes each reply to a handler by packet category and index.
 * SendPacket serializes a request and enqueues it, and Update later passes the head of the queue
 * to DRSendPacket whenever curPost is null, leaving that head in the queue. OnGetPacket clears
 * curPost and the retry count, then dispatches the reply; the handlers take the next step by
 * calling SendNextData or, on an expired or invalid auth serial, ErrorNetwork_Disconnect. Update
 * also drives a heartbeat that, once the first-play flag is 1 and 600 seconds pass, sends a
 * heartbeat request and may grant one drill ticket.
 */
using UnityEngine;
using System.Collections;
using System;
using Common.Packet;
using Common.Table;
using System.Collections.Generic;
using Common.Util;
using Rotorz.Tile;

public partial class DRNetworkMgr : MonoBehaviour {

	/// <summary>
	/// sendpacket try count.
	/// </summary>
	private int curTrySendPacket 		= 0;


	/// <summary>
	/// curPost,use to Send www.Post
	/// </summary>
	private byte[] curPost;


	/// <summary>
	/// Set to Event_Coupon_Reward_AckFail by several CG_SYSTEM failure codes in
	/// OnGetPacket_CG_SYSTEM; it is public so other code can read which reply failed.
	/// </summary>
	public Packet_Ack_Event currentAckEvent = Packet_Ack_Event.Event_None;


	/// <summary>
	/// Filled in Awake from DRGameTableMgr and set to null in OnDestroy, so it is only usable while
	/// this component is alive.
	/// </summary>
	public Dictionary<int,DRCommonScriptData> CommonScripTable;



	public TDGAAccount account;

	/// <summary>
	/// Cleared when a CG_SYSTEM reply with index 202 arrives, and by Update once 20 seconds have
	/// passed since CheckHeartbeatTime.
	/// </summary>
	bool isSendHeartbeat = false;
	/// <summary>
	/// Stamped with the current time each time CheckHeartBeat sends a heartbeat; Update measures
	/// the 20-second window from it.
	/// </summary>
	static DateTime CheckHeartbeatTime;


	int RandPetKey = 0;
	int RandKey = 0;

	/// <summary>
	/// Measured against 600 seconds in CheckHeartBeat and reset there only when a drill ticket is
	/// granted, so it paces both the heartbeat and the ticket refill.
	/// </summary>
	static DateTime lastSendPacketTime;


	public bool TestFriendAckDev = false;
	
	
	
	/// <summary>
	/// SendData keeps the array most recently enqueued by SendPacket, while CurSendData is set to
	/// the head of the queue at the start of each reply handler.
	/// </summary>
	static byte[] SendData; 
	static byte[] CurSendData;
	string lastUrl = string.Empty;
	static string lastDns;
	string sim = string.Empty;
	
	/// <summary>
	/// Static, so every DRNetworkMgr reference and the instance property share one cached component
	/// and one send queue.
	/// </summary>
	private static DRNetworkMgr s_Instance = null;
	private static bool bDirty = false;
	/// <summary>
	/// First-in, first-out list of serialized packets; the head stays in the queue while it is
	/// being sent, because Update only peeks at it.
	/// </summary>
	private static Queue<byte[]> queueSendData = new Queue<byte[]>();
	

	/// <summary>
	/// Lazily finds the manager in the scene or, if none exists, creates a new GameObject with the
	/// component and marks it DontDestroyOnLoad so it survives scene loads. The check uses Unity's
	/// bool conversion, which is also false for a destroyed component, so a destroyed instance is
	/// replaced rather than returned.
	/// </summary>
	public static DRNetworkMgr instance
	{
		get
		{
			if (!s_Instance)
			{
				s_Instance = FindObjectOfType(typeof (DRNetworkMgr)) as DRNetworkMgr;
				if (!s_Instance)
				{
					var obj = new GameObject ("DRNetworkMgr");
					s_Instance = obj.AddComponent (typeof (DRNetworkMgr)) as DRNetworkMgr;
					DontDestroyOnLoad (s_Instance);
				}
			}
			return s_Instance;
		}
	}

	/// <summary>
	/// Loads the common script table before reading it back with GetTable, so the cast dictionary
	/// is taken after the load. runInBackground keeps Update, and with it the queue and the
	/// heartbeat, running while the app is not focused.
	/// </summary>
	void Awake() 
	{
		sim = string.Empty;
		
		DRGameTableMgr.instance.LoadCommonScriptTable ();
		CommonScripTable = (Dictionary<int, DRCommonScriptData>)DRGameTableMgr.instance.GetTable (DRGameTableMgr.TableDefine.CommonScript);
		Application.runInBackground = true;
	}

	/// <summary>
	/// Clearing s_Instance makes the next use of instance find or create a fresh manager instead of
	/// holding a destroyed one.
	/// </summary>
	void OnDestroy ()
	{
		CommonScripTable = null;
		s_Instance = null;
	}
	void Update()
	{
		// Runs every frame, but starts a send only when no request is in flight (curPost is null)
		// and something is queued, so requests go out strictly one at a time in queue order.
		if (curPost == null && queueSendData.Count > 0)
		{
			DRSendPacket (queueSendData.Peek ());
		}

		// The heartbeat and drill-ticket timer only run while GetFirstPlay returns 1.
		if (DRDataStorageMgr.instance.GetFirstPlay () == 1) 
		{
			CheckHeartBeat ();
		}

		// For example, a heartbeat sent 25 seconds ago gives sec = 25, which is at least 20, so
		// the flag drops; at 19 seconds it stays as it is.
		TimeSpan timedala = (DateTime.Now)-CheckHeartbeatTime;
		int sec = (int)timedala.TotalSeconds;
		
		if (sec >= 20)
		{
			isSendHeartbeat = false;
		}
	}

	/// <summary>
	/// Acts only when at least 600 seconds have passed since lastSendPacketTime: it stamps
	/// CheckHeartbeatTime, sends a heartbeat request and, if the member has fewer than 5 drill
	/// tickets, adds one. The ticket is given through DRGameMgr and saved back with SetMemberInfo,
	/// and the grant time is stored.
	/// </summary>
	void CheckHeartBeat()
	{
		
		TimeSpan timedala = (DateTime.Now)-lastSendPacketTime;
		int sec02 = (int)timedala.TotalSeconds;
		
		if (sec02 >= 600)
		{
			
			CheckHeartbeatTime = DateTime.Now;
			
			SEND_PACKET_CG_SYSTEM_HEART_BEAT_SYN ();
			
			
			
			// With 3 tickets the count becomes 4, which is still below 5, so on the main scene the
			// ticket index is shown; with 4 tickets it becomes 5, and the check on the main scene
			// fails, so nothing is shown.
			if(DRDataStorageMgr.instance.GetMemberInfo ().m_iDrillTicket < 5)
			{

				Common.Packet.CS_MEMBER_INFO info = DRDataStorageMgr.instance.GetMemberInfo();
				info.m_iDrillTicket ++;
				
				DRGameMgr.instance.AddDrillTicket(info.m_iDrillTicket);					
				DRDataStorageMgr.instance.SetMemberInfo(info);
				// Restarting the timer here makes the next grant wait another full 600 seconds.
				lastSendPacketTime = System.DateTime.Now;

				DateTime tempTime = DateTime.Now;
				// Only the hour, minute and second are saved, under the keys h, m and s.
				DRDataStorageMgr.instance.SetDateTime("h",tempTime.Hour );
				DRDataStorageMgr.instance.SetDateTime("m",tempTime.Minute );
				DRDataStorageMgr.instance.SetDateTime("s",tempTime.Second );
				
				if (Application.loadedLevelName == "Main_Secne") 
				{
					if(DRDataStorageMgr.instance.GetMemberInfo().m_iDrillTicket < 5)
					{
						DRMainUIStateMgr.instance.ShowDrillTicketIndex();
					}
					
				}
			}
		}
	}



	/// <summary>
	/// Coroutine that waits for the given request to finish. On an error it counts a retry and
	/// waits LIMIT_SEND_PACKET_TIME seconds, but it does not resend anything itself. With a
	/// MAX_SEND_PACKET_RETRY of 3, the counter goes 0, 1, 2, 3 on the first four failures, and the
	/// fifth failure sees 4 &gt; 3, resets the counter to 0 and disconnects.
	/// </summary>
	IEnumerator CheckGameServer(WWW www)
	{			
		yield return www;
		if(www.error == null)
		{
			ErrorNetwork_Disconnect ();
		}
		else
		{
			if(curTrySendPacket > Constants.MAX_SEND_PACKET_RETRY)
			{
				curTrySendPacket = 0;
				
				ErrorNetwork_Disconnect ();
			}
			else
			{
				curTrySendPacket ++;
				yield return new WaitForSeconds(Constants.LIMIT_SEND_PACKET_TIME);
			}
		}
	}


	/// <summary>
	/// Drops every queued packet but leaves curPost as it is, unlike ErrorNetwork_Disconnect, which
	/// clears both.
	/// </summary>
	public void RemoveQueue()
	{
		if(queueSendData != null)
		{
			queueSendData.Clear ();
		}
	}

	/// <summary>
	/// Empties the queue and curPost so Update has nothing left to send, then tells the user in a
	/// way that depends on the loaded scene. Unknown scenes restore the time scale and load the
	/// title scene.
	/// </summary>
	public void ErrorNetwork_Disconnect()
	{
		if(queueSendData != null)
		{
			queueSendData.Clear ();
			curPost = null;
		}

		if(Application.loadedLevelName.Equals("title") == true)
		{
			// On the title scene, coroutines on this component are stopped before the noteDone
			// panel is shown; this needs an object named DRTtile with a DRTitleScene component.
			DRTitleScene titleScenr = GameObject.Find("DRTtile").GetComponent<DRTitleScene>();
			base.StopAllCoroutines();

			titleScenr.noteDone.THIS.SetActive(true);
		}
		else if(Application.loadedLevelName.Equals("Main_Secne") == true)
		{
			DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Server_DisConnect,0);
		}
		else if(Application.loadedLevelName.Equals("test_play")  == true)
		{
			// Play may have been paused or slowed through timeScale, so it is set back to 1 before
			// the popup is shown.
			Time.timeScale = 1;
			DRNotiMessage.instance.ReturnTitlePopup();
		}
		else if(Application.loadedLevelName.Equals("Result") == true)
		{
			DRResultUIInfo.instance.DisconnectGameServer ();
		}
		else
		{
			Time.timeScale = 1;
			Application.LoadLevel("title");
		}
	}
	
	
	/// <summary>
	/// Returns Android whatever platform the game is running on.
	/// </summary>
	public Common.eOSType GetOSType()
	{
		return Common.eOSType.eOSType_ANDROID;
	}

	/// <summary>
	/// Only serializes and enqueues; the packet is sent later, when Update finds no request in
	/// flight. lastDns is overwritten on every call, so it holds the value from the most recent
	/// call, not one per queued packet.
	/// </summary>
	public void SendPacket<T>(T obj ,string i_dns ) where T :PACKET_BASE
	{
		SendData = Common.Util.Encrypter.Serialize<T> (obj);
		queueSendData.Enqueue(SendData);
		lastDns = i_dns;
		
		
		UnityEngine.Debug.Log("ON SEND PACKET = " + string.Format("{0}, {1}", obj.m_PacketIndex, obj.ToString()));
	}
	/// <summary>
	/// Entry point for every server reply. Clearing curPost marks the request as finished so Update
	/// may send again, and the retry count restarts for the next request.
	/// </summary>
	void OnGetPacket(byte[] i_recv)
	{
		curPost = null;

		curTrySendPacket = 0;

		// A null reply is not dispatched; the manager simply moves on with SendNextData.
		if(i_recv == null)
		{
			UnityEngine.Debug.Log("OnGetPacket() -- i_recv == null");
			SendNextData ();
			return;
		}
		
		// The reply is first read as PACKET_BASE only to get its Category, and each category
		// handler then reads it again as its own acknowledgement type.
		UnityEngine.Debug.Log("OnGetPacket() -- Encrypter.Deserialize<PACKET_BASE>(i_recv).Category == "+Common.Util.Encrypter.Deserialize<PACKET_BASE>(i_recv).Category);
		switch (Common.Util.Encrypter.Deserialize<PACKET_BASE>(i_recv).Category)
		{
			case ePACKET_CATEGORY.CA_AUTH:	{ OnGetPacket_CA_AUTH(i_recv); break;}
			case ePACKET_CATEGORY.CG_AUTH:	{ OnGetPacket_CG_AUTH(i_recv); break;}
			case ePACKET_CATEGORY.CG_USER:	{ OnGetPacket_CG_USER(i_recv); break;}
			case ePACKET_CATEGORY.CG_GAME:	{ OnGetPacket_CG_GAME(i_recv); break;}
			case ePACKET_CATEGORY.CG_SYSTEM: { OnGetPacket_CG_SYSTEM(i_recv); break;}
			case ePACKET_CATEGORY.CG_BILLING: {OnGetPacket_CG_Billing(i_recv);break;}
			case ePACKET_CATEGORY.CG_COMMUNITY:	{ OnGetPacket_CG_COMMUNITY(i_recv); break;}
				
			// Any category not listed goes to OnGetPacket_ERROR.
			default:
				OnGetPacket_ERROR(i_recv);
				break;
		}
	}

	/// <summary>
	/// Handles auth-server replies: on success, only index 4 has a handler, and other indices go to
	/// OnGetPacket_ERROR before SendNextData. An expired or invalid auth serial disconnects without
	/// calling SendNextData, and any other failure just moves on.
	/// </summary>
	void OnGetPacket_CA_AUTH(byte[] i_recv)
	{
		// Queue.Peek throws InvalidOperationException on an empty queue, so this handler expects
		// the request it answers to still be queued.
		CurSendData = queueSendData.Peek ();
		UnityEngine.Debug.Log("ON GET PACKET = " + Encrypter.Deserialize<PACKET_CA_AUTH_ACK>(i_recv).m_PacketIndex);
		
		if(Encrypter.Deserialize<PACKET_CA_AUTH_ACK>(i_recv).Result == eAuthResult.eAuthResult_Success)
		{
			if(Common.Util.Encrypter.Deserialize<PACKET_CA_AUTH_ACK>(i_recv).m_PacketIndex == 4)
			{
				ON_PACKET_CA_AUTH_REQUEST_GAME_SERVER_INFO_ACK(i_recv);
			}
			else
			{
				OnGetPacket_ERROR(i_recv);
			}
		}
		else
		{
			UnityEngine.Debug.Log("ON GET PACKET CA_AUTH FAILED!! : ERROR CODE IS = "+ Encrypter.Deserialize<PACKET_CA_AUTH_ACK>(i_recv).Result+"Packet ID IS = "+Encrypter.Deserialize<PACKET_CA_AUTH_ACK>(i_recv).m_PacketIndex);
			
			if(Encrypter.Deserialize<PACKET_CA_AUTH_ACK>(i_recv).Result == eAuthResult.eAuthResult_Expired_AuthSerial || Encrypter.Deserialize<PACKET_CA_AUTH_ACK>(i_recv).Result == eAuthResult.eAuthResult_Invalid_AuthSerial )
			{
				ErrorNetwork_Disconnect();
				return;
			}
			else
			{
				SendNextData ();
				return;
			}
		}
		SendNextData ();
	}

	/// <summary>
	/// Handles game-server auth replies: on success, indices 2, 252, 4 and 6 go to login, dev
	/// login, logout and withdraw. Failures are handled like CA_AUTH, plus one extra code.
	/// </summary>
	void OnGetPacket_CG_AUTH(byte[] i_recv)
	{
		CurSendData = queueSendData.Peek ();
		UnityEngine.Debug.Log("ON GET CG Auth PACKET = " + Encrypter.Deserialize<PACKET_CG_AUTH_ACK>(i_recv).m_PacketIndex);
		
		if(Encrypter.Deserialize<PACKET_CG_AUTH_ACK>(i_recv).Result == eAuthResult.eAuthResult_Success)
		{
			if(Common.Util.Encrypter.Deserialize<PACKET_CG_AUTH_ACK>(i_recv).m_PacketIndex == 2)
			{
				ON_PACKET_CG_AUTH_LOGIN_ACK(i_recv);
			}
			else if(Common.Util.Encrypter.Deserialize<PACKET_CG_AUTH_ACK>(i_recv).m_PacketIndex == 252)
			{
				ON_PACKET_CG_AUTH_LOGIN_DEV_ACK(i_recv);
			}
			else if(Common.Util.Encrypter.Deserialize<PACKET_CG_AUTH_ACK>(i_recv).m_PacketIndex == 4)
			{
				ON_PACKET_CG_AUTH_LOGOUT_ACK(i_recv);
			}
			else if(Common.Util.Encrypter.Deserialize<PACKET_CG_AUTH_ACK>(i_recv).m_PacketIndex == 6)
			{
				ON_PACKET_CG_AUTH_WITHDRAW_ACK(i_recv);
			}
			else
			{
				OnGetPacket_ERROR(i_recv);
			}
		}
		else
		{
			UnityEngine.Debug.Log("ON GET PACKET CG_AUTH FAILED!! : ERROR CODE IS = "+ Encrypter.Deserialize<PACKET_CG_AUTH_ACK>(i_recv).Result+"Packet ID IS = "+Encrypter.Deserialize<PACKET_CG_AUTH_ACK>(i_recv).m_PacketIndex);
			
			// Result code 113302 is checked before the auth-serial codes. On the title scene it
			// stops this component's coroutines and shows noteDone with message 970; on any scene
			// it then continues with SendNextData.
			if(Encrypter.Deserialize<PACKET_CG_AUTH_ACK>(i_recv).Result == (eAuthResult)113302)
			{
				if(Application.loadedLevelName.Equals("title") == true)
				{
					DRTitleScene titleScene = GameObject.Find("DRTtile").GetComponent<DRTitleScene>();
					
					base.StopAllCoroutines();
					
					titleScene.noteDone.THIS.SetActive(true);
					titleScene.noteDone.THIS_Label.text = DRNotiMessage.instance.GetMessage(970);
				}

				SendNextData ();
				return;

			}

			if(Encrypter.Deserialize<PACKET_CG_AUTH_ACK>(i_recv).Result == eAuthResult.eAuthResult_Expired_AuthSerial || Encrypter.Deserialize<PACKET_CG_AUTH_ACK>(i_recv).Result == eAuthResult.eAuthResult_Invalid_AuthSerial )
			{
				ErrorNetwork_Disconnect();
				return;
			}
			else
			{
				SendNextData ();
				return;
			}
		}
		SendNextData ();
	}

	/// <summary>
	/// Handles system replies. Index 202 clears the heartbeat flag, and index 26 hides the ranking
	/// loading circle before the result is checked, so both happen even when the server reports a
	/// failure.
	/// </summary>
	void OnGetPacket_CG_SYSTEM(byte[] i_recv)
	{
		CurSendData = queueSendData.Peek ();
		UnityEngine.Debug.Log("ON GET CG_SYSTEM PACKET = "+Encrypter.Deserialize<PACKET_CG_SYSTEM_ACK>(i_recv).m_PacketIndex);

		if(Encrypter.Deserialize<PACKET_CG_SYSTEM_ACK>(i_recv).m_PacketIndex == 202)
		{
			isSendHeartbeat = false;
		}
		else if(Encrypter.Deserialize<PACKET_CG_SYSTEM_ACK>(i_recv).m_PacketIndex == 26)	// PACKET_CG_SYSTEM_RANKING_REQ 랭킹 목록 최초 리스트업
		{
			

			if(Application.loadedLevelName == "Main_Secne")
			{
				DRClickRanking rankingUI = DRMainUIStateMgr.instance.BLD_Ranking.GetComponent<DRClickRanking>();
				if(rankingUI != null && rankingUI.Rank_Loading_Circle_Panel != null)
				{
					rankingUI.Rank_Loading_Circle_Panel.SetActive(false);
				}
			}
		}
		
		// On success each known index has its own handler; note that 42 is tested before 40, and
		// any index not listed goes to OnGetPacket_ERROR.
		if(Encrypter.Deserialize<PACKET_CG_SYSTEM_ACK>(i_recv).Result == eGameResult.eGameResult_Success)
		{
			if(Common.Util.Encrypter.Deserialize<PACKET_CG_SYSTEM_ACK>(i_recv).m_PacketIndex == 2)
			{
				ON_PACKET_CG_SYSTEM_REQUEST_SERVER_TIME_ACK(i_recv);
			}
			else if(Common.Util.Encrypter.Deserialize<PACKET_CG_SYSTEM_ACK>(i_recv).m_PacketIndex == 202)
			{
				ON_PACKET_CG_SYSTEM_HEART_BEAT_ACK(i_recv);
			}
			else if(Common.Util.Encrypter.Deserialize<PACKET_CG_SYSTEM_ACK>(i_recv).m_PacketIndex == 4)
			{
				ON_PACKET_CG_SYSTEM_DRILLTICKET_REFUSE_UPDATE_ACK(i_recv);
			}
			else if(Common.Util.Encrypter.Deserialize<PACKET_CG_SYSTEM_ACK>(i_recv).m_PacketIndex == 6)
			{
				ON_PACKET_CG_SYSTEM_ATTENDANCE_REWARD_ACK(i_recv);
			}
			else if(Common.Util.Encrypter.Deserialize<PACKET_CG_SYSTEM_ACK>(i_recv).m_PacketIndex == 8)
			{
				ON_PACKET_CG_SYSTEM_REQUEST_NOTICE_ACK(i_recv);
			}
			else if(Common.Util.Encrypter.Deserialize<PACKET_CG_SYSTEM_ACK>(i_recv).m_PacketIndex == 10)
			{
				ON_PACKET_CG_SYSTEM_OPTION_SAVE_ACK(i_recv);
			}
			else if(Common.Util.Encrypter.Deserialize<PACKET_CG_SYSTEM_ACK>(i_recv).m_PacketIndex == 12)
			{
				ON_PACKET_CG_SYSTEM_TUTORIAL_REWARD_ACK(i_recv);
			}
			else if(Common.Util.Encrypter.Deserialize<PACKET_CG_SYSTEM_ACK>(i_recv).m_PacketIndex == 14)
			{
				ON_PACKET_CG_SYSTEM_EVENT_COUPON_REWARD_ACK(i_recv);
			}
			else if(Common.Util.Encrypter.Deserialize<PACKET_CG_SYSTEM_ACK>(i_recv).m_PacketIndex == 16)
			{
				ON_PACKET_CG_SYSTEM_REQUEST_RANKING_WEEK_INFO_ACK(i_recv);
			}
			else if(Common.Util.Encrypter.Deserialize<PACKET_CG_SYSTEM_ACK>(i_recv).m_PacketIndex == 18)
			{
				ON_PACKET_CG_SYSTEM_REQUEST_IOS_REVIEW_FLAG_ACK(i_recv);
			}
			else if(Common.Util.Encrypter.Deserialize<PACKET_CG_SYSTEM_ACK>(i_recv).m_PacketIndex == 22)
			{
				ON_PACKET_CG_SYSTEM_REQUEST_REVIEW_REWARD_ACK(i_recv);
			}

			else if(Common.Util.Encrypter.Deserialize<PACKET_CG_SYSTEM_ACK>(i_recv).m_PacketIndex == 24)
			{
				ON_PACKET_CG_SYSTEM_MY_RANKING_LOAD_ACK(i_recv);
			}
			else if(Common.Util.Encrypter.Deserialize<PACKET_CG_SYSTEM_ACK>(i_recv).m_PacketIndex == 26)	// PACKET_CG_SYSTEM_RANKING_REQ 랭킹 목록 최초 리스트업
			{
				ON_PACKET_CG_SYSTEM_TOTAL_RANKING_LOAD_ACK(i_recv);
			}
			else if(Common.Util.Encrypter.Deserialize<PACKET_CG_SYSTEM_ACK>(i_recv).m_PacketIndex == 28) //  PACKET_CG_SYSTEM_CROS_BANNER_INFO_REQ 크로스 배너 정보, 패킷 요청 최초에 요청
			{
				ON_PACKET_CG_SYSTEM_CROSS_BANNER_INFO_LOAD_ACK(i_recv);
			}
			else if(Common.Util.Encrypter.Deserialize<PACKET_CG_SYSTEM_ACK>(i_recv).m_PacketIndex == 30) //  PACKET_CG_SYSTEM_CROS_BANNER_CLICK_REQ 크로스 배너 참여, 변경 선점
			{
				ON_PACKET_CG_SYSTEM_CROSS_BANNER_CLICK_ACK(i_recv);
			}
			else if(Common.Util.Encrypter.Deserialize<PACKET_CG_SYSTEM_ACK>(i_recv).m_PacketIndex == 32) //  PACKET_CG_SYSTEM_CROS_BANNER_REWARD_REQ 크로스 배너 1등 보상 획득
			{
				ON_PACKET_CG_SYSTEM_CROSS_BANNER_REWARD_ACK(i_recv);
			}
			else if(Common.Util.Encrypter.Deserialize<PACKET_CG_SYSTEM_ACK>(i_recv).m_PacketIndex == 34) //  PACKET_CG_SYSTEM_QUEST_INFO_REQ 기간 미션 정보 요청
			{
				ON_PACKET_CG_SYSTEM_QUEST_INFO_LOAD_ACK(i_recv);
			}
			else if(Common.Util.Encrypter.Deserialize<PACKET_CG_SYSTEM_ACK>(i_recv).m_PacketIndex == 36) //  PACKET_CG_SYSTEM_QUEST_ACCEPT_REQ 기간 미션 수락
			{
				ON_PACKET_CG_SYSTEM_QUEST_ACCEPT_ACK(i_recv);
			}
			else if(Common.Util.Encrypter.Deserialize<PACKET_CG_SYSTEM_ACK>(i_recv).m_PacketIndex == 38) //  PACKET_CG_SYSTEM_QUEST_REWARD_REQ 미션 진행도 변경 보상
			{
				ON_PACKET_CG_SYSTEM_QUEST_REWARD_ACK(i_recv);
			}

			else if(Common.Util.Encrypter.Deserialize<PACKET_CG_SYSTEM_ACK>(i_recv).m_PacketIndex == 42) //  일주일간 본 공지 요청
			{
				ON_PACKET_CG_SYSTEM_NOTICE_NOT_VIEW_LOAD_ACK(i_recv);
			}
			else if(Common.Util.Encrypter.Deserialize<PACKET_CG_SYSTEM_ACK>(i_recv).m_PacketIndex == 40) //  일주일간 본 공지 저장
			{
				ON_PACKET_CG_SYSTEM_NOTICE_NOT_VIEW_SAVE_ACK(i_recv);
			}
			else if(Common.Util.Encrypter.Deserialize<PACKET_CG_SYSTEM_ACK>(i_recv).m_PacketIndex == 44)
			{
				ON_PACKET_CG_SYSTEM_QUEST_DAILY_INFO_LOAD_ACK(i_recv);
			}
			else if(Common.Util.Encrypter.Deserialize<PACKET_CG_SYSTEM_ACK>(i_recv).m_PacketIndex == 46)
			{
				ON_PACKET_CG_SYSTEM_QUEST_DAILY_REWARD_ACK(i_recv);
			}

			else if(Common.Util.Encrypter.Deserialize<PACKET_CG_SYSTEM_ACK>(i_recv).m_PacketIndex == 48)
			{
				ON_PACKET_CG_SYSTEM_QUEST_EVENT_INFO_LOAD_ACK(i_recv);
			}
			else if(Common.Util.Encrypter.Deserialize<PACKET_CG_SYSTEM_ACK>(i_recv).m_PacketIndex == 50)
			{
				ON_PPACKET_CG_SYSTEM_QUEST_EVENT_REWARD_ACK(i_recv);
			}
			else if(Common.Util.Encrypter.Deserialize<PACKET_CG_SYSTEM_ACK>(i_recv).m_PacketIndex == 52)
			{
				ON_PACKET_CG_SYSTEM_RECOMMENDATION_REWARD_ACK(i_recv);
			}
			else
			{
				OnGetPacket_ERROR(i_recv);
			}
		}
		else
		{
			UnityEngine.Debug.Log("ON GET PACKET CG_SYSTEM FAILED!! : ERROR CODE IS = "+ Encrypter.Deserialize<PACKET_CG_SYSTEM_ACK>(i_recv).Result+"Packet ID IS = "+Encrypter.Deserialize<PACKET_CG_SYSTEM_ACK>(i_recv).m_PacketIndex);
			
			// An expired or invalid auth serial disconnects without SendNextData; every other
			// failure branch below shows its message or does its clean-up and then calls
			// SendNextData.
			if(Encrypter.Deserialize<PACKET_CG_SYSTEM_ACK>(i_recv).Result == eGameResult.eGameResult_Expired_AuthSerial || Encrypter.Deserialize<PACKET_CG_SYSTEM_ACK>(i_recv).Result == eGameResult.eGameResult_Invalid_AuthSerial )
			{
				ErrorNetwork_Disconnect();
				return;
			}
			else if(Encrypter.Deserialize<PACKET_CG_SYSTEM_ACK>(i_recv).Result == eGameResult.eGameResult_CanNot_Recommend_To_Oneself )
			{
				//오류 메세지 박스를 표시해주고
				DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Server_Error,635);
				SendNextData ();
				return;
			}
			else
			{
				Debug.Log((int)Encrypter.Deserialize<PACKET_CG_SYSTEM_ACK>(i_recv).Result);
				
				// Each numeric result code here maps to a fixed message number for the
				// Server_Error popup; the coupon-related branches also set currentAckEvent so
				// other code can react to the failed coupon reward.
				if(Encrypter.Deserialize<PACKET_CG_SYSTEM_ACK>(i_recv).Result == (eGameResult)160905)
				{
					currentAckEvent = Packet_Ack_Event.Event_Coupon_Reward_AckFail;
					DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Server_Error,996);
					SendNextData ();
					return;
				}
				else if(Encrypter.Deserialize<PACKET_CG_SYSTEM_ACK>(i_recv).Result == (eGameResult)160711)
				{
					currentAckEvent = Packet_Ack_Event.Event_Coupon_Reward_AckFail;
					DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Server_Error,997);
					SendNextData ();
					return;
				}
				else if(Encrypter.Deserialize<PACKET_CG_SYSTEM_ACK>(i_recv).Result == (eGameResult)215911)
				{
					DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Server_Error,637);
					SendNextData ();
					return;
				}
				else if(Encrypter.Deserialize<PACKET_CG_SYSTEM_ACK>(i_recv).Result == (eGameResult)216011)
				{
					DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Server_Error,638);
					SendNextData ();
					return;
				}
				else if(Encrypter.Deserialize<PACKET_CG_SYSTEM_ACK>(i_recv).Result == (eGameResult)112911)
				{
					DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Server_Error,632);
					SendNextData ();
					return;
				}
				else if(Encrypter.Deserialize<PACKET_CG_SYSTEM_ACK>(i_recv).Result == (eGameResult)160712)
				{
					currentAckEvent = Packet_Ack_Event.Event_Coupon_Reward_AckFail;
					DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Server_Error,996);
					SendNextData ();
					return;
				}
				else if(Encrypter.Deserialize<PACKET_CG_SYSTEM_ACK>(i_recv).Result == (eGameResult)160704)
				{
					currentAckEvent = Packet_Ack_Event.Event_Coupon_Reward_AckFail;
					DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Server_Error,990);
					SendNextData ();
					return;
				}
				else if(Encrypter.Deserialize<PACKET_CG_SYSTEM_ACK>(i_recv).Result == (eGameResult)160703 ||Encrypter.Deserialize<PACKET_CG_SYSTEM_ACK>(i_recv).Result == (eGameResult)160803 ||Encrypter.Deserialize<PACKET_CG_SYSTEM_ACK>(i_recv).Result == (eGameResult)160903)
				{
					currentAckEvent = Packet_Ack_Event.Event_Coupon_Reward_AckFail;
					DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Server_Error,991);
					SendNextData ();
					return;
				}
				else if(Encrypter.Deserialize<PACKET_CG_SYSTEM_ACK>(i_recv).Result == (eGameResult)218511 ||Encrypter.Deserialize<PACKET_CG_SYSTEM_ACK>(i_recv).Result == (eGameResult)218811)
				{
					// For these two codes the mission loading panel and its close button are
					// hidden before the error popup is shown.
					DRClickOpenMission.instance.Loading_Circle_Panel.SetActive(false);
					DRClickOpenMission.instance.Loading_Circle_Panel.transform.FindChild("Btn_Close").gameObject.SetActive(false);
					DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Server_Error,621);
					SendNextData ();
					return;
				}
				else if(Encrypter.Deserialize<PACKET_CG_SYSTEM_ACK>(i_recv).Result == (eGameResult)215511 )
				{
					// For this code no popup is shown; the saved Review_Reward key is deleted.
					PlayerPrefs.DeleteKey("Review_Reward");
					SendNextData ();
					return;
				}
				else if(Encrypter.Deserialize<PACKET_CG_SYSTEM_ACK>(i_recv).Result == eGameResult.eGameResult_Already_Banner_Join)
				{
					DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.CrossBanner_AlreadyJoin,991);
					SendNextData ();
					return;
				}
				
				// Failure codes not listed above show nothing and just let the queue continue.
				SendNextData ();
				return;
			}
		}
		SendNextData ();
		return;
		
	}

	/// <summary>
	/// User-category replies get no handling beyond moving on to the next queued packet.
	/// </summary>
	void OnGetPacket_CG_USER(byte[] i_recv)
	{
		SendNextData ();

	}

	static Dictionary<string,int> ll;
	/// <summary>
	/// Fixed quest id list of 25 entries, in three runs: 1001 to 1401 and 3001 to 3401 in steps of
	/// 50, then 3501 to 3801 in steps of 50.
	/// </summary>
	int[] QuestInfonum = new int[] {1001, 1051, 1101, 1151, 1201, 1251, 1301, 1351, 1401,3001, 3051, 3101, 3151, 3201, 3251, 3301, 3351, 3401, 3501, 3551, 3601, 3651, 3701, 3751, 3801};
	/// <summary>
	/// Four groups of four daily mission ids each.
	/// </summary>
	int[] DailyInfonum0 = new int[] {1001, 1101, 1201, 1301}; //일일 미션
	int[] DailyInfonum1 = new int[] {1002, 1102, 1202, 1302}; //일일 미션
	int[] DailyInfonum2 = new int[] {1003, 1103, 1203, 1303}; //일일 미션
	int[] DailyInfonum3 = new int[] {1004, 1104, 1204, 1305}; //일일 미션


}
