/*
 * Wraps the DalnoTia plugin behind a persistent singleton. Each platform request forwards to
 * DalnoTiaPlugIn.Instance with a pair of DRPlatformEventListner methods as callbacks, so results
 * come back through the listener rather than as return values. It also keeps a PlatformLocalUser
 * record that the listener fills field by field, plus an auth-completed flag and an invite id.
 * Init should run first so the plugin's auth check can report through SetAuth, although each
 * local-user setter creates the record itself if it is still missing.
 */
using UnityEngine;
using System.Collections.Generic;

public class DRPlatformMgr : MonoBehaviour
{
    /// <summary>
    /// Plain holder for the signed-in user's platform profile; Init resets strings to empty and
    /// flags to false.
    /// </summary>
    public class PlatformLocalUser
    {
        public string userId;
        public string nickName;
        public string profileImageUrl;
        public string hashedTalkUserId;
        public string countryIso;
        public bool messageBlocked;
        public bool verified;

        public void Init()
        {
            userId = string.Empty;
            nickName = string.Empty;
            profileImageUrl = string.Empty;
            hashedTalkUserId = string.Empty;
            countryIso = string.Empty;
            messageBlocked = false;
            verified = false;
        }
    }

    private static DRPlatformMgr s_Instance = null;

    /// <summary>
    /// Same find-or-create singleton pattern as the listener; only a newly created instance is
    /// marked DontDestroyOnLoad.
    /// </summary>
    public static DRPlatformMgr instance
    {
        get
        {
            if (!s_Instance)
            {
                s_Instance = FindObjectOfType(typeof(DRPlatformMgr)) as DRPlatformMgr;

                if (!s_Instance)
                {
                    var obj = new GameObject { name = "DRPlatformMgr" };
                    s_Instance = obj.AddComponent(typeof(DRPlatformMgr)) as DRPlatformMgr;

                    DontDestroyOnLoad(s_Instance);
                }
            }

            return s_Instance;
        }
    }

    /// <summary>
    /// Null until Init or the first SetLocalUser_ call. GetLocalUserInfo returns it as it is, so it
    /// can be null before either.
    /// </summary>
    private PlatformLocalUser platformLocalUser;

    private bool m_Authorized;
    public bool Authorized
    {
        set { m_Authorized = value; }
        get { return m_Authorized; }
    }

    private bool m_isAuthorizedComplete;
    public bool isAuthorizedComplete
    {
        set { m_isAuthorizedComplete = value; }
        get { return m_isAuthorizedComplete; }
    }

    private string m_strInviteID;

    /// <summary>
    /// The auth check is requested before the local record is created. If the plugin invokes
    /// SetAuth during that call, the id it stores is replaced when the fresh empty record is made
    /// afterwards.
    /// </summary>
    public void Init()
    {
        //Check Auth
        DalnoTiaPlugIn.Instance.DalnoTiaAuth(DRPlatformEventListner.instance.SetAuth);

        //init LocalInfo
        platformLocalUser = new PlatformLocalUser();
        platformLocalUser.Init();
    }

    /// <summary>
    /// Reads the plugin's auth state; the listener uses it to choose between the main and intro
    /// scenes.
    /// </summary>
    public bool GetAuth()
    {
        return DalnoTiaPlugIn.Instance.GetAuth();
    }

    public void AuthComplete()
    {
        DalnoTiaPlugIn.Instance.AuthComplete();
    }

    public void Login()
    {
        DalnoTiaPlugIn.Instance.LogIn(DRPlatformEventListner.instance.LogInSuccess, DRPlatformEventListner.instance.LogInError);
        // The flag is set as soon as the login request is made, before either callback has run.
        instance.isAuthorizedComplete = true;
    }

    public void LogOut()
    {
        DalnoTiaPlugIn.Instance.LogOut(DRPlatformEventListner.instance.LogOutSuccess, DRPlatformEventListner.instance.LogOutError);
    }

    /// <summary>
    /// Unregistering goes through the plugin's logout call. Only the success callback differs from
    /// LogOut, and that callback sends the withdraw packet.
    /// </summary>
    public void UnRegiester()
    {
        DalnoTiaPlugIn.Instance.LogOut(DRPlatformEventListner.instance.UnRegiesterSuccess, DRPlatformEventListner.instance.LogOutError);
    }

    public void GetCouponPoint()
    {
        DalnoTiaPlugIn.Instance.GetCouponPoint(DRPlatformEventListner.instance.GetCouponPointSuccess, DRPlatformEventListner.instance.GetCouponPointError);
    }

    /// <summary>
    /// price is an int and is passed to the plugin unchanged along with the platform and currency
    /// strings.
    /// </summary>
    public void SendPaymentInfo(string platform, int price, string currency)
    {
        DalnoTiaPlugIn.Instance.SendPaymentInfo(platform, price, currency, DRPlatformEventListner.instance.SendPaymentInfoSuccess, DRPlatformEventListner.instance.SendPaymentInfoError);
    }

    /// <summary>
    /// The ids are serialised as a JSON array of strings, so ids "12" and "34" become a two-element
    /// array, and that text is what the plugin receives.
    /// </summary>
    public void GetFriendUserProfiles(List<string> userID)
    {
        SimpleJSON.JSONArray token = new SimpleJSON.JSONArray();

        foreach (string userid in userID)
        {
            token.Add(userid);
        }

        DalnoTiaPlugIn.Instance.GetFriendUserProfiles(token.ToString(), DRPlatformEventListner.instance.GetFriendUserProfilesSuccess, DRPlatformEventListner.instance.GetRankUserProfilesError);
    }

    /// <summary>
    /// A null list returns without calling the plugin, so no rank callback runs in that case; an
    /// empty list still sends an empty array.
    /// </summary>
    public void GetRankUserProfiles(List<string> userID)
    {
        if (userID == null)
        {
            return;
        }

        SimpleJSON.JSONArray token = new SimpleJSON.JSONArray();

        foreach (string userid in userID)
        {
            token.Add(userid);
        }

        DalnoTiaPlugIn.Instance.GetRankUserProfiles(token.ToString(), DRPlatformEventListner.instance.GetRankUserProfilesSuccess, DRPlatformEventListner.instance.GetRankUserProfilesError);
    }

    public void OpenDalnoTia()
    {
        DalnoTiaPlugIn.Instance.OpenDalnoTia();
    }

    public void OpenOhMyGot()
    {
        DalnoTiaPlugIn.Instance.OpenDalnoTia();
    }

    /// <summary>
    /// Each SetLocalUser_ setter creates and resets the record on first use, so these callbacks may
    /// arrive in any order and before Init.
    /// </summary>
    public void SetLocalUser_userId(string i_strUserId)
    {
        if (platformLocalUser == null)
        {
            platformLocalUser = new PlatformLocalUser();
            platformLocalUser.Init();
        }

        platformLocalUser.userId = i_strUserId;
    }

    public void SetLocalUser_nickName(string i_strNickName)
    {
        if (platformLocalUser == null)
        {
            platformLocalUser = new PlatformLocalUser();
            platformLocalUser.Init();
        }

        platformLocalUser.nickName = i_strNickName;
    }

    public void SetLocalUser_profileImageUrl(string i_strUrl)
    {
        if (platformLocalUser == null)
        {
            platformLocalUser = new PlatformLocalUser();
            platformLocalUser.Init();
        }

        platformLocalUser.profileImageUrl = i_strUrl;
    }

    public void SetLacalUser_hashedTalkUserId(string i_strUserId)
    {
        if (platformLocalUser == null)
        {
            platformLocalUser = new PlatformLocalUser();
            platformLocalUser.Init();
        }

        platformLocalUser.hashedTalkUserId = i_strUserId;
    }

    public void SetLocalUser_countryIso(string i_strIso)
    {
        if (platformLocalUser == null)
        {
            platformLocalUser = new PlatformLocalUser();
            platformLocalUser.Init();
        }

        platformLocalUser.countryIso = i_strIso;
    }

    public void SetLocalUser_messageBlocked(bool i_bBlock)
    {
        if (platformLocalUser == null)
        {
            platformLocalUser = new PlatformLocalUser();
            platformLocalUser.Init();
        }

        platformLocalUser.messageBlocked = i_bBlock;
    }

    public void SetLocalUser_verified(bool i_bVerified)
    {
        if (platformLocalUser == null)
        {
            platformLocalUser = new PlatformLocalUser();
            platformLocalUser.Init();
        }

        platformLocalUser.verified = i_bVerified;
    }

    public PlatformLocalUser GetLocalUserInfo()
    {
        return platformLocalUser;
    }

    /// <summary>
    /// Unlike the listener, this checks that the title object exists before reading its component.
    /// It hides one login button, leaving the guest button, and shows message 106.
    /// </summary>
    public void LocalUser()
    {
        GameObject titleSceneObj = GameObject.Find("DRTtile");
        DRTitleScene titleSceneScript = titleSceneObj != null ? titleSceneObj.GetComponent<DRTitleScene>() : null;

        if (titleSceneScript != null)
        {
            titleSceneScript.Btn_Kakao_Login.SetActive(false);
            titleSceneScript.SetLoadingBar(DRNotiMessage.instance.GetMessage(106), true);
        }
    }

    /// <summary>
    /// Stored and returned unchanged; nothing here checks the id.
    /// </summary>
    public void SetInviteID(string i_platformID)
    {
        m_strInviteID = i_platformID;
    }

    public string GetInviteID()
    {
        return m_strInviteID;
    }
}
