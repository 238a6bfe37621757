/*
 * Shows an event card for the depth range the player has reached. Start hides the card and copies
 * the client event depth table into a list sorted by ascending depth. CheckEventAndAppear then
 * compares the stored current depth against that list.
 */
using UnityEngine;
using System.Collections.Generic;


public class DRDepthEventResultUI : MonoBehaviour {
	public  GameObject 	DepthEventUIObject;
	
	public	UILabel		EventTitle;
	public	UILabel		EventDesc;
	
	public	List<DREventDepthClientData>	EventDepthClientDataList;
	DREventDepthClientData currentDepthData;

	// Use this for initialization
	void Start () {
		DepthEventUIObject.SetActive(false);
		
		EventDepthClientDataList = new List<DREventDepthClientData>();
		
		foreach( DREventDepthClientData value in DRGameMgr.instance.ClientEventDepthTable.Values)
		{
			EventDepthClientDataList.Add( value ); 			
		}
		
		EventDepthClientDataList.Sort( DepthSort );
	}
	
	/// <summary>
	/// Comparison for List.Sort that orders entries by ascending depth; equal depths return 0, so
	/// their relative order is not guaranteed.
	/// </summary>
	private int DepthSort(DREventDepthClientData val1, DREventDepthClientData val2)
	{
		if(val1.depth < val2.depth)
			return -1;
		
		if(val1.depth > val2.depth)
			return 1;		
		
		return 0;
	}	
	
	// Update is called once per frame
	void Update () {
	}
	
	// 뎁스에 따른 이벤트 카드 발송
	public void CheckEventAndAppear()
	{
		if( EventDepthClientDataList == null)
			return ;
		
		int i = 0;
		while( i < EventDepthClientDataList.Count)
		{
			// Picks the entry just before the first one whose depth is at or above the current
			// depth. With depths 10, 20, 30 and a current depth of 25 (or 30), the 20 entry is
			// shown. At or below the first depth, or beyond every depth, nothing is shown.
			if( DRDataStorageMgr.instance.GetDepth() <= EventDepthClientDataList[i].depth )
			{
				if(i - 1 < 0 )
					break;
				
				currentDepthData = EventDepthClientDataList[i-1];
				if( currentDepthData != null)
				{
					DepthEventUIObject.SetActive(true);
					EventTitle.text = currentDepthData.name;
					EventDesc.text = currentDepthData.itm_desc2;
				}
				break;
			}			
			i = i + 1;
		}	
	}	
}
