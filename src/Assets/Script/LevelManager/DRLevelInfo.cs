/*
 * Registers each level object with the game manager on Awake: it appends itself and its tile
 * system to the map lists and loads stone data for that slot. When both it and the current map are
 * flagged last, it moves 250 back on z. Start then sets the friend avatar for the last slot.
 */
using UnityEngine;

public class DRLevelInfo : MonoBehaviour {
	
	private bool nextLevelIsLoaded = false;
	
	public bool LastLevel = false;

	public bool IsNextLevelLoaded()
	{
		return nextLevelIsLoaded;		
	}
	
	public void SetNextLevelLoaded(bool bEnable)
	{
		nextLevelIsLoaded = bEnable;		
	}
	
	void Awake()
	{
		DRGameMgr.instance.GetMapContainer().Add(gameObject);
		Rotorz.Tile.TileSystem tileSystem = gameObject.GetComponent<Rotorz.Tile.TileSystem>();		
		DRGameMgr.instance.GetMapContainerRTS().Add(tileSystem);
		// Count-1 is the slot just appended, e.g. 0 for the first map.
		DRGameMgr.instance.LoadMapStoneData(tileSystem, DRGameMgr.instance.GetMapContainer().Count-1);

		DRLevelInfo levelInfo = DRGameMgr.instance.GetCurrMap().GetComponent<DRLevelInfo>();
		if(LastLevel && levelInfo.LastLevel)
		{

			GameObject go = DRGameMgr.instance.GetCurrMap();
			Vector3 pos = go.transform.position;

			gameObject.transform.position = pos + new Vector3(0.0f, 0.0f, -250.0f);
		}
	}
	
	void Start()
	{
		DRAvatarBreakMgr.instance.SetFriendAvatar(DRGameMgr.instance.GetMapContainer().Count-1);
	}
}
