/*
 * Loads the scene named "credit" through Application.LoadLevel, which replaces the current scene.
 */
using UnityEngine;

public class DRClickCreditOpen : MonoBehaviour {
	
	void OpenCredit()
	{
		Application.LoadLevel("credit");
	}
}
