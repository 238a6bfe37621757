using UnityEngine;

/// <summary>
/// Marker placed in a level; the loaded flag starts false and changes only through
/// SetNextLevelLoaded.
/// </summary>
public class BGLoadingZone : MonoBehaviour {
	
	public string prevLoadingLevelName;

	public string nextLoadingLevelName;
	
	//Whether or not the next level is loaded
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
	

}
