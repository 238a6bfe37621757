using UnityEngine;

/// <summary>
/// Oxygen point placed in a level; Meter is the sort key used later to show height.
/// </summary>
public class DROxygenPoint : MonoBehaviour
 {

	//미터수 이걸 가지고 정렬해서 나중에 높이 표시해줌 
	public int Meter;

	public int refillOxygen;
	
	public bool lastOxygen;
	
	void Awake()
	{
		// Only points flagged as last are registered, and the list is sorted again after each add
		// so its order does not depend on Awake order.
		if(lastOxygen)
		{
			DRGameMgr.instance.AddOxygenList(this);
			DRGameMgr.instance.GetOxygenList().Sort(DRGameMgr.instance.OxygenPointSort);
		}
	}
}
