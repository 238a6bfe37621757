using UnityEngine;

public class DRSetting : BasePanelControl {

	// 설정창이 열려 있는 동안 UI 상태는 Setting
	override public void Open()
	{
		base.Open();

		DRMainUIStateMgr.instance.SetCurUIState(DRMainUIStateMgr.UIState.Setting);
	}

	override public void Close()
	{
		base.Close();

		DRMainUIStateMgr.instance.SetCurUIState(DRMainUIStateMgr.UIState.Main);
	}
}
