/*
 * Handles Escape on the main scene when the UI is in its Main state and neither the menu animation
 * nor the pet roulette is showing. For two provider names it hands exit to the Android side.
 * Otherwise it shows a quit popup with a numbered message, shows the black background, hides two
 * labels and ends the Adbrix session through the plugin manager.
 */
using UnityEngine;
using System.Diagnostics;

public class DRGameQuit : MonoBehaviour
{
		//UI변경시이곳변경
		//UI 스프라이트 
		public GameObject blackBG;
		
		//충돌안되게 하기
		public GameObject disableLable1;
		public GameObject disableLable2;
		
		//기본라벨
		public UILabel quitMessageLabel;

		void Update () {	
			// The scene name is compared exactly, so every other scene ignores Escape.
			if(Application.loadedLevelName != "Main_Secne")
			{
				return;
			}
		
			if(Input.GetKeyDown(KeyCode.Escape))
			{	
					if(DRGameMgr.instance.IsPlayMainMenuAnimation) return;
					if(DRMainUIStateMgr.instance.Pet_roulltet_Pet.parent.gameObject.activeSelf) return;

					DRMainUIStateMgr.UIState currWindow = DRMainUIStateMgr.instance.GetCurUIState();
					
					if(currWindow == DRMainUIStateMgr.UIState.Main)
					{
							if(DRNetworkMgr.instance.getProvidersName().Equals("YD") || DRNetworkMgr.instance.getProvidersName().Equals("DX"))
							{
									DRNetworkMgr.instance.JniAndroid("ExitGame", string.Empty);
							}
							else
							{
									quitMessageLabel.gameObject.SetActive(true);
									quitMessageLabel.text = DRNotiMessage.instance.GetMessage(204);
									
									DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Quit_Game, 0);
									
									// Each toggle checks the current state first, so pressing
									// Escape again leaves the screen as it is.
									if(!blackBG.activeSelf)
										blackBG.SetActive(true);
									if(disableLable1.activeSelf)
										disableLable1.SetActive(false);
									if(disableLable2.activeSelf)
										disableLable2.SetActive(false);

									//엑시트 세션
									DRPluginMgr.instance.AdbrixEndSession();
							}
					}
			}
		}

		private void Quit()
		{
			UnityEngine.Debug.Log("Quit");

			DRPluginMgr.instance.AdbrixEndSession();

			ProcessThreadCollection currentThreads = Process.GetCurrentProcess().Threads;
			
			foreach (ProcessThread thread in currentThreads) 
			{
				thread.Dispose();
			}			

			Process.GetCurrentProcess().Kill();
			
			DRGameQuitMgr.Instance.CheckHelmet();
			
			Application.Quit();
		}
}
