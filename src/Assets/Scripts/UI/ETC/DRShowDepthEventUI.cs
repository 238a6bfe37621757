/*
 * Shows a timed notice each time the player's depth passes the next entry of the client
 * event-depth table. Init copies that table and sorts it by depth. Each CheckData call fills the
 * labels for at most one reached entry and advances past it. PlayAnimation then shows the notice
 * for ShowTime seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// 게임 중 깊이 이벤트 도달 알림
public class DRShowDepthEventUI : MonoBehaviour {

	public GameObject DepthEventUIObject;

	public UILabel EventTitle;
	public UILabel EventDesc;

	public float ShowTime = 3.0f;

	List<DREventDepthClientData> EventDepthClientDataList;
	int nextEventIndex = 0;

	public void Init()
	{
		DepthEventUIObject.SetActive(false);

		EventDepthClientDataList = new List<DREventDepthClientData>();

		foreach( DREventDepthClientData value in DRGameMgr.instance.ClientEventDepthTable.Values )
		{
			EventDepthClientDataList.Add( value );
		}

		// Ascending order lets one index walk the depths. With entries at 100 and 300 and 350
		// meters, the first call shows 100 and the next shows 300.
		EventDepthClientDataList.Sort( DepthSort );
		nextEventIndex = 0;
	}

	private int DepthSort(DREventDepthClientData val1, DREventDepthClientData val2)
	{
		if(val1.depth < val2.depth)
			return -1;

		if(val1.depth > val2.depth)
			return 1;

		return 0;
	}

	// 다음 이벤트 깊이에 도달했으면 알림 내용을 채운다
	public bool CheckData()
	{
		// The list is null before Init runs, and the index reaches Count once every entry has been
		// shown.
		if( EventDepthClientDataList == null || nextEventIndex >= EventDepthClientDataList.Count )
			return false;

		DREventDepthClientData currentDepthData = EventDepthClientDataList[nextEventIndex];
		if( DRGameMgr.instance.GetMeters(false) < currentDepthData.depth )
			return false;

		nextEventIndex++;

		EventTitle.text = currentDepthData.name;
		EventDesc.text = currentDepthData.itm_desc1;

		return true;
	}

	public void PlayAnimation()
	{
		// Restarting the coroutine gives a new notice its full ShowTime, so an earlier run's timer
		// can't hide it early.
		StopCoroutine("coShow");
		StartCoroutine("coShow");
	}

	IEnumerator coShow()
	{
		DepthEventUIObject.SetActive(true);

		if( DepthEventUIObject.animation != null )
			DepthEventUIObject.animation.Play();

		yield return new WaitForSeconds(ShowTime);

		DepthEventUIObject.SetActive(false);
	}
}
