/*
 * Keeps a single manager, found or created on first use, that tracks the current ScenePopUp and
 * forwards close requests to it.
 */
using UnityEngine;

public class DRPopUpManager : MonoBehaviour {

	ScenePopUp currentScenePopUp;
	
	//Singleton Pattern Instance
	private static DRPopUpManager s_Instance = null;
	public static DRPopUpManager instance 
	{
		get 
		{
			// Unity's object null check also treats a destroyed instance as missing.
			// DontDestroyOnLoad applies only to a manager created here, not to one found in the
			// scene.
			if (!s_Instance) 
			{
				s_Instance = FindObjectOfType(typeof (DRPopUpManager)) as DRPopUpManager;
				if (!s_Instance)
				{
					var obj = new GameObject { name = "DRPopUpManager" };
					s_Instance = obj.AddComponent(typeof(DRPopUpManager)) as DRPopUpManager;
					
					DontDestroyOnLoad (s_Instance);
				}
			}
			
			return s_Instance;
		}
	}
	public void SettingPopUp(ScenePopUp popup)
	{
		ReleasePopUp();
		currentScenePopUp = popup;
	}
	public void ReleasePopUp()
	{
		currentScenePopUp = null;
	}

	public ScenePopUp CurrentPopUp()
	{
		if(currentScenePopUp != null)
		{
			return currentScenePopUp;
		}
		else
		{
			return null;
		}
	}
	
	public void CurrentPopUpClose()
	{
		if(currentScenePopUp == null)
			return;
		
		currentScenePopUp.CurrentPopUpClose();		
	}
}
