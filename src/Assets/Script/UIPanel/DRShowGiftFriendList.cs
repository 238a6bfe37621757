using UnityEngine;

public class DRShowGiftFriendList : MonoBehaviour {

	// 친구 이름.
	public UILabel Friend_Name_Label;

	// 친구 사진 이넘 필요 없다.
	public UITexture Friend_Photo;

	public DRClickGiftLottery scriptClickGift;

	// 이거 PrivateData 의 친구 사진에서 사용할려고 넣어 둔 것.
	public DownloadTexture UserDownLoadTexture;

	/// <summary>
	/// The target is chosen by this object's name.
	/// </summary>
	void ClickChoice()
	{
		DRSendPresentMgr.instance.SetSendPresentTarget (gameObject.name);
	}
}
