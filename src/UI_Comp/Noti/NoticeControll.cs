/*
 * Builds and shows the notice banner popup. FinalNoticeDataSetting takes the server notice list,
 * appends five locally built first-buy banners, drops every entry in the not-view list, and calls
 * DataSetting. DataSetting loads a texture for each entry from Resources into the static
 * noticeList. It then either sends the attendance reward request directly or calls ShowNotice to
 * display one random banner. NextShowNotice closes the popup, sends that request and clears
 * DRGameMgr.isNotice, which stops later FinalNoticeDataSetting calls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Common.Packet;
using System;

public class NoticeControll : MonoBehaviour
{
    public UITexture NoticeImg;
    public GameObject NoticeObject;
    public GameObject BlackBG_Sprite;
    public NoticeCountControll countScriptObj;

    /// <summary>
    /// Starts at full size; Start replaces it from the current resolution before applying it.
    /// </summary>
    private Vector3 localScale = new Vector3(1.0f, 1.0f, 1.0f);

    public bool isNotView = false;

    /// <summary>
    /// Static, so every instance shares one list; FinalNoticeDataSetting clears and refills it.
    /// </summary>
    public static List<NoticeInfo> noticeList = null;

    /// <summary>
    /// Counts presses of NextShowNotice and is reset to zero when the popup closes.
    /// </summary>
    private int CurrentNoticeCount = 0; 
    private List<CS_GAME_NOTICE_INFO> totalNotice;
    private List<int> num;
    void Start()
    {
        SetPanelCurResolution();
        NoticeObject.transform.localScale = localScale;
    }

    /// <summary>
    /// 해상도에 비례한 팝업 사이즈
    /// </summary>
    public void SetPanelCurResolution()
    {
        // Example: a 4:3 screen scales the popup to 0.9, 3:2, 16:9 and 16:10 keep 1.0, and any
        // other resolution uses 0.83.
        switch (DRGameMgr.instance.CurResolution)
        {
            case DRGameMgr.eResolution.R3_2:
                localScale = new Vector3(1.0f,1.0f,1.0f);
                break;
            case DRGameMgr.eResolution.R4_3:
                localScale = new Vector3(0.9f, 0.9f, 0.9f);
                break;
            case DRGameMgr.eResolution.R16_9:
                localScale = new Vector3(1.0f, 1.0f, 1.0f);
                break;
            case DRGameMgr.eResolution.R16_10:
                localScale = new Vector3(1.0f, 1.0f, 1.0f);
                break;
            default:
                localScale = new Vector3(0.83f, 0.83f, 0.83f);
                break;
        }
    }

    /// <summary>
    /// 최초 가입 유저는 랜덤으로 제공
    /// 로그인 유저는 읽지 않은 배너 제공
    /// </summary>
    public void FinalNoticeDataSetting()
    {
        // Returns at once after NextShowNotice has cleared the flag, so the popup is not rebuilt
        // while the flag stays false.
        if (!DRGameMgr.isNotice)
            return;

        if (noticeList == null)
            noticeList = new List<NoticeInfo>();


        // Cleared so that repeated calls do not stack entries from earlier runs.
        noticeList.Clear();
        //서버에서 최종 배너리스트추출
        totalNotice = DRDataStorageMgr.instance.noticeData.GetNoticeList();


        //첫결제
        CS_GAME_NOTICE_INFO noticeInfo = new CS_GAME_NOTICE_INFO();
        // Each local banner sets every field; only m_iNoticeNo, m_bIsActive, m_Footer and m_ImgURL
        // vary between them, and m_ImgURL is the Resources asset name that DataSetting loads.
        noticeInfo.m_iNoticeNo = 0;//서버에 사용안함
        noticeInfo.m_bIsActive = 0;//Notice_Index명
        noticeInfo.m_bMainPostType = 0;//MainPostType, POPUP_Type(3)?
        noticeInfo.m_bMailSendType = 0;//서버에 사용안함
        noticeInfo.m_StartTime = new DateTime();//서버에 사용안함
        noticeInfo.m_EndTime = new DateTime();//서버에 사용안함
        noticeInfo.m_ExpireTime = new DateTime();//서버에 사용안함
        noticeInfo.m_Title = "活动";
        noticeInfo.m_Content = "暂无";
        noticeInfo.m_Footer = "0";//link_tag
        noticeInfo.m_ImgURL = "First_buy_popup_1";//Img_URL
        noticeInfo.m_ExpireDay = 0;//서버에사용안함
        totalNotice.Add(noticeInfo);       

        //첫결제
        CS_GAME_NOTICE_INFO noticeInfo2 = new CS_GAME_NOTICE_INFO();
        noticeInfo2.m_iNoticeNo = 1;//서버에 사용안함
        noticeInfo2.m_bIsActive = 1;//Notice_Index명
        noticeInfo2.m_bMainPostType = 0;//MainPostType, POPUP_Type(3)?
        noticeInfo2.m_bMailSendType = 0;//서버에 사용안함
        noticeInfo2.m_StartTime = new DateTime();//서버에 사용안함
        noticeInfo2.m_EndTime = new DateTime();//서버에 사용안함
        noticeInfo2.m_ExpireTime = new DateTime();//서버에 사용안함
        noticeInfo2.m_Title = "活动";
        noticeInfo2.m_Content = "暂无";
        noticeInfo2.m_Footer = "2";//link_tag
        noticeInfo2.m_ImgURL = "First_buy_popup_2";//Img_URL
        noticeInfo2.m_ExpireDay = 0;//서버에사용안함
        totalNotice.Add(noticeInfo2);

        //첫결제
        CS_GAME_NOTICE_INFO noticeInfo3 = new CS_GAME_NOTICE_INFO();
        noticeInfo3.m_iNoticeNo = 2;//서버에 사용안함
        noticeInfo3.m_bIsActive = 2;//Notice_Index명
        noticeInfo3.m_bMainPostType = 0;//MainPostType, POPUP_Type(3)?
        noticeInfo3.m_bMailSendType = 0;//서버에 사용안함
        noticeInfo3.m_StartTime = new DateTime();//서버에 사용안함
        noticeInfo3.m_EndTime = new DateTime();//서버에 사용안함
        noticeInfo3.m_ExpireTime = new DateTime();//서버에 사용안함
        noticeInfo3.m_Title = "活动";
        noticeInfo3.m_Content = "暂无";
        noticeInfo3.m_Footer = "2";//link_tag
        noticeInfo3.m_ImgURL = "First_buy_popup_3";//Img_URL
        noticeInfo3.m_ExpireDay = 0;//서버에사용안함
        totalNotice.Add(noticeInfo3);

        //첫결제
        CS_GAME_NOTICE_INFO noticeInfo4 = new CS_GAME_NOTICE_INFO();
        noticeInfo4.m_iNoticeNo = 3;//서버에 사용안함
        noticeInfo4.m_bIsActive = 3;//Notice_Index명
        noticeInfo4.m_bMainPostType = 0;//MainPostType, POPUP_Type(3)?
        noticeInfo4.m_bMailSendType = 0;//서버에 사용안함
        noticeInfo4.m_StartTime = new DateTime();//서버에 사용안함
        noticeInfo4.m_EndTime = new DateTime();//서버에 사용안함
        noticeInfo4.m_ExpireTime = new DateTime();//서버에 사용안함
        noticeInfo4.m_Title = "活动";
        noticeInfo4.m_Content = "暂无";
        noticeInfo4.m_Footer = "2";//link_tag
        noticeInfo4.m_ImgURL = "First_buy_popup_4";//Img_URL
        noticeInfo4.m_ExpireDay = 0;//서버에사용안함
        totalNotice.Add(noticeInfo4);

        //첫결제
        CS_GAME_NOTICE_INFO noticeInfo5 = new CS_GAME_NOTICE_INFO();
        // This banner reuses notice number 3, so a not-view entry for 3 removes both it and the
        // one before it.
        noticeInfo5.m_iNoticeNo = 3;//서버에 사용안함
        noticeInfo5.m_bIsActive = 3;//Notice_Index명
        noticeInfo5.m_bMainPostType = 0;//MainPostType, POPUP_Type(3)?
        noticeInfo5.m_bMailSendType = 0;//서버에 사용안함
        noticeInfo5.m_StartTime = new DateTime();//서버에 사용안함
        noticeInfo5.m_EndTime = new DateTime();//서버에 사용안함
        noticeInfo5.m_ExpireTime = new DateTime();//서버에 사용안함
        noticeInfo5.m_Title = "活动";
        noticeInfo5.m_Content = "暂无";
        noticeInfo5.m_Footer = "2";//link_tag
        noticeInfo5.m_ImgURL = "First_buy_popup_5";//Img_URL
        noticeInfo5.m_ExpireDay = 0;//서버에사용안함
        totalNotice.Add(noticeInfo5);

        //읽은 공지사항은 리스트에서 제외
        List <CS_NOTICE_NOT_VIEW_LIST_INFO> notviewList = DRDataStorageMgr.instance.noticeData.GetNotViewList();
        // Every entry whose number appears in the not-view list is removed. Stepping i back after
        // RemoveAt keeps the element that slid into slot i from being skipped.
        foreach (CS_NOTICE_NOT_VIEW_LIST_INFO data in notviewList)
        {
            for (int i = 0; i < totalNotice.Count; i++)
            {
                if (totalNotice[i].m_iNoticeNo == data.m_iNoticeNo)
                {
                    totalNotice.RemoveAt(i);
                    i--;
                }
            }
        }

        DataSetting();
    }

    /// <summary>
    /// Returns iNum values in [0, iMax). When a draw equals the previous one, the loop is extended
    /// by one step instead of adding it, so consecutive values differ and the count stays iNum.
    /// </summary>
    private List<int> GenerateRandom(int iMax, int iNum)
    {
        List<int> arRand = new List<int>();
        int iCheck = -1;

        for (int i = 0; i < iNum; i++)
        {
            System.Random rand = new System.Random();
            int iTemp = rand.Next(0, iMax);

            if (iTemp == iCheck)            
                iNum++;            
            else
            {
                iCheck = iTemp;
                arRand.Add(iCheck);
            }
        }

        return arRand;
    }

    private IEnumerator NoticeProcess()
    {
        WWW www = null;
        string crossbannerInfo = string.Empty;

        using (www = new WWW("http://203.0.113.10/cross/cross_banner.txt"))
        {
            // Yields until the download finishes; the text is kept only when no error was
            // reported.
            yield return www;
            if (www.error == null)
            {
                crossbannerInfo = www.text;
            }
        }
        if (crossbannerInfo != null && crossbannerInfo != string.Empty)
        {
            string[] line = crossbannerInfo.Split('\n');
        }
    }

    public void DataSetting()
    {
        for (int i = 0; i < totalNotice.Count; i++)
        {
            NoticeInfo info = new NoticeInfo();
            // Resources.Load returns null for a missing asset, which leaves that entry without a
            // texture.
            info.texture = (Texture2D)Resources.Load(totalNotice[i].m_ImgURL);
            info.noticeInfo = totalNotice[i];

            noticeList.Add(info);
        }
        //현재환경에 맞는 UI팝업을 호출한다.
        if (DRGameMgr.instance.isBase)
        {
            // Under isBase, no banner is shown and the attendance request goes out right away.
            DRNetworkMgr.instance.SEND_PACKET_CG_SYSTEM_ATTENDANCE_REWARD_SYN();
        }
        else
        {
            ShowNotice();
        }
    }

    public void ShowNotice()
    {
        DRMainUIControl.instance.OnLoadingCircle();
        NoticeObject.gameObject.SetActive(true);
        // Lights one counter dot per loaded notice, before the empty check below.
        countScriptObj.ActiveCount(noticeList.Count);

        // With no notices, the popup is hidden again and the attendance request is sent, as
        // NextShowNotice would do.
        if(noticeList.Count <= 0)
        {
            NoticeObject.gameObject.SetActive(false);
            BlackBG_Sprite.gameObject.SetActive(false);
            DRNetworkMgr.instance.SEND_PACKET_CG_SYSTEM_ATTENDANCE_REWARD_SYN();
            return;
        }

        //0~3까지 숫자중 하나만 뽑는다
        System.Random rand = new System.Random();
        // The upper bound is exclusive: with 2 notices, index 0 or 1 is chosen, and with 7 only 0
        // to 3, so only the first four entries can be shown.
        int count = rand.Next(0, Math.Min(4, noticeList.Count));

        NoticeImg.mainTexture = noticeList[count].texture;
    }

    /// <summary>
    /// Only stores the checkbox state in isNotView.
    /// </summary>
    public void CurrentNoticeTodayDontShow(bool isActive)
    {
        isNotView = isActive;
    }


    public void NextShowNotice(GameObject ob)
    {
        // The counter is at least 1 after this increment, so the first press closes the popup.
        CurrentNoticeCount++;

        if(CurrentNoticeCount >= 1)
        {
            //서버에 기존 공지사항 보았음 처리함
            DRNetworkMgr.instance.SEND_PACKET_CG_SYSTEM_ATTENDANCE_REWARD_SYN();

            //사라지고
            NoticeObject.gameObject.SetActive(false);
            BlackBG_Sprite.gameObject.SetActive(false);
            DRMainUIControl.instance.OffLoadingCircle();
            CurrentNoticeCount = 0;
            DRGameMgr.isNotice = false;
            
        }
        else
        {
            ShowNotice();
        }
    }
}
