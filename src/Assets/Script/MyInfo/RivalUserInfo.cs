using UnityEngine;

/// <summary>
/// Holds the UI references for one rival entry and has no behavior of its own.
/// </summary>
public class RivalUserInfo : MonoBehaviour {

	public DownloadTexture UserTexture;
	public UILabel UserName;
	public UILabel UseScore;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
