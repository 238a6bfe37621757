using UnityEngine;

/// <summary>
/// Base for scene popups. The virtual hooks are no-ops here, and DRPopUpManager calls
/// CurrentPopUpClose on whichever popup is registered.
/// </summary>
public class ScenePopUp : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	void OnEnable()
	{
	}
	void OnDisable()
	{

	}

	public virtual void OnPopUp()
	{

	}
	public virtual void CurrentPopUpClose()
	{
	}
}
