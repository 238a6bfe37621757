/*
 * Drives the result screen's message popup. SettingMsg switches on the requested state and
 * activates the dim backing and background, plus the cancel button, one button set and the message
 * label where that state uses them. It records the state for later. CloseNotiPanel hides every
 * part, deactivates the popup and, for boast results, updates the result screen's boast state.
 * GetPopUpState lets other code read the last recorded state.
 */
using UnityEngine;

public class DRPopupInfo : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// None is the default value of currentPopupState until SettingMsg records something else.
    /// </summary>
    public enum ResultPopupState
    {
        None,
        FriendBoast,
        FriendBoastSuccess,
        FriendBoastFail,
        TagPlay,
        TagPlaySuccess,
        TagPlayFail,
        KakaoMsgBlock
    }

    /// <summary>
    /// Written by SettingMsg, read by CloseNotiPanel and GetPopUpState. The FriendBoast case and
    /// unlisted values leave it unchanged.
    /// </summary>
    private DRPopupInfo.ResultPopupState currentPopupState;
    public GameObject Bg_Sprite;
    public GameObject Note_Answer_Boast;
    public GameObject Note_Kakao_MsgBlock;
    public UILabel Chose_Label;
    public GameObject BlackSprite;
    public GameObject BtnUpperCanCelButton;
    public GameObject BtnOk;
    public GameObject BtnY_N;

    /// <summary>
    /// tempIndex is used only by FriendBoastFail and TagPlayFail as the message index.
    /// TagPlaySuccess, FriendBoastSuccess and TagPlay use fixed message ids, and KakaoMsgBlock
    /// shows no label.
    /// </summary>
    public void SettingMsg(DRPopupInfo.ResultPopupState state, int tempIndex)
    {
        switch (state)
        {
            // FriendBoast shows nothing and does not record the state.
            case DRPopupInfo.ResultPopupState.FriendBoast:
            {
                break;
            }
            case DRPopupInfo.ResultPopupState.FriendBoastSuccess:
            {
                this.BlackSprite.SetActive(true);
                this.currentPopupState = DRPopupInfo.ResultPopupState.FriendBoastSuccess;
                this.Bg_Sprite.SetActive(true);
                this.BtnUpperCanCelButton.SetActive(true);
                this.BtnOk.SetActive(true);
                this.Chose_Label.gameObject.SetActive(true);
                this.Chose_Label.text = DRNotiMessage.instance.GetMessage(316);
                break;
            }
            case DRPopupInfo.ResultPopupState.FriendBoastFail:
            {
                this.BlackSprite.SetActive(true);
                this.currentPopupState = DRPopupInfo.ResultPopupState.FriendBoastSuccess;
                this.Bg_Sprite.SetActive(true);
                this.BtnUpperCanCelButton.SetActive(true);
                this.Chose_Label.gameObject.SetActive(true);
                this.BtnOk.SetActive(true);
                this.Chose_Label.text = DRNotiMessage.instance.GetMessage(tempIndex);
                break;
            }
            case DRPopupInfo.ResultPopupState.TagPlaySuccess:
            {
                this.BlackSprite.SetActive(true);
                this.currentPopupState = DRPopupInfo.ResultPopupState.TagPlaySuccess;
                this.Bg_Sprite.SetActive(true);
                this.BtnUpperCanCelButton.SetActive(true);
                this.BtnOk.SetActive(true);
                this.Chose_Label.gameObject.SetActive(true);
                // The success and fail states show the OK button; the message comes from a fixed
                // id here rather than from tempIndex.
                this.Chose_Label.text = DRNotiMessage.instance.GetMessage(0x3D6);
                break;
            }
            case DRPopupInfo.ResultPopupState.TagPlayFail:
            {
                this.BlackSprite.SetActive(true);
                this.currentPopupState = DRPopupInfo.ResultPopupState.TagPlayFail;
                this.Bg_Sprite.SetActive(true);
                this.BtnUpperCanCelButton.SetActive(true);
                this.Chose_Label.gameObject.SetActive(true);
                this.BtnOk.SetActive(true);
                this.Chose_Label.text = DRNotiMessage.instance.GetMessage(tempIndex);
                break;
            }
            // TagPlay is the only state that shows the yes/no buttons instead of OK. Its message
            // is a format string filled with the nickname found for the stored tag-play friend
            // platform id.
            case DRPopupInfo.ResultPopupState.TagPlay:
            {
                this.BlackSprite.SetActive(true);
                this.currentPopupState = DRPopupInfo.ResultPopupState.TagPlay;
                this.Bg_Sprite.SetActive(true);
                this.BtnUpperCanCelButton.SetActive(true);
                this.Chose_Label.gameObject.SetActive(true);
                this.BtnY_N.SetActive(true);
                this.Chose_Label.text = string.Format(DRNotiMessage.instance.GetMessage(0x3D5), DRDataStorageMgr.instance.GetUserNickname(DRDataStorageMgr.instance.GetTagPlayFriendPlatformID()));
                break;
            }
            // Shows only the backing, background and the message-block note, with no label or
            // buttons.
            case DRPopupInfo.ResultPopupState.KakaoMsgBlock:
            {
                this.currentPopupState = DRPopupInfo.ResultPopupState.KakaoMsgBlock;
                this.BlackSprite.SetActive(true);
                this.Bg_Sprite.SetActive(true);
                this.Note_Kakao_MsgBlock.SetActive(true);
                break;
            }
        }
    }

    public void CloseNotiPanel()
    {
        // Closing after either boast result sets the result screen's boast state to
        // BoastSendComplete; other states leave it alone.
        if ((this.currentPopupState == DRPopupInfo.ResultPopupState.FriendBoastFail) || (this.currentPopupState == DRPopupInfo.ResultPopupState.FriendBoastSuccess))
        {
            DRResultUIInfo.instance.currentBoastState = DRResultUIInfo.BoastState.BoastSendComplete;
        }
        this.Bg_Sprite.SetActive(false);
        this.Note_Answer_Boast.SetActive(false);
        // Children are switched off after the popup itself. SetActive still sets each child's own
        // flag while the parent is inactive, so they stay hidden when the popup is next activated.
        base.gameObject.SetActive(false);
        this.BtnOk.SetActive(false);
        this.BtnY_N.SetActive(false);
        this.BtnUpperCanCelButton.SetActive(false);
        this.Chose_Label.gameObject.SetActive(false);
        this.BlackSprite.SetActive(false);
        this.Note_Kakao_MsgBlock.SetActive(false);
    }

    /// <summary>
    /// CloseNotiPanel does not reset the state, so this returns the last recorded state even after
    /// the popup is closed.
    /// </summary>
    public DRPopupInfo.ResultPopupState GetPopUpState()
    {
        return this.currentPopupState;
    }

    private void Start()
    {
    }

    private void Update()
    {
    }
}
