/*
 * Builds a horizontal strip of friend entries from the platform friend list, and limits how many
 * are active as the user drags it. OnEnable creates the index-to-entry dictionary before Start
 * begins the AppearFriend coroutine. The coroutine adds one entry every 0.05 seconds, placing
 * entries 146 units apart. After each drag settles, BoastDrgOnFinished shows only the entries near
 * the scroll position. Start runs once per component, so entries are built only on first
 * activation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DRFriendBoastInfo : MonoBehaviour {

	Dictionary<int,DRFriendBoastItemInfo> BoastDictionary;
	public GameObject BoastItemInfo ;
	public UIDraggablePanel boastPanel;
	public GameObject CreatePoint;
	public GameObject BlackBG;

	// Use this for initialization
	void Start () 
	{
		boastPanel.onDragFinished = BoastDrgOnFinished;

		StartCoroutine(AppearFriend());
	}

	void OnEnable()
	{
		if(BoastDictionary == null)
		{
			BoastDictionary = new Dictionary<int,DRFriendBoastItemInfo>();
		}

		BlackBG.SetActive(true);
	}

	// Update is called once per frame
	void Update () {
	
	}
	public void ClosePanel() {
		BlackBG.SetActive(false);
		StartCoroutine(DRResultUIInfo.instance.PlayAnimation(gameObject,false));
	}		
	IEnumerator AppearFriend()
	{
		if(DRDataStorageMgr.instance.GetPlatformFriendInfoList() == null)
		{
			yield break;
		}
		Debug.Log(DRDataStorageMgr.instance.GetPlatformFriendInfoList().Count);

		GameObject TempObj = null;
		
		int count = 0;
		foreach(DRDataStorageMgr.ZENRILIAAppFriendInfo info in DRDataStorageMgr.instance.GetPlatformFriendInfoList().Values)
		{
			yield return new WaitForSeconds(0.05f);
			
			TempObj = Instantiate(BoastItemInfo) as GameObject;
			TempObj.transform.parent = CreatePoint.transform;
			TempObj.transform.localScale = new Vector3(1f,1f,1f);
			TempObj.transform.localEulerAngles = new Vector3(0f,0f,90f);
			TempObj.transform.localPosition = new Vector3( count * 146, 0f, 0f );

			// A friend without member info is destroyed before count advances, so the next friend
			// reuses its slot and key, keeping the keys contiguous from 0.
			if( info.memberInfo == null )
			{
				Debug.Log("info.memberInfo is null!!");
				Destroy(TempObj);
				continue;
			}

			TempObj.name = info.memberInfo.m_ServiceNo;
			
			DRFriendBoastItemInfo tempScript = TempObj.GetComponent<DRFriendBoastItemInfo>();
			
			tempScript.UserName.text = info.kakaoNickname;
			tempScript.UserImgPorfile.url = info.kakaoUserUrl;

			tempScript.SelectButton.target = TempObj;
			tempScript.SelectButton.functionName = "SendBoast";
			tempScript.SelectButton.gameObject.SetActive(true);
			tempScript.SelectedButton.SetActive(false);

			tempScript.SetUserNameString(info.memberInfo.m_ServiceNo);


			BoastDictionary.Add(count,tempScript);
						
			// Entries from index 31 on start hidden, which matches the ±30 window the drag
			// callback uses at position 0.
			if(count > 30)
			{
				TempObj.SetActive(false);
			}
			
			if(count < 20)
			{
				tempScript.UserImgPorfile.enabled = true;
			}

			count++;
		}
	}
	
	public void DisableBoastButton()
	{
	}

	//Callback
	void BoastDrgOnFinished()
	{
		// Runs only once the drag momentum has nearly stopped.
		if(boastPanel.currentMomentum.magnitude < 0.0001f)
		{
			// Example: a clipRange.x of 2920 gives TempPos 20, so indices 0 to 50 stay active and
			// indices 18 to 26 also get their profile images enabled.
			float drgpos = boastPanel.panel.clipRange.x; //Panel Posx
			int TempPos = (int)(drgpos /146 );
			
			foreach( int index in BoastDictionary.Keys )
			{
				DRFriendBoastItemInfo data = BoastDictionary[index];
				
				if( index < TempPos - 30 || index > TempPos + 30 )
				{
					if(data.gameObject.activeInHierarchy==true)
					{
						data.gameObject.SetActive(false);
					}
				}
				else
				{
					if(data.gameObject.activeInHierarchy==false)
					{
						data.gameObject.SetActive(true);
					}
				}
				
				if(index >= TempPos - 2 && index <= TempPos + 6)
				{
					data.gameObject.SetActive(true);
					data.UserImgPorfile.enabled = true;
				}
			}
		}
	}
}
