/*
 * Bridges Unity to the current Android activity through JNI. Awake fetches the activity from
 * UnityPlayer into a static field, then hands the device's push registration ID to
 * DRDataStorageMgr. Most methods forward to a Java method of the same name on that activity and do
 * nothing when it is null, as on any non-Android platform. Delayed local notifications are tracked
 * in a static list, so CancelAllNotifications can cancel them together with the repeating
 * schedule.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Android JNI
/// adbrix, gcm, kakaoplus, etc..
/// </summary>
public class DRPluginMgr : MonoBehaviour
{
    /// <summary>
    /// Static, so it outlives any single instance; it stays null until Awake runs on Android.
    /// </summary>
    static AndroidJavaObject curActivity = null;

    /// <summary>
    /// IDs of delayed notifications that have been sent and not yet cancelled, shared by all
    /// instances.
    /// </summary>
    static List<int> currentNotificationIDs = new List<int>();

    private static DRPluginMgr s_Instance = null;
    /// <summary>
    /// Only an instance created here is marked DontDestroyOnLoad so that it persists across scene
    /// loads.
    /// </summary>
    public static DRPluginMgr instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(DRPluginMgr)) as DRPluginMgr;
            }

            if (s_Instance == null)
            {
                GameObject obj = new GameObject("DRPluginMgr");
                s_Instance = obj.AddComponent(typeof(DRPluginMgr)) as DRPluginMgr;
                DontDestroyOnLoad(obj);
            }

            return s_Instance;
        }
    }

    void OnDestroy()
    {
        s_Instance = null;
    }

    // Use this for initialization
    void Awake()
    {
        // Set before the platform check so the singleton is registered on every platform.
        s_Instance = this;

        if (Application.platform != RuntimePlatform.Android)
            return;
            
        // Attaches the calling thread to the Java VM before any Java object is created.
        AndroidJNI.AttachCurrentThread();        
        AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");            

        curActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        
        // Runs after curActivity is set, because GetRegistrationID returns an empty string without
        // it.
        DRDataStorageMgr.instance.SetPushDeviceToken(GetRegistrationID());

        Debug.Log("DRPluginMgr initialize");
    }

    /// <summary>
    /// Only writes the text to the Unity log with a prefix; no Java call is made.
    /// </summary>
    public void InternalLog(string log) // for brix
    {
        Debug.Log("DRPluginMgr internal log: " + log);
    }

    #region GCM
    /// <summary>
    /// Enabled to GCM
    /// </summary>
    public void EnableGCM(bool bOn)
    {
        if (curActivity == null)
            return;

        curActivity.Call("EnableGCM", bOn);
    }

    /// <summary>
    /// 현재 기기 고유 token
    /// </summary>
    public string GetRegistrationID()
    {
        if (curActivity == null)
            return string.Empty;

        return curActivity.Call<string>("getRegistrationID");
    }
    #endregion

    #region AdbrixJson
    /// <summary>
    /// first time user experience
    /// </summary>
    public void firstTimeExperience(string param)
    {
        if (curActivity == null)
            return;

        curActivity.Call("firstTimeExperience", param);
    }

    public void retention(string param)
    {
        if (curActivity == null)
            return;

        curActivity.Call("retention", param);
    }

    public void buy(string param)
    {
        if (curActivity == null)
            return;

        curActivity.Call("buy", param);
    }
    #endregion

    #region Notice
    /// <summary>
    /// Send String Clipboard
    /// </summary>
    public void SetClipboardText(string text)
    {
        if (curActivity == null)
            return;

        curActivity.Call("SetClipboardText", text);
    }

    /// <summary>
    /// 로컬 Notification 전송
    /// </summary>
    /// <param name="delay">초단위. 딜레이 없으려면 0 넣어라</param>
    public int SendNotification(string title, string message, long delay)
    {
        if (title == string.Empty || message == string.Empty)
            return -1;

        // Milliseconds since startup plus a random offset from 0 to 1073741822, so two calls in
        // the same millisecond are unlikely to collide. For example, at Time.time 2.5 the base is
        // 2500.
        int nID = (int)(Time.time * 1000) + Random.Range(0, 1073741823);

        if (curActivity != null)
        {
            curActivity.Call("FireNotification", title, message, delay, nID);

            // Only delayed notifications are remembered; one sent with delay 0 is not tracked for
            // CancelAllNotifications.
            if (delay > 0)
                currentNotificationIDs.Add(nID);
        }
        // The ID is returned even when no activity exists and nothing was sent; -1 signals only an
        // empty title or message.
        return nID;
    }

    public void ScheduleRepeatingNotification(string title, string message, long delay, long rep)
    {
        if (curActivity != null)
        {
            curActivity.Call("ScheduleRepeatingNotification", title, message, delay, rep);
        }
    }

    public void CancelRepeatingNotification()
    {
        if (curActivity != null)
        {
            curActivity.Call("CancelRepeatingNotification");
        }
    }

    public void CancelAllNotifications()
    {
        List<int> tempID = new List<int>();
        // Iterates over a copy because CancelLocalNotification removes IDs from the list, and
        // changing a List during foreach throws.
        tempID.AddRange(currentNotificationIDs);

        foreach (int nID in tempID)
        {
            CancelLocalNotification(nID);
        }

        CancelRepeatingNotification();
    }

    /// <summary>
    /// 로컬 Notification 캔슬
    /// </summary>
    public void CancelLocalNotification(int nID)
    {
        // -1 is the result SendNotification gives for rejected input, so it is ignored here.
        if (nID == -1)
            return;

        if (curActivity != null)
        {
            curActivity.Call("CancelNotification", nID);
            // Removed only when the Java call was made; without an activity the list is left
            // unchanged.
            currentNotificationIDs.Remove(nID);
        }
    }
    #endregion


    #region Adbrix
    /// <summary>
    /// Session calls pass straight to the same-named activity methods when the activity exists.
    /// </summary>
    public void AdbrixEndSession()
    {
        if (curActivity != null)
        {
            curActivity.Call("AdbrixEndSession");
        }
    }
    public void AdbrixStartSession()
    {
        if (curActivity != null)
        {
            curActivity.Call("AdbrixStartSession");
        }
    }
    #endregion
}
