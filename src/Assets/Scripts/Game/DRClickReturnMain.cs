/*
 * Returns guests to the title scene; other users get InitReward before loading the main menu.
 */
using UnityEngine;

public class DRClickReturnMain : MonoBehaviour {

	public void Open () {

		if(DRDataStorageMgr.instance.IsGuest()){
			Application.LoadLevel("title");
		}else{
			DRDataStorageMgr.instance.InitReward();
			Application.LoadLevel("loading_to_mainmenu");
		}

	}
	
}
