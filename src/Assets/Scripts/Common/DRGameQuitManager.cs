using UnityEngine;
using System;
using Common;

public class DRGameQuitMgr : MonoBehaviour {
	public const int MaxHelmetCount = 5;
	private static DRGameQuitMgr _instance;

	public DRGameQuitMgr()
	{
	}
	
	public static DRGameQuitMgr Instance
	{
		get
		{
			if(!_instance)
			{
				_instance = FindObjectOfType(typeof(DRGameQuitMgr)) as DRGameQuitMgr;
				
				if(!_instance)
				{
					GameObject container = new GameObject();
					container.name = "DRGameQuitMgr";
					_instance = container.AddComponent(typeof(DRGameQuitMgr)) as DRGameQuitMgr;
					DontDestroyOnLoad(_instance);
				}
			}
			
			return _instance;
		}
	}
	
	private void Start()
	{
		//Add  for iOS
		DRPluginMgr.instance.CancelLocalNotification(PlayerPrefs.GetInt("NotiIndex"));
    }
	
	private void OnApplicationPause(bool pauseStatus) 
	{
		if (pauseStatus == true) 
		{
			Debug.Log("CheckHelmet");
            CheckHelmet();  // 백그라운드들어갈때 Call 변경
		}
		if (pauseStatus == false) 
		{
			DRPluginMgr.instance.CancelLocalNotification(PlayerPrefs.GetInt("NotiIndex"));
		}
	}
	
    private void OnApplicationQuit()
    {
        CheckHelmet();
    }

	public void CheckHelmet()
	{
		if(DRDataStorageMgr.instance.GetMemberInfo() == null) {
			
			Debug.Log("getmemeberInfo is null");
			return;
		}
		
		int currentHelmet = DRDataStorageMgr.instance.GetMemberInfo().m_iDrillTicket;

        if (currentHelmet >= MaxHelmetCount) {
			Debug.Log("currentHelmet is full");
			return;
		}
		
		int needHelmet = MaxHelmetCount - currentHelmet;
		
		TimeSpan gap = (DateTime.Now.Add(DRDataStorageMgr.instance.GetTimeGap()) -  DRDataStorageMgr.instance.GetMemberInfo().m_LastDrillTicketTime);
        long elapsedTotalSec = (gap.Minutes*60) + gap.Seconds;
		long totalSec = 0;
		
		if (needHelmet > 1) // 5개이상부터는 1개가 충전되어 있어도 5개가 되려면 한만큼 더 기다려야함
        {
			totalSec = 300 - elapsedTotalSec + (needHelmet - 1) * 300;
		}
		else
        {
			totalSec = 300 - elapsedTotalSec;
		}
		
		Debug.Log("totalSec = " +totalSec);
		
		if (null == DRNotiMessage.instance) return;
		
		#if UNITY_ANDROID
			DRPluginMgr.instance.CancelLocalNotification(PlayerPrefs.GetInt("NotiIndex"));
			
			int NotiIndex = DRPluginMgr.instance.SendNotification(DRNotiMessage.instance.GetMessage(951), DRNotiMessage.instance.GetMessage(971),totalSec);
			PlayerPrefs.SetInt("NotiIndex",NotiIndex);
		#endif
	}
}
