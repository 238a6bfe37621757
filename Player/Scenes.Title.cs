using UnityEngine;

// title, intro and credit
public static partial class Scenes
{
	static partial void RegisterTitle()
	{
		Host.RegisterLevel("title", () =>
		{
			DRTitleScene title = new GameObject("DRTtile").AddComponent<DRTitleScene>();
			Transform root = title.transform;

			// the loading text and its dots show with the bar
			title.Loading_Bar = Under(root, "Loading_Bar");
			title.Loading_Text = Under(title.Loading_Bar.transform, "Loading_Text").AddComponent<UILabel>();
			title.AnimationLoadingObject1 = Under(title.Loading_Bar.transform, "AnimationLoadingObject1");
			title.AnimationLoadingObject2 = Under(title.Loading_Bar.transform, "AnimationLoadingObject2");
			title.AnimationLoadingObject3 = Under(title.Loading_Bar.transform, "AnimationLoadingObject3");

			// the terms' two check boxes, each with the check mark it shows when ticked
			title.Terms_Panel = Under(root, "Terms_Panel");
			title.Btn_yes1 = CheckBox(title.Terms_Panel.transform, "Btn_yes1");
			title.Btn_yes2 = CheckBox(title.Terms_Panel.transform, "Btn_yes2");

			title.About_Login_Panel = Under(root, "About_Login_Panel");
			title.About_Label_YD = Under(title.About_Login_Panel.transform, "About_Label_YD");
			title.About_Label_DX = Under(title.About_Login_Panel.transform, "About_Label_DX");

			title.Set_Login_Panel = Under(root, "Set_Login_Panel");
			Transform settings = title.Set_Login_Panel.transform;
			title.BGM_ON_BTN = Under(settings, "BGM_ON_BTN");
			title.BGM_OFF_BTN = Under(settings, "BGM_OFF_BTN");
			title.SFX_ON_BTN = Under(settings, "SFX_ON_BTN");
			title.SFX_OFF_BTN = Under(settings, "SFX_OFF_BTN");
			title.VIBRATION_ON_BTN = Under(settings, "VIBRATION_ON_BTN");
			title.VIBRATION_OFF_BTN = Under(settings, "VIBRATION_OFF_BTN");

			// the popups wait hidden: the guest notice, and the lost-server notice with its retry button
			title.guestPlayNoti = Under(root, "guestPlayNoti");
			title.guestPlayNoti.SetActive(false);
			title.noteDone = new DRTitleScene.NoteDone();
			title.noteDone.THIS = Under(root, "noteDone");
			title.noteDone.Btn_Ok = Under(title.noteDone.THIS.transform, "Btn_Ok");
			title.noteDone.Btn_Cancle = Under(title.noteDone.THIS.transform, "Btn_Cancle");
			title.noteDone.THIS_Label = Under(title.noteDone.THIS.transform, "THIS_Label").AddComponent<UILabel>();
			title.noteDone.THIS.SetActive(false);
		});

		Host.RegisterLevel("intro", () =>
		{
			DRIntroControll intro = new GameObject("DRIntroControll").AddComponent<DRIntroControll>();
			intro.LoadingBar = Under(intro.transform, "LoadingBar");
			intro.LoadingBar.SetActive(false);
		});

		// the credits are art alone: no script of the game runs in it
		Host.RegisterLevel("credit", () =>
		{
			new GameObject("credit");
		});
	}

	static GameObject Under(Transform parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent;
		return child;
	}

	static Transform CheckBox(Transform parent, string name)
	{
		Transform box = Under(parent, name).transform;
		Under(box, "Check_Sprite").SetActive(false);
		return box;
	}
}
