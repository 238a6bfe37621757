/*
 * Forwards UI control toggles and popup messages to DRMainUIStateMgr only when the loaded scene is
 * "Main_Secne". In "test_play", three drill-stone purchase failure states become a revival-item
 * purchase failure on DRGameMgr. Any other scene or state is ignored.
 */
using UnityEngine;

public class DRUIControllMgr : MonoBehaviour {
	private static DRUIControllMgr s_Instance = null;
	public static DRUIControllMgr instance
	{
		get
		{
			if( s_Instance == null )
			{
				s_Instance = GameObject.FindObjectOfType(typeof(DRUIControllMgr)) as DRUIControllMgr;
			}
			
			if( s_Instance == null )
			{
				string name = "DRUIControllMgr";
				GameObject g = new GameObject(name);
				s_Instance = g.AddComponent(typeof(DRUIControllMgr)) as DRUIControllMgr;
			}	
			return s_Instance;
		}
	}

	public void UIControllOnOff(bool onoff)
	{
		if(Application.loadedLevelName == "Main_Secne")
		{
			DRMainUIStateMgr.instance.UIControllOnOff(onoff);		
		}

	}

	/// <summary>
	/// number is only passed on in the main scene; test_play uses only the state.
	/// </summary>
	public void OnPopupMsg(DRMainUIStateMgr.PopupState state,long number)
	{
		if(Application.loadedLevelName == "Main_Secne")
		{
			DRMainUIStateMgr.instance.OnPopupMsg(state, number);		
		}else if(Application.loadedLevelName == "test_play")
		{
			if(state == DRMainUIStateMgr.PopupState.DrillStoneBuyGoogleDelay ||
			   state == DRMainUIStateMgr.PopupState.DrillStoneBuyError ||
			   state == DRMainUIStateMgr.PopupState.DrillStoneBuyCancel)
			{
				DRGameMgr.instance.RevivalItemBuyFail();
			}
		}
	}
}
