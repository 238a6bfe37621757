/*
 * Runs the friend gift UI and remembers who a gift goes to. The target service number and product
 * ID are kept in PlayerPrefs under two fixed keys, so they survive scene changes and restarts
 * until deleted. Setting a target also hides the friend panel and switches the bank building into
 * gift mode. AppearFriend fills a horizontal scroll list with one entry per friend, indexed by
 * position in GiftDictionary. GiftPanelOnFinished, hooked to the panel's drag-finished event in
 * OnEnable, uses that index to keep only entries near the scroll position active.
 */
using UnityEngine;
using System.Collections.Generic;

public class DRSendPresentMgr : MonoBehaviour {
    // Global Unity Key
    public const string SendGiftKey = "giftKey";
    /// <summary>
    /// PlayerPrefs keys; values saved under one name are not found under any other.
    /// </summary>
    public const string SendGiftProductIDKey = "giftProductKey";

    public GameObject FriendGiftPanel;
    public GameObject Friend_Gift_Child;

    public GiftDrillStone giftDrillStone;

    /// <summary>
    /// Inspector-set references, plus the local position, rotation and scale applied to each
    /// spawned friend entry.
    /// </summary>
    [System.Serializable]
    public class GiftDrillStone
    {
        public GameObject THIS;
        public GameObject Friend_Gift_Root;
        public GameObject Friend_Gift_Child;

        public UIDraggablePanel Friend_Gift_Panel;

        public  Vector3 default_Friend_Gift_ChildPos = new Vector3(-90f, 4.310123f, -1f);
        public  Vector3 default_Friend_Gift_ChildRot = new Vector3(0f, 0f, 90f);
        public  Vector3 default_Friend_Gift_ChildSca = new Vector3(1f, 1f, 1f);
    }
    // static Instance
    private static DRSendPresentMgr s_Instance = null;
    public static DRSendPresentMgr instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(DRSendPresentMgr)) as DRSendPresentMgr;
            }

            if (s_Instance == null)
            {
                GameObject obj = new GameObject("DRSendPresentMgr");
                s_Instance = obj.AddComponent(typeof(DRSendPresentMgr)) as DRSendPresentMgr;
            }

            return s_Instance;
        }
    }

    void OnDestroy()
    {
        s_Instance = null;
    }

    void Awake()
    {
    }

    void OnEnable()
    {
        // The handler is reassigned on every enable, replacing any earlier one. The dictionary is
        // created only once and keeps its entries across later enables.
        giftDrillStone.Friend_Gift_Panel.onDragFinished = new UIDraggablePanel.OnDragFinished(GiftPanelOnFinished);

        if(GiftDictionary == null)
            GiftDictionary = new Dictionary<int, DRShowGiftFriendList>();
    }
    
    public void SetSendPresentTarget(string i_targetServiceNo)
    {
        PlayerPrefs.SetString(SendGiftKey, i_targetServiceNo);
        FriendGiftPanel.SetActive(false);
        // Depends on DRMainUIStateMgr exposing a BLD_Bank object that carries a DRClickBank
        // component.
        DRMainUIStateMgr.instance.BLD_Bank.GetComponent<DRClickBank>().ChangeGiftBank();
    }

    public string GetSendPresentTarget()
    {
        // PlayerPrefs returns an empty string when the key was never set or has been deleted.
        return PlayerPrefs.GetString(SendGiftKey);
    }

    public void SetSendPresentProductID(string i_ProductID)
    {
        PlayerPrefs.SetString(SendGiftProductIDKey, i_ProductID);
    }

    public string GetSendPresentProductID()
    {
        return PlayerPrefs.GetString(SendGiftProductIDKey);
    }

    public bool HasKeyUserId()
    {
    	return PlayerPrefs.HasKey( SendGiftKey );
    }
    public bool HasKeyProductID()
    {
        return PlayerPrefs.HasKey( SendGiftProductIDKey );
    }

    public void DeleteKeyUserID()
    {
    	PlayerPrefs.DeleteKey( SendGiftKey );
    }

    public void DeleteKeyProductID()
    {
        PlayerPrefs.DeleteKey( SendGiftProductIDKey );
    }

    public void SendPresentTarget()
    {

    }

    void ClickSendPresent()
    {
        // Opens the panel unless the stored target equals the empty string.
        if(m_TargetServiceNo == string.Empty)
        {
            return;
        }

        FriendGiftPanel.SetActive(true);
    }

    void OpenPanel()
    {
        FriendGiftPanel.SetActive(true);
    }

    void ClosePanel()
    {
        FriendGiftPanel.SetActive(false);
    }

    string m_TargetServiceNo;


    // 친구들 소환
    System.Collections.IEnumerator AppearFriend()
    {
        // Ends at once when the friend list is missing. Each friend with member info is cloned
        // from the template, one every 0.05 s, 145 units right of the previous entry; count 2
        // gives x = -90 + 290 = 200. Entries are keyed by count, and friends without member info
        // take no slot. Keys restart at 0, so the dictionary must be empty first or Add throws.
        if(DRDataStorageMgr.instance.GetPlatformFriendInfoList() == null)
        {
            Debug.Log("null");
            yield break;
        }

        GameObject TempObj = null;

        int count = 0;

        foreach (DRDataStorageMgr.ZENRILIAAppFriendInfo info in DRDataStorageMgr.instance.GetPlatformFriendInfoList().Values)
        {
            yield return new WaitForSeconds(0.05f);

            if(info.memberInfo == null)
                continue;

            TempObj = Instantiate(giftDrillStone.Friend_Gift_Child) as GameObject;

            TempObj.name = info.memberInfo.m_ServiceNo;
            TempObj.transform.parent = giftDrillStone.Friend_Gift_Root.transform;
            TempObj.transform.localPosition = new Vector3(giftDrillStone.default_Friend_Gift_ChildPos.x + (145f * count), giftDrillStone.default_Friend_Gift_ChildPos.y, giftDrillStone.default_Friend_Gift_ChildPos.z);
            TempObj.transform.localEulerAngles = giftDrillStone.default_Friend_Gift_ChildRot;
            TempObj.transform.localScale = giftDrillStone.default_Friend_Gift_ChildSca;

            if(info.memberInfo == null)
            {
            }

            TempObj.name = info.memberInfo.m_ServiceNo;
            DRShowGiftFriendList tempScript = TempObj.GetComponent<DRShowGiftFriendList>();
            tempScript.Friend_Name_Label.text = info.kakaoNickname;
            tempScript.UserDownLoadTexture.url = info.kakaoUserUrl;
            GiftDictionary.Add(count, tempScript);

            // Entries past index 30 start hidden, and only the first 20 start loading their
            // picture; GiftPanelOnFinished reveals the rest as the list scrolls.
            if(count > 30)
            {
                TempObj.SetActive(false);
            }

            if(count < 20)
                tempScript.UserDownLoadTexture.enabled = true;

            count++;
        }
    }

    void GiftPanelOnFinished()
    {
        // Acts only once the drag has almost completely stopped moving.
        if(giftDrillStone.Friend_Gift_Panel.currentMomentum.magnitude < 0.0001f)
        {
            float tempNum = giftDrillStone.Friend_Gift_Panel.panel.clipRange.x;

            // Converts the scroll offset into the entry index at that spot, truncating; for
            // example, clipRange.x 1450 gives dist 10.
            int dist = (int)(tempNum/145f);

            foreach(int i in GiftDictionary.Keys)
            {
                DRShowGiftFriendList tempScript = GiftDictionary[i];

                // Entries more than 30 slots away are hidden and the rest are shown; for dist 10
                // that keeps indexes 0 to 40 active.
                if (i < (dist - 30) || i > (dist + 30))
                {
                    if (tempScript.gameObject.activeInHierarchy == true)
                    {
                        tempScript.gameObject.SetActive(false);
                    }
                }
                else
                {
                    if (tempScript.gameObject.activeInHierarchy == false)
                    {
                        tempScript.gameObject.SetActive(true);
                    }
                }

                // Slots from 2 before to 6 after dist (8 to 16 for dist 10) are forced active and
                // their picture download enabled, which the 30-slot window alone does not do.
                if (i >= dist - 2 && i <= dist + 6)
                {
                    tempScript.gameObject.SetActive(true);
                    tempScript.UserDownLoadTexture.enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// Entry scripts by spawn index, which GiftPanelOnFinished treats as the horizontal slot
    /// number.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, DRShowGiftFriendList> GiftDictionary;
}
