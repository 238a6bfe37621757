/*
 * Sets which buttons a popup shows for a given style, and hides the whole popup from each button
 * handler. SettingPopUp first switches every button off and then ChangeStyle switches on only the
 * ones the style needs, so no button from an earlier style stays visible.
 */
using UnityEngine;

public class PopUpObject : MonoBehaviour {

	public enum PopUpStyle
	{
		None = 0,
		Default,
		Okay,
		YesAndNo,
		Okay_AddTopLeftCancel,
		YesAndNo_AddTopLeftCancel,
	}
	
	PopUpStyle currentStyle;
	
	public GameObject Btn_Okay;
	public GameObject Btn_Yes;
	public GameObject Btn_No;
	public GameObject TopLeft_Cancel;
	
	public void SettingPopUp( PopUpStyle Style, int Noti_Index)
	{
		ResettingObject();
		
		ChangeStyle(Style);
	}
	
	void Okay(GameObject ob)
	{
		gameObject.SetActive(false);		
	}
	void Yes(GameObject ob)
	{
		gameObject.SetActive(false);		
	}
	void No(GameObject ob)
	{
		gameObject.SetActive(false);
	}
	void Cancel(GameObject ob)
	{
		gameObject.SetActive(false);
	}
	
	void ChangeStyle(PopUpStyle Style)
	{
		// None and Default match no case, so every button stays hidden.
		switch(Style)
		{
		case PopUpStyle.Okay:
			Btn_Okay.SetActive(true);
			break;
		case PopUpStyle.Okay_AddTopLeftCancel:
			Btn_Okay.SetActive(true);
			TopLeft_Cancel.SetActive(true);
			break;
		case PopUpStyle.YesAndNo:
			Btn_Yes.SetActive(true);
			Btn_No.SetActive(true);
			break;
		case PopUpStyle.YesAndNo_AddTopLeftCancel:
			Btn_Yes.SetActive(true);
			Btn_No.SetActive(true);
			TopLeft_Cancel.SetActive(true);
			break;
		}
	}
	
	void ResettingObject()
	{
		Btn_Okay.SetActive(false);
		Btn_No.SetActive(false);
		Btn_Yes.SetActive(false);
		
		TopLeft_Cancel.SetActive(false);
	}
}
