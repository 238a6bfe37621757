/*
 * Receives the results of calls made to the DalnoTia plugin by DRPlatformMgr, which passes these
 * methods in as success and error callbacks, and turns each result into game-side work. Login
 * takes the longest path. LogInSuccess stores the local user's profile, updates the title screen,
 * sends the first auth packet and starts LoginCheckToSever, which steps through three server
 * acknowledgements in order before loading the next scene. The other callbacks log errors, forward
 * logout and withdrawal to the network manager, or copy profile lists into DRDataStorageMgr and
 * refresh the main scene's UI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class DRPlatformEventListner : MonoBehaviour
{
    /// <summary>
    /// Cached singleton. Unity's overloaded bool test on the object means a destroyed component
    /// also counts as missing and is looked up again.
    /// </summary>
    private static DRPlatformEventListner s_Instance = null;
    public static DRPlatformEventListner instance
    {
        get
        {
            // Lookup order is an existing component in the scene first, then a new GameObject
            // carrying one; only the created one is marked to survive scene loads.
            if (!s_Instance)
            {
                s_Instance = FindObjectOfType(typeof(DRPlatformEventListner)) as DRPlatformEventListner;

                if (!s_Instance)
                {
                    var obj = new GameObject { name = "DRDalnoTiaEventListner" };
                    s_Instance = obj.AddComponent(typeof(DRPlatformEventListner)) as DRPlatformEventListner;

                    DontDestroyOnLoad(s_Instance);
                }
            }

            return s_Instance;
        }
    }

    /// <summary>
    /// Only a non-empty access token causes the user id to be stored; the token itself is not kept
    /// here.
    /// </summary>
    public void SetAuth(string AccessToken, string UserID)
    {
        if (AccessToken != string.Empty)
        {
            DRPlatformMgr.instance.SetLocalUser_userId(UserID);
        }
    }

    /// <summary>
    /// isJoin marks a first-time registration, which reports one extra first-time-experience event
    /// before the common join_end one.
    /// </summary>
    public void LogInSuccess(bool isJoin, bool isDalnoTiaGuestLogin=false)
    {
        if (isJoin)
        {
            Debug.Log("Join Complete");
            DRPluginMgr.instance.firstTimeExperience("CPA");
        }

        Debug.Log("Success");
        DRPluginMgr.instance.firstTimeExperience("join_end");
        
        // The nickname and profile image are read from DalnoTia_LocalUser, so that object must
        // already be filled when this callback runs.
        DRPlatformMgr.instance.SetLocalUser_nickName(DalnoTia_LocalUser.Instance.nickName);
        DRPlatformMgr.instance.SetLocalUser_profileImageUrl(DalnoTia_LocalUser.Instance.profileImage);

        DRTitleScene titleSceneScript = GameObject.Find("DRTtile").GetComponent<DRTitleScene>();

        if (titleSceneScript != null)
        {
            titleSceneScript.Btn_Kakao_Login.SetActive(false);
            titleSceneScript.Btn_Guest_Login.SetActive(false);
            titleSceneScript.SetLoadingBar(DRNotiMessage.instance.GetMessage(105), true);
        }

        // The guest flag is stored before the server-info request so later code can read it during
        // the rest of the login.
        DRDataStorageMgr.instance.SetDalnoTiaGuestLogin(isDalnoTiaGuestLogin);

        DRNetworkMgr.instance.SEND_PACKET_CA_AUTH_REQUEST_GAME_SERVER_INFO_SYN();

        // The coroutine runs on this persistent object, so it keeps polling across the scene
        // change it triggers.
        StartCoroutine(LoginCheckToSever());
    }

    /// <summary>
    /// Polls DRNetworkMgr.currentAckEvent every 0.1 seconds through three stages. Each stage's loop
    /// exits only when its expected event is seen, and only then is the next request sent. The
    /// order is server info, game login, friend list, then the notice and event acknowledgement.
    /// </summary>
    IEnumerator LoginCheckToSever()
    {
        DRDataStorageMgr.instance.SetLoginProcess(true);

        while (true)
        {
            yield return new WaitForSeconds(0.1f);

            if (DRNetworkMgr.instance.currentAckEvent == DRNetworkMgr.Packet_Ack_Event.LoginAuthSuccess)
            {
                // The game login uses the user index and access token saved in PlayerPrefs under
                // DalnoTia_String keys, and always reports the Android OS type.
                DRNetworkMgr.instance.SEND_PACKET_CG_AUTH_LOGIN_SYN(Common.eOSType.eOSType_ANDROID, PlayerPrefs.GetString(DalnoTia_String.userIdx), PlayerPrefs.GetString(DalnoTia_String.accessToken));
                break;
            }

        }

        while (true)
        {
            yield return new WaitForSeconds(0.1f);

            if (DRNetworkMgr.instance.currentAckEvent == DRNetworkMgr.Packet_Ack_Event.LoginSuccess)
            {
                DRNetworkMgr.instance.SEND_PACKET_CG_COMMUNITY_FRIENDS_LIST_LOAD_SYN();
                break;
            }

        }

        while (true)
        {
            yield return new WaitForSeconds(0.1f);

            if (DRNetworkMgr.instance.currentAckEvent == DRNetworkMgr.Packet_Ack_Event.Notice_And_EventInfoAckSuccess)
            {
                // Both branches mark auth complete with the plugin. GetAuth only picks the scene
                // to load: the main scene when true, intro otherwise.
                if (DRPlatformMgr.instance.GetAuth())
                {
					DRPlatformMgr.instance.AuthComplete();
                    Application.LoadLevel("Main_Secne");
                }
                else
                {
					DRPlatformMgr.instance.AuthComplete();
					Application.LoadLevel("intro");
                }

                break;
            }
        }

        // Runs after LoadLevel was requested; the title object is looked up again to restore the
        // login buttons and show message 109.
        DRTitleScene titleSceneScript = GameObject.Find("DRTtile").GetComponent<DRTitleScene>();

        if (titleSceneScript != null)
        {
            titleSceneScript.Btn_Kakao_Login.SetActive(true);
            titleSceneScript.Btn_Guest_Login.SetActive(true);
            titleSceneScript.SetLoadingBar(DRNotiMessage.instance.GetMessage(109), true);
        }
    }

    /// <summary>
    /// On a failed login the buttons hidden in LogInSuccess are shown again so the user can retry.
    /// </summary>
    public void LogInError(string status, string desc)
    {
        Debug.Log("status : " + status);
        Debug.Log("desc : " + desc);

        DRTitleScene titleSceneScript = GameObject.Find("DRTtile").GetComponent<DRTitleScene>();

        if (titleSceneScript != null)
        {
            titleSceneScript.Btn_Kakao_Login.SetActive(true);
            titleSceneScript.Btn_Guest_Login.SetActive(true);
        }
    }
    

    /// <summary>
    /// A successful plugin logout is followed by the game server logout packet.
    /// </summary>
    public void LogOutSuccess()
    {
        Debug.Log("log success");

        DRNetworkMgr.instance.SEND_PACKET_CG_AUTH_LOGOUT_SYN();
    }

    public void LogOutError(string status, string desc)
    {
        Debug.Log("status : " + status);
        Debug.Log("desc : " + desc);
    }

    /// <summary>
    /// The coupon count is pushed to the event building only while the main scene is loaded;
    /// anywhere else it is just logged.
    /// </summary>
    public void GetCouponPointSuccess(int count)
    {
        Debug.Log("GetCoupon Success : " + count);

        if (Application.loadedLevelName == "Main_Secne")
        {
            DRMainUIStateMgr.instance.BLD_Event.GetComponent<DRClickEventOpen>().SetZENRILIACoupon(count);
        }
    }

    public void GetCouponPointError(string status, string desc)
    {
        Debug.Log("status : " + status);
        Debug.Log("desc : " + desc);
    }

    public void SendPaymentInfoSuccess()
    {
    }

    /// <summary>
    /// Reached through DRPlatformMgr.UnRegiester after the plugin logout succeeds, and sends the
    /// withdraw packet to the game server.
    /// </summary>
    public void UnRegiesterSuccess()
    {
        DRNetworkMgr.instance.SEND_PACKET_CG_AUTH_WITHDRAW_SYN();
    }

    public void SendPaymentInfoError(string status, string desc)
    {
        Debug.Log("status : " + status);
        Debug.Log("desc : " + desc);
    }

    /// <summary>
    /// Expects result["getProfiles"] to be an array of objects with profileimg, nickname and
    /// app_user_idx. Each entry is stored as a friend entry keyed by app_user_idx.
    /// </summary>
    public void GetFriendUserProfilesSuccess(SimpleJSON.JSONNode result)
    {
        SimpleJSON.JSONArray token = result["getProfiles"].AsArray;

        for(int count=0; count<token.Count; count++)
        {
            string profileimg = token[count]["profileimg"];
            string nickname   = token[count]["nickname"];
            string user_id    = token[count]["app_user_idx"];

            DRDataStorageMgr.instance.SetFakeFriendListInfo_Etc(user_id, nickname, profileimg);
        }
    }

    public void GetFriendUserProfilesError(string status, string desc)
    {
    }

    /// <summary>
    /// Same parsing as the friend variant, but entries go to the current rankers store. In the main
    /// scene the ranking view is refreshed once, after all entries are stored.
    /// </summary>
    public void GetRankUserProfilesSuccess(SimpleJSON.JSONNode result)
    {
        SimpleJSON.JSONArray token = result["getProfiles"].AsArray;

        for (int count = 0; count < token.Count; count++)
        {
            string profileimg = token[count]["profileimg"];
            string nickname = token[count]["nickname"];
            string user_id = token[count]["app_user_idx"];

            DRDataStorageMgr.instance.SetTotalCurRankersInfo(user_id, nickname, profileimg);
        }

        if (Application.loadedLevelName == "Main_Secne")
        {
            DRClickRanking rankScript = DRMainUIStateMgr.instance.BLD_Ranking.GetComponent<DRClickRanking>();

            if (rankScript != null)
            {
                rankScript.ShowRankerPosition();
                rankScript.SetRankingView();
            }
        }
    }

    public void GetRankUserProfilesError(string status, string desc)
    {
        Debug.Log("status : " + status);
        Debug.Log("desc : " + desc);
    }
}
