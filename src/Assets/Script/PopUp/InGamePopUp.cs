using UnityEngine;

/// <summary>
/// Adds a PopUpObject reference; OnPopUp only defers to the empty base version.
/// </summary>
public class InGamePopUp : ScenePopUp {
	
	public PopUpObject m_object;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public override void OnPopUp()
	{
		base.OnPopUp ();
	}
}
