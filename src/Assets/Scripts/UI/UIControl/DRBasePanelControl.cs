/*
 * Serves as the base for panels that open and close a target object with a resolution-specific
 * animation and sound. Open activates TargetObject and starts OpenPopUp, which keeps the three UI
 * camera colliders on for 0.3 seconds and then calls the optional completion delegate a subclass
 * assigns. Close starts ClosePopUp, which deactivates the target 0.4 seconds later. Both
 * coroutines are virtual, so subclasses can replace either sequence.
 */
using UnityEngine;
using System.Collections;

public class BasePanelControl : MonoBehaviour {

	protected delegate void OpenAnimationCompleteEvent();

	public GameObject TargetObject;
	
	protected OpenAnimationCompleteEvent openAnimationCompleteEventFunc;

	virtual public void Open()
	{
		TargetObject.SetActive(true);

		StartCoroutine("OpenPopUp", TargetObject);
	}
	
	virtual public void Close()
	{
		// The check is on this component's own GameObject, because a coroutine cannot start on an
		// inactive one; the state of TargetObject is not checked.
		if(gameObject.activeInHierarchy)
			StartCoroutine("ClosePopUp", TargetObject);
	}
	
	virtual protected IEnumerator OpenPopUp(GameObject obj)
	{	
		DRMainUIStateMgr.instance.View_Camera.collider.enabled = true;
		DRMainUIStateMgr.instance.MainUI_Camera.collider.enabled = true;
		DRMainUIStateMgr.instance.UpgradeUI_Camera.collider.enabled = true;
		switch(DRGameMgr.instance.CurResolution)
		{
		case DRGameMgr.eResolution.R4_3:
			obj.animation.Play("Rank_ON_4-3");
			break;
		case DRGameMgr.eResolution.R5_4:
			obj.animation.Play("Rank_ON_5-4");
			break;
		default:
			obj.animation.Play("Rank_ON");
			break;
		}
		DRMainSFXMgr.instance.PlayMainSFX(DRMainSFXMgr.instance.dr_sfx_ui_open, true);

		yield return new WaitForSeconds(0.3f);
		DRMainUIStateMgr.instance.View_Camera.collider.enabled = false;
		DRMainUIStateMgr.instance.MainUI_Camera.collider.enabled = false;
		DRMainUIStateMgr.instance.UpgradeUI_Camera.collider.enabled = false;

		// Null unless a subclass assigned it; if assigned, it runs once per open after the wait.
		if(openAnimationCompleteEventFunc != null)
			openAnimationCompleteEventFunc();
	}
	
	virtual protected IEnumerator ClosePopUp(GameObject obj)
	{		
		DRMainUIStateMgr.instance.View_Camera.collider.enabled = true;
		DRMainUIStateMgr.instance.MainUI_Camera.collider.enabled = true;
		DRMainUIStateMgr.instance.UpgradeUI_Camera.collider.enabled = true;
		DRMainSFXMgr.instance.PlayMainSFX(DRMainSFXMgr.instance.dr_sfx_ui_close, true);
		switch(DRGameMgr.instance.CurResolution)
		{
		case DRGameMgr.eResolution.R4_3:
			obj.animation.Play("Rank_OFF_4-3");
			break;
		case DRGameMgr.eResolution.R5_4:
			obj.animation.Play("Rank_OFF_5-4");
			break;
		default:
			obj.animation.Play("Rank_OFF");
			break;
		}
		yield return new WaitForSeconds(0.1f);
		DRMainUIStateMgr.instance.View_Camera.collider.enabled = false;
		DRMainUIStateMgr.instance.MainUI_Camera.collider.enabled = false;
		DRMainUIStateMgr.instance.UpgradeUI_Camera.collider.enabled = false;

		yield return new WaitForSeconds(0.3f);
		obj.SetActive(false);
	}
}
