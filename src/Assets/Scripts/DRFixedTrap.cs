/*
 * Holds a fixed-direction trap's settings as plain fields; nothing here reads them.
 */
using UnityEngine;

// 정해진 방향에서만 나타나는 함정
public class DRFixedTrap : MonoBehaviour {

	public GameObject TrapObject; 
	public DRGameMgr.DRTRAPDIR dir = DRGameMgr.DRTRAPDIR.DRTRAP_RIGHT;
	public float TrapShowWaitTime = 3;
	
	public int ShowTrapCount = 3;
	public float TrapSpeed = 1.0f;
	public float TrapInterval = 0.5f;

}
