using UnityEngine;

public class DRTagPlayItemInfo : MonoBehaviour
{
    public UITexture		UserTexture;		// 프로필 이미지
	public UILabel			UserName;			// 이름
    public UILabel          CharacterLevel;
    public UILabel          ChatacterName;
    public UISprite         CharacterSprite;

    public UnityEngine.GameObject           Btn_Select;
    public UnityEngine.GameObject           Btn_Selected;

    // 해당 게시물을 게시한 사람의 id를 저장합니다. 
    // 이 id는 다운로드텍스쳐를 통해 uitexture의 fullurl 에 들어갑니다. 
    public DownloadTexture UserDownLoadTexture;

    /// <summary>
    /// This field hides the inherited name property. ClickFriend copies the GameObject's name into
    /// it.
    /// </summary>
    [HideInInspector]
    public string name;

        /// <summary>
        /// The GameObject's name is used as the invite ID, so it must hold the friend's ID. The
        /// mission buttons are refreshed afterwards.
        /// </summary>
        public void ClickFriend() {
        name = gameObject.name;
        DRPlatformMgr.instance.SetInviteID(gameObject.name);

        DRClickOpenMission.instance.RefreshButton();

    }

        public void ClickUnPlugFriend() {
            
        }
}
