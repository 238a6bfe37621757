/*
 * Holds one friend entry's picture, name and two alternate buttons. The enable and disable methods
 * always leave exactly one of SelectButton and SelectedButton visible.
 */
using UnityEngine;

public class DRFriendBoastItemInfo : MonoBehaviour {
		
	public DownloadTexture UserImgPorfile;
	public UILabel UserName;

	public UIButtonMessage SelectButton;
	public GameObject SelectedButton;

	private string UserKakaoIDStr = string.Empty;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	/// <summary>
	/// DRFriendBoastInfo passes the friend's m_ServiceNo here.
	/// </summary>
	public void SetUserNameString(string name)
	{
		UserKakaoIDStr = name;
	}

	public void SendBoast(GameObject ob)
	{
	}

	public void EnableBoastButton()
	{
		SelectButton.gameObject.SetActive(true);
		SelectedButton.SetActive(false);
	}

	public void DisableBoastButton()
	{
		SelectButton.gameObject.SetActive(false);
		SelectedButton.SetActive(true);
	}
}
