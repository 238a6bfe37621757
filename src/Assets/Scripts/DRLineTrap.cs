using UnityEngine;

// 여러 마리가 한 줄로 한 번에 나타나는 함정 (TrapObject 하나당 1미터씩 아래)
public class DRLineTrap : MonoBehaviour {

	/// <summary>
	/// These are Inspector settings only; this class has no methods of its own.
	/// </summary>
	public GameObject[] TrapObject; 
	public DRGameMgr.DRTRAPDIR dir = DRGameMgr.DRTRAPDIR.DRTRAP_RIGHT;
	public float TrapShowWaitTime = 3;
	
	public float TrapSpeed = 1.0f;

	public int TrapLeftRightStartOffsetMeter = 4;

}
