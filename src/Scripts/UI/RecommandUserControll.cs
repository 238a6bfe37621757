/*
 * Runs the recommended-user code popup. Open activates the popup and plays an opening clip chosen
 * by resolution, and Close plays the matching closing clip and then deactivates it. OnSubmit keeps
 * the entered text, and AcceptRecommandUser sends that text through DRNetworkMgr. Both coroutines
 * turn on the colliders of the three DRMainUIStateMgr cameras while the clip starts and turn them
 * off again afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RecommandUserControll : MonoBehaviour
{
    public Animation animation;
    public GameObject BlackBGSprite;

    public UIInput CouponInput;
    public string currentCouponStr;


    // Use this for initialization
    void Start()
    {
        
    }
    
    // Update is called once per frame
    void Update()
    {
        
    }


    #region -------------Open&Close-------------
    public void Open()
    {
        // Activation must come first because Unity cannot start a coroutine on an inactive
        // GameObject.
        this.gameObject.SetActive(true);

        StartCoroutine("OpenPopUp");
    }

    public void Close()
    {
        // Closing an inactive popup is skipped, because the coroutine could not start on it.
        if (this.gameObject.gameObject.activeInHierarchy == true)
        {
            StartCoroutine("ClosePopUp");
        }
    }


    IEnumerator OpenPopUp()
    {
        BlackBGSprite.SetActive(true);

        DRMainUIStateMgr.instance.View_Camera.gameObject.GetComponent<Collider>().enabled = true;
        DRMainUIStateMgr.instance.MainUI_Camera.gameObject.GetComponent<Collider>().enabled = true;
        DRMainUIStateMgr.instance.UpgradeUI_Camera.gameObject.GetComponent<Collider>().enabled = true;


        // Screens at 4:3 and 5:4 get their own clips, and every other resolution uses the default
        // clip.
        switch (DRGameMgr.instance.CurResolution)
        {
            case DRGameMgr.eResolution.R4_3:
                animation.Play("Rank_ON_4-3");
                break;
            case DRGameMgr.eResolution.R5_4:
                animation.Play("Rank_ON_5-4");
                break;
            default:
                animation.Play("Rank_ON");
                break;
        }
        #region - Sound -
        DRMainSFXMgr.instance.PlayMainSFX(DRMainSFXMgr.instance.dr_sfx_ui_open, true);
        #endregion

        // The colliders stay on for the first 0.3 seconds of the opening clip.
        yield return new WaitForSeconds(0.3f);

        DRMainUIStateMgr.instance.View_Camera.gameObject.GetComponent<Collider>().enabled = false;
        DRMainUIStateMgr.instance.MainUI_Camera.gameObject.GetComponent<Collider>().enabled = false;
        DRMainUIStateMgr.instance.UpgradeUI_Camera.gameObject.GetComponent<Collider>().enabled = false;

    }

    IEnumerator ClosePopUp()
    {
        DRMainUIStateMgr.instance.View_Camera.gameObject.GetComponent<Collider>().enabled = true;
        DRMainUIStateMgr.instance.MainUI_Camera.gameObject.GetComponent<Collider>().enabled = true;
        DRMainUIStateMgr.instance.UpgradeUI_Camera.gameObject.GetComponent<Collider>().enabled = true;

        #region - Sound -
        DRMainSFXMgr.instance.PlayMainSFX(DRMainSFXMgr.instance.dr_sfx_ui_close, true);
        #endregion

        switch (DRGameMgr.instance.CurResolution)
        {
            case DRGameMgr.eResolution.R4_3:
                animation.Play("Rank_OFF_4-3");
                break;
            case DRGameMgr.eResolution.R5_4:
                animation.Play("Rank_OFF_5-4");
                break;
            default:
                animation.Play("Rank_OFF");
                break;
        }

        yield return new WaitForSeconds(0.1f);

        DRMainUIStateMgr.instance.View_Camera.gameObject.GetComponent<Collider>().enabled = false;
        DRMainUIStateMgr.instance.MainUI_Camera.gameObject.GetComponent<Collider>().enabled = false;
        DRMainUIStateMgr.instance.UpgradeUI_Camera.gameObject.GetComponent<Collider>().enabled = false;

        // Closing takes about 0.6 seconds in all: 0.1 seconds with the colliders on, then 0.5
        // seconds before the background and the popup are hidden.
        yield return new WaitForSeconds(0.5f);
        BlackBGSprite.SetActive(false);
        this.gameObject.SetActive(false);
    }
    #endregion


    public void OnSubmit(string str)
    {
        Debug.Log(str);

        // Kept for AcceptRecommandUser, which sends whatever text was submitted last.
        currentCouponStr = str;
    }

    public void CancelRecommandUser(GameObject ob)
    {
        DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Recommanduser_Cancel, 0);
    }

    

    public void AcceptRecommandUser(GameObject ob)
    {
        DRNetworkMgr.instance.SEND_PACKET_CG_SYSTEM_RECOMMENDATION_REWARD_SYN(currentCouponStr);
    }
}
