/*
 * Runs a shop panel with three tabs (gold, stone and drill) and a gift mode that reuses the stone
 * tab. An Open* call records the requested tab in nextOpenBacnk and starts a spot window check.
 * CheckOpenBank then reads that record and runs the matching SpotWindowAfter* method once, guarded
 * by isOpenBank, which CloseBank clears. Opening and closing swap Bank_Window_Panel with other
 * panels through PlayMainMenuAnimation coroutines, and every tab switch updates the set objects,
 * the on/off button children and bankState together. Stone prices come from RefreshBank, which
 * filters the billing table by currentBankBuyStyle. Purchase handlers either call DRGameMgr.pay
 * directly or compare a bank table price with the player's drill stone count before raising a
 * popup.
 */
using UnityEngine;
using Common;
using System.Collections.Generic;

/// <summary>
/// Scene component that owns the shop's UI references and cached tables. The three Bank_Set_*
/// objects are kept mutually exclusive by each tab method.
/// </summary>
public class DRClickBank : MonoBehaviour
{
	/// <summary>
	/// Root panel of the shop. It is animated in from Base_Panel when the shop opens and animated
	/// out in CloseBank.
	/// </summary>
	public GameObject Bank_Window_Panel;

	/// <summary>
	/// Container for one tab's item set. Exactly one of the three set objects is active after any
	/// tab method runs.
	/// </summary>
	public GameObject Bank_Set_Drill;
	public GameObject Bank_Set_Gold;
	public GameObject Bank_Set_Stone;

	public GameObject Btn_Gold;
	public GameObject Btn_Drill;
	public GameObject Btn_Stone;
	/// <summary>
	/// Parent of the tab buttons. Its children are found by exact name, so the hierarchy names must
	/// match the strings used in the tab methods.
	/// </summary>
	public GameObject Btn;
	/// <summary>
	/// Dim backdrop. It is shown by every open path and hidden only in CloseBank.
	/// </summary>
	public GameObject Black_BG_Sprite;
	
	//Gift_Bank UI
	public GameObject Gift_Default;
	/// <summary>
	/// Gift-mode content. ChangeGiftBank shows it and CloseGiftBank hides it.
	/// </summary>
	public GameObject Gift_Set;
	public GameObject Gift_Button;

	//Coupon_Bank UI
	public GameObject Coupon_Button;

	//UILabel
	public UILabel Gift_Label;

	/// <summary>
	/// Tab requested by OpenGold, OpenStone or OpenDrill. CheckOpenBank reads it later; None makes
	/// CheckOpenBank handle only the cross-banner reward.
	/// </summary>
	public enum NextOpenBank
	{
		None = 0,
		Drill = 1,
		Stone = 2,
		Gold = 3,
	}

	/// <summary>
	/// Its integer values are compared with DRBillingData.func_v1 to choose which billing rows
	/// RefreshBank and Buy_Marble_Set1 use.
	/// </summary>
	public enum BankBuyStyle
	{
		Default = 0,
		GoldStyle = 1,
		ElseStyle = 2,
		HelmetStyle = 3,
	}

	/// <summary>
	/// Tab currently shown. Its numbering differs from NextOpenBank, so the two enums must not be
	/// cast into each other.
	/// </summary>
	enum BankState
	{
		Error = -1,
		Gold = 0,
		Stone = 1,
		Drill = 2,
	}

	/// <summary>
	/// Starts as Error until a tab method assigns one of the three tabs.
	/// </summary>
	BankState bankState = BankState.Error;
	
	public UIAtlas Atlas;
	
	/// <summary>
	/// Cached in Start from DRGameMgr. RefreshBank and Buy_Marble_Set1 iterate its values, so it
	/// must be set before either runs.
	/// </summary>
	Dictionary<int, DRBillingData> billingTable;
	/// <summary>
	/// Bank items keyed by id. The BuyGold/BuyTicket handlers look up fixed keys here to read
	/// ds_price.
	/// </summary>
	Dictionary<int,DRBankData> bankTable;

	/// <summary>
	/// Set by ChangeGiftBank and cleared by CloseGiftBank and CloseBank.
	/// </summary>
	bool isGiftBank = false;
    /// <summary>
    /// Flag written through isBillingProccessing and read through getIsBillingProccess. CloseBank
    /// resets it to false.
    /// </summary>
    bool isBillingProccess = false;
	/// <summary>
	/// Written by the Open* methods and read by CheckOpenBank. It is never reset inside this class.
	/// </summary>
	NextOpenBank nextOpenBacnk = NextOpenBank.None;

	/// <summary>
	/// Public, but CheckBankStyle always overwrites it with Default.
	/// </summary>
	public BankBuyStyle currentBankBuyStyle = BankBuyStyle.Default;

	/// <summary>
	/// Prevents CheckOpenBank from re-running an open sequence until CloseBank resets it.
	/// </summary>
	bool isOpenBank = false;

	/// <summary>
	/// On Android and iOS only, the atlas material's texture is replaced with the "Bank" texture
	/// from DRPatchMgr. The null checks skip this when no atlas or material is assigned.
	/// </summary>
	void Start()
	{
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if(Atlas != null && Atlas.spriteMaterial != null)
			{
				Atlas.spriteMaterial.mainTexture = DRPatchMgr.instance.GetTextureObject("Bank");
			}
		}

        // The tables must be cached before RefreshBank below, which iterates billingTable.
        billingTable = DRGameMgr.instance.billingTableData;

		bankTable = DRGameMgr.instance.bankTableData;

		// Label text comes from the notice message table by its numeric id.
		Gift_Label.text = DRNotiMessage.instance.GetMessage(932);

		// CheckBankStyle runs first because it sets currentBankBuyStyle, and RefreshBank filters
		// by that value.
		CheckBankStyle();			
		RefreshBank();
	}

	/// <summary>
	/// Fills each stone item slot from the billing table. Slot j is 0-based while Show_product_List
	/// is 1-based, so slot 0 takes the row with Show_product_List 1. Rows must also have os_type
	/// "1" and func_v1 equal to the current style. The first matching row in dictionary enumeration
	/// order wins. A slot with no matching row keeps whatever it showed before.
	/// </summary>
	public void RefreshBank()
	{
		DRBankSetInfo stoneInfo = Bank_Set_Stone.GetComponent<DRBankSetInfo>();

		for(int j = 0; j < stoneInfo.ItemList.Count;  j++)
		{
			foreach(DRBillingData billData in billingTable.Values)
			{				
				if(billData.Show_product_List == (j+1) && billData.os_type == "1" && billData.func_v1 == (int)currentBankBuyStyle)
				{	    
					// "{0:n0}" adds group separators and drops decimals; for example, 12000
					// becomes "12,000" under an invariant-style culture. A fixed suffix is
					// appended to the price.
					stoneInfo.ItemList[j].Price_Label.text = string.Format("{0:n0}",billData.cash_price1) + "元";
					stoneInfo.ItemList[j].Quantity_Label.text = string.Format("{0:n0}",billData.DrillStone);

					// An item_desc of exactly "-" means no bonus, so the bonus badge is hidden.
					// Any other text is shown on the badge.
					if(billData.item_desc == "-")
					{
						stoneInfo.ItemList[j].ExtraBonus.SetActive(false);
					}						
					else
					{
						stoneInfo.ItemList[j].ExtraBonus.SetActive(true);
						stoneInfo.ItemList[j].ExtraBonusLabel.text = billData.item_desc;
					}

					if(currentBankBuyStyle != BankBuyStyle.Default)
					{
						stoneInfo.ItemList[j].BuyEvent.SetActive(true);
					}
					else
					{
						stoneInfo.ItemList[j].BuyEvent.SetActive(true);
					}					

					stoneInfo.ItemList[j].ItemImage.spriteName = billData.iconRSc;
					
					// Stops scanning once this slot is filled, so later matching rows are ignored.
					break;

				}
			}
		}
	}

	/// <summary>
	/// Derives the first-buy flag. The flag starts true and is cleared if any excluded spot-billing
	/// group index matches a SpotBillingTable row whose type_code is 1. The inner break only exits
	/// the inner loop, but since nothing sets the flag back to true, the result is the same. The
	/// style is then reset to Default regardless of the flag.
	/// </summary>
	public void CheckBankStyle()
	{
		DRDataStorageMgr.instance.SetisFirstBuy(true);

		foreach(DRDataStorageMgr.SpotBillingInfo spotBillingInfo in DRDataStorageMgr.instance.GetSpotBillingExcludeList())
		{
			foreach(DRSpotBillingData spotData in DRGameMgr.instance.SpotBillingTable.Values)
			{
				if(spotBillingInfo.m_GroupIndex == spotData.index && spotData.type_code == 1)
				{
					DRDataStorageMgr.instance.SetisFirstBuy(false);
					break;
				}				
			}
		}			

		currentBankBuyStyle = BankBuyStyle.Default;
	}

	// -------------------------------------------------------

	public void OpenGold()
	{
		// Does nothing while the main UI is in the Setting state.
		if(DRMainUIControl.instance.getCurrentMainState () == DRMainUIControl.MainUIState.Setting)
		{
			return;
		}

		// Only records the tab. The panel itself opens later, when CheckOpenBank calls
		// SpotWindowAfterGold.
		nextOpenBacnk = NextOpenBank.Gold;

		DRMainUIStateMgr.instance.SpotWindow.CheckMainAppearSpotWindow(true,0,0,4);
	}
	/// <summary>
	/// Opens the shop on the gold tab. CloseGiftBank runs first so that tab buttons hidden by a
	/// previous gift session come back.
	/// </summary>
	public void SpotWindowAfterGold()
	{
		
		CloseGiftBank();
		
		Black_BG_Sprite.SetActive(true);
		
		// Animates from Base_Panel to Bank_Window_Panel and passes UIState.Bank for that
		// transition.
		StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation(DRMainUIStateMgr.instance.Base_Panel.gameObject,
		                                                        DRGameMgr.instance.CurResolution, 
		                                                        Bank_Window_Panel, 
		                                                        DRGameMgr.instance.CurResolution,
		                                                        DRMainUIStateMgr.UIState.Bank));
		
		// The settings root and the ranking user-info object get the same call with a null target
		// and Error resolution and state.
		StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation(DRMainUIStateMgr.instance.Setting_DataRoot.gameObject, 
		                                                        DRGameMgr.instance.CurResolution, 
		                                                        null, 
		                                                        DRGameMgr.eResolution.Error, 
		                                                        DRMainUIStateMgr.UIState.Error));
		
		StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation (
			DRMainUIStateMgr.instance.BLD_Ranking.GetComponent<DRClickRanking> ().showUserInfo.THIS, 
			DRGameMgr.instance.CurResolution,
			null,
			DRGameMgr.eResolution.Error, 
			DRMainUIStateMgr.UIState.Error
			));
		
		// Ready and top_right stay hidden while the shop is up. CloseBank reactivates them only on
		// its return-to-main branch.
		DRMainUIStateMgr.instance.Ready.gameObject.SetActive(false);
		DRMainUIStateMgr.instance.top_right.gameObject.SetActive(false);
		
		Bank_Set_Drill.SetActive(false);
		Bank_Set_Gold.SetActive(true);
		Bank_Set_Stone.SetActive(false);
		
		Gift_Button.SetActive(false);
		Gift_Default.SetActive(true);
		
		bankState = BankState.Gold;
		
		// The gold off-child is named "Btn_Bank_Gold_Off", while the stone and drill ones end in
		// "_OFF". FindChild matches these names exactly.
		Btn.transform.FindChild("Btn_Bank_Gold").FindChild("Btn_Bank_Gold_Off").gameObject.SetActive(false);
		Btn.transform.FindChild("Btn_Bank_Gold").FindChild("Btn_Bank_Gold_On").gameObject.SetActive(true);
		
		Btn.transform.FindChild("Btn_Bank_Stone").FindChild("Btn_Bank_Stone_OFF").gameObject.SetActive(true);
		Btn.transform.FindChild("Btn_Bank_Stone").FindChild("Btn_Bank_Stone_On").gameObject.SetActive(false);
		
		Btn.transform.FindChild("Btn_Bank_Drill").FindChild("Btn_Bank_Drill_OFF").gameObject.SetActive(true);
		Btn.transform.FindChild("Btn_Bank_Drill").FindChild("Btn_Bank_Drill_On").gameObject.SetActive(false);
	}


    /// <summary>
    /// Same gating and deferred opening as OpenGold, requesting the stone tab.
    /// </summary>
    public void OpenStone()
    {
		if(DRMainUIControl.instance.getCurrentMainState () == DRMainUIControl.MainUIState.Setting)
		{
			return;
		}

		nextOpenBacnk = NextOpenBank.Stone;

		DRMainUIStateMgr.instance.SpotWindow.CheckMainAppearSpotWindow(true,0,0,4);
    }
	/// <summary>
	/// Opens the shop on the stone tab. Unlike the gold and drill variants it does not touch
	/// Gift_Button, which the preceding CloseGiftBank call has already deactivated.
	/// </summary>
	public void SpotWindowAfterStone()
	{
		
		CloseGiftBank();
		
		Black_BG_Sprite.SetActive(true);
		
		StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation(DRMainUIStateMgr.instance.Base_Panel.gameObject,
		                                                        DRGameMgr.instance.CurResolution, 
		                                                        Bank_Window_Panel, 
		                                                        DRGameMgr.instance.CurResolution,
		                                                        DRMainUIStateMgr.UIState.Bank));
		
		StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation(DRMainUIStateMgr.instance.Setting_DataRoot.gameObject, 
		                                                        DRGameMgr.instance.CurResolution, 
		                                                        null, 
		                                                        DRGameMgr.eResolution.Error, 
		                                                        DRMainUIStateMgr.UIState.Error));
		
		StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation (
			DRMainUIStateMgr.instance.BLD_Ranking.GetComponent<DRClickRanking> ().showUserInfo.THIS, 
			DRGameMgr.instance.CurResolution,
			null,
			DRGameMgr.eResolution.Error, 
			DRMainUIStateMgr.UIState.Error
			));
		
		DRMainUIStateMgr.instance.Ready.gameObject.SetActive(false);
		DRMainUIStateMgr.instance.top_right.gameObject.SetActive(false);
		
		Bank_Set_Drill.SetActive(false);
		Bank_Set_Gold.SetActive(false);
		Bank_Set_Stone.SetActive(true);
		
		Gift_Default.SetActive(true);
		
		bankState = BankState.Stone;
		
		Btn.transform.FindChild("Btn_Bank_Stone").FindChild("Btn_Bank_Stone_OFF").gameObject.SetActive(false);
		Btn.transform.FindChild("Btn_Bank_Stone").FindChild("Btn_Bank_Stone_On").gameObject.SetActive(true);
		
		Btn.transform.FindChild("Btn_Bank_Gold").FindChild("Btn_Bank_Gold_Off").gameObject.SetActive(true);
		Btn.transform.FindChild("Btn_Bank_Gold").FindChild("Btn_Bank_Gold_On").gameObject.SetActive(false);
		
		Btn.transform.FindChild("Btn_Bank_Drill").FindChild("Btn_Bank_Drill_OFF").gameObject.SetActive(true);
		Btn.transform.FindChild("Btn_Bank_Drill").FindChild("Btn_Bank_Drill_On").gameObject.SetActive(false);
	}

	/// <summary>
	/// Runs the deferred open requested by an Open* call. Because nextOpenBacnk is not cleared
	/// here, once CloseBank has reset isOpenBank, a later call opens the same tab again unless
	/// another Open* call changed the request.
	/// </summary>
	public void CheckOpenBank()
	{
		Debug.Log(nextOpenBacnk);


		switch(nextOpenBacnk)
		{
		case NextOpenBank.None:
			{
				Debug.Log(DRDataStorageMgr.instance.GetCurrentCrossBannerState());
				// The reward packet is sent only when a banner is in progress and its state is
				// Clicked. CloseBank applies the same check.
				if(DRDataStorageMgr.instance.GetIsDoingBanner() && DRDataStorageMgr.instance.GetCurrentCrossBannerState() == Common.eCrossBannerState.eCrossBannerState_Clicked)
				{
					DRNetworkMgr.instance.SEND_PACKET_CG_SYSTEM_CROSS_BANNER_REWARD_SYN();
				}
			}
			break;
		case NextOpenBank.Drill:
			{
			// isOpenBank makes repeated calls a no-op until CloseBank, so the open animations are
			// not restarted while the shop is already up.
			if(!isOpenBank)
			{
				SpotWindowAfterDrill();
				isOpenBank = true;
			}
			}
			break;
		case NextOpenBank.Gold:
			{
				if(!isOpenBank)
				{
					SpotWindowAfterGold();
					isOpenBank = true;
				}
			}
			break;
		case NextOpenBank.Stone:
			{
				if(!isOpenBank)
				{
					SpotWindowAfterStone();
					isOpenBank = true;
				}
			}
			break;
		}
	}


	/// <summary>
	/// Same gating and deferred opening as OpenGold, requesting the drill tab.
	/// </summary>
	public void OpenDrill()
	{
		if(DRMainUIControl.instance.getCurrentMainState () == DRMainUIControl.MainUIState.Setting)
		{
			return;
		}

		nextOpenBacnk = NextOpenBank.Drill;

		DRMainUIStateMgr.instance.SpotWindow.CheckMainAppearSpotWindow(true,0,0,4);
    }
	/// <summary>
	/// Opens the shop on the drill tab using the same sequence as SpotWindowAfterGold.
	/// </summary>
	public void SpotWindowAfterDrill()
	{
		
		CloseGiftBank();
		
		Black_BG_Sprite.SetActive(true);
		
		StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation(DRMainUIStateMgr.instance.Base_Panel.gameObject,
		                                                        DRGameMgr.instance.CurResolution, 
		                                                        Bank_Window_Panel, 
		                                                        DRGameMgr.instance.CurResolution,
		                                                        DRMainUIStateMgr.UIState.Bank));
		
		StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation(DRMainUIStateMgr.instance.Setting_DataRoot.gameObject, 
		                                                        DRGameMgr.instance.CurResolution, 
		                                                        null, 
		                                                        DRGameMgr.eResolution.Error, 
		                                                        DRMainUIStateMgr.UIState.Error));
		
		StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation (
			DRMainUIStateMgr.instance.BLD_Ranking.GetComponent<DRClickRanking> ().showUserInfo.THIS, 
			DRGameMgr.instance.CurResolution,
			null,
			DRGameMgr.eResolution.Error, 
			DRMainUIStateMgr.UIState.Error
			));
		
		DRMainUIStateMgr.instance.Ready.gameObject.SetActive(false);
		DRMainUIStateMgr.instance.top_right.gameObject.SetActive(false);
		
		Bank_Set_Drill.SetActive(true);
		Bank_Set_Gold.SetActive(false);
		Bank_Set_Stone.SetActive(false);
		
		Gift_Button.SetActive(false);
		Gift_Default.SetActive(true);
		
		bankState = BankState.Drill;
		
		Btn.transform.FindChild("Btn_Bank_Drill").FindChild("Btn_Bank_Drill_OFF").gameObject.SetActive(false);
		Btn.transform.FindChild("Btn_Bank_Drill").FindChild("Btn_Bank_Drill_On").gameObject.SetActive(true);
		
		Btn.transform.FindChild("Btn_Bank_Stone").FindChild("Btn_Bank_Stone_OFF").gameObject.SetActive(true);
		Btn.transform.FindChild("Btn_Bank_Stone").FindChild("Btn_Bank_Stone_On").gameObject.SetActive(false);
		
		Btn.transform.FindChild("Btn_Bank_Gold").FindChild("Btn_Bank_Gold_Off").gameObject.SetActive(true);
		Btn.transform.FindChild("Btn_Bank_Gold").FindChild("Btn_Bank_Gold_On").gameObject.SetActive(false);
	}

	/// <summary>
	/// Opens the shop straight into gift mode. It skips the spot window step and isOpenBank and
	/// does not call CloseGiftBank.
	/// </summary>
	public void OpenGiftBank()
	{
		Black_BG_Sprite.SetActive(true);

		StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation(DRMainUIStateMgr.instance.Base_Panel.gameObject,
		                                                        DRGameMgr.instance.CurResolution, 
		                                                        Bank_Window_Panel, 
		                                                        DRGameMgr.instance.CurResolution,
		                                                        DRMainUIStateMgr.UIState.Bank));

		StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation(DRMainUIStateMgr.instance.Setting_DataRoot.gameObject, 
		                                                        DRGameMgr.instance.CurResolution, 
		                                                        null, 
		                                                        DRGameMgr.eResolution.Error, 
		                                                        DRMainUIStateMgr.UIState.Error));

		StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation (
			DRMainUIStateMgr.instance.BLD_Ranking.GetComponent<DRClickRanking> ().showUserInfo.THIS, 
			DRGameMgr.instance.CurResolution,
			null,
			DRGameMgr.eResolution.Error, 
			DRMainUIStateMgr.UIState.Error
			));

		DRMainUIStateMgr.instance.Ready.gameObject.SetActive(false);
		DRMainUIStateMgr.instance.top_right.gameObject.SetActive(false);

		Bank_Set_Drill.SetActive(false);
		Bank_Set_Gold.SetActive(false);
		Bank_Set_Stone.SetActive(true);

		Gift_Default.SetActive(true);

		bankState = BankState.Stone;

		Btn.transform.FindChild("Btn_Bank_Stone").FindChild("Btn_Bank_Stone_OFF").gameObject.SetActive(false);
		Btn.transform.FindChild("Btn_Bank_Stone").FindChild("Btn_Bank_Stone_On").gameObject.SetActive(true);

		Btn.transform.FindChild("Btn_Bank_Gold").FindChild("Btn_Bank_Gold_Off").gameObject.SetActive(true);
		Btn.transform.FindChild("Btn_Bank_Gold").FindChild("Btn_Bank_Gold_On").gameObject.SetActive(false);

		Btn.transform.FindChild("Btn_Bank_Drill").FindChild("Btn_Bank_Drill_OFF").gameObject.SetActive(true);
		Btn.transform.FindChild("Btn_Bank_Drill").FindChild("Btn_Bank_Drill_On").gameObject.SetActive(false);

		// Must run last. ChangeGiftBank hides Gift_Default, overriding the activation a few lines
		// above, and hides the three tab buttons.
		ChangeGiftBank();
    }

    /// <summary>
    /// Switches to the gold tab with no animation and no data refresh.
    /// </summary>
    private void ClickGold()
    {
        Bank_Set_Drill.SetActive(false);
        Bank_Set_Gold.SetActive(true);
        Bank_Set_Stone.SetActive(false);

		Gift_Button.SetActive(false);
		Gift_Default.SetActive(true);

        bankState = BankState.Gold;

        Btn.transform.FindChild("Btn_Bank_Gold").FindChild("Btn_Bank_Gold_Off").gameObject.SetActive(false);
        Btn.transform.FindChild("Btn_Bank_Gold").FindChild("Btn_Bank_Gold_On").gameObject.SetActive(true);

        Btn.transform.FindChild("Btn_Bank_Stone").FindChild("Btn_Bank_Stone_OFF").gameObject.SetActive(true);
        Btn.transform.FindChild("Btn_Bank_Stone").FindChild("Btn_Bank_Stone_On").gameObject.SetActive(false);

        Btn.transform.FindChild("Btn_Bank_Drill").FindChild("Btn_Bank_Drill_OFF").gameObject.SetActive(true);
        Btn.transform.FindChild("Btn_Bank_Drill").FindChild("Btn_Bank_Drill_On").gameObject.SetActive(false);
    }
    /// <summary>
    /// The only tab switch that recomputes the style and refreshes stone prices before showing the
    /// set. ChangeGiftBank relies on this.
    /// </summary>
    public void ClickStone()
    {
		CheckBankStyle();

		RefreshBank();

        Bank_Set_Drill.SetActive(false);
        Bank_Set_Gold.SetActive(false);
        Bank_Set_Stone.SetActive(true);

		Gift_Default.SetActive(true);

        bankState = BankState.Stone;

        Btn.transform.FindChild("Btn_Bank_Stone").FindChild("Btn_Bank_Stone_OFF").gameObject.SetActive(false);
        Btn.transform.FindChild("Btn_Bank_Stone").FindChild("Btn_Bank_Stone_On").gameObject.SetActive(true);

        Btn.transform.FindChild("Btn_Bank_Gold").FindChild("Btn_Bank_Gold_Off").gameObject.SetActive(true);
        Btn.transform.FindChild("Btn_Bank_Gold").FindChild("Btn_Bank_Gold_On").gameObject.SetActive(false);

        Btn.transform.FindChild("Btn_Bank_Drill").FindChild("Btn_Bank_Drill_OFF").gameObject.SetActive(true);
        Btn.transform.FindChild("Btn_Bank_Drill").FindChild("Btn_Bank_Drill_On").gameObject.SetActive(false);
    }
    /// <summary>
    /// Switches to the drill tab with no animation and no data refresh.
    /// </summary>
    private void ClickDrill()
    {
        Bank_Set_Drill.SetActive(true);
        Bank_Set_Gold.SetActive(false);
        Bank_Set_Stone.SetActive(false);

		Gift_Button.SetActive(false);
		Gift_Default.SetActive(true);

        bankState = BankState.Drill;

        Btn.transform.FindChild("Btn_Bank_Drill").FindChild("Btn_Bank_Drill_OFF").gameObject.SetActive(false);
        Btn.transform.FindChild("Btn_Bank_Drill").FindChild("Btn_Bank_Drill_On").gameObject.SetActive(true);

        Btn.transform.FindChild("Btn_Bank_Stone").FindChild("Btn_Bank_Stone_OFF").gameObject.SetActive(true);
        Btn.transform.FindChild("Btn_Bank_Stone").FindChild("Btn_Bank_Stone_On").gameObject.SetActive(false);

        Btn.transform.FindChild("Btn_Bank_Gold").FindChild("Btn_Bank_Gold_Off").gameObject.SetActive(true);
        Btn.transform.FindChild("Btn_Bank_Gold").FindChild("Btn_Bank_Gold_On").gameObject.SetActive(false);
    }

    /// <summary>
    /// Closes the shop and resets its per-session state. Clearing isOpenBank lets CheckOpenBank
    /// open the shop again, and the style and stone prices are recomputed for the next opening.
    /// </summary>
    public void CloseBank()
    {        
		isOpenBank = false;

		CheckBankStyle();			
		RefreshBank();

        Black_BG_Sprite.SetActive(false);

        isBillingProccessing(false);

		// Stored present user and product keys are removed on every close, whether or not gift
		// mode was used.
		DRSendPresentMgr.instance.DeleteKeyUserID();
		DRSendPresentMgr.instance.DeleteKeyProductID();

		if(isGiftBank)
		{
			isGiftBank = false;
		}

		// Returns to the main panel when the previous state was Bank and the current one is Main,
		// when the previous state was Main or Setting, or when the panel state is None. Any other
		// case animates out toward the previous UI state with no target object, and Ready and
		// top_right stay hidden.
		if((DRMainUIStateMgr.instance.GetPreUIState() == DRMainUIStateMgr.UIState.Bank && DRMainUIStateMgr.instance.GetCurUIState() == DRMainUIStateMgr.UIState.Main) ||
			DRMainUIStateMgr.instance.GetPreUIState() == DRMainUIStateMgr.UIState.Main || DRMainUIStateMgr.instance.GetPreUIState() == DRMainUIStateMgr.UIState.Setting || DRMainUIStateMgr.instance.GetPanelState() == DRMainUIStateMgr.PanelState.None)
		{
			StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation(Bank_Window_Panel, 
			                                                        DRGameMgr.instance.CurResolution, 
			                                                        DRMainUIStateMgr.instance.Base_Panel.gameObject,
			                                                        DRGameMgr.instance.CurResolution, 
			                                                        DRMainUIStateMgr.UIState.Main));			
			
			DRMainUIStateMgr.instance.Ready.gameObject.SetActive(true);
			DRMainUIStateMgr.instance.top_right.gameObject.SetActive(true);
		}
		else
		{
			StartCoroutine(DRGameMgr.instance.PlayMainMenuAnimation(Bank_Window_Panel, 
			                                                        DRGameMgr.instance.CurResolution, 
			                                                        null, 
			                                                        DRGameMgr.instance.CurResolution, 
			                                                        DRMainUIStateMgr.instance.GetPreUIState()));
		}		

		if(DRDataStorageMgr.instance.GetIsDoingBanner() && DRDataStorageMgr.instance.GetCurrentCrossBannerState() == Common.eCrossBannerState.eCrossBannerState_Clicked)
		{
			DRNetworkMgr.instance.SEND_PACKET_CG_SYSTEM_CROSS_BANNER_REWARD_SYN();
		}
    }

	// ------------ GIFTBANK FUNCTION ------------- //

	public void ChangeGiftBank()
	{
		// Gift mode shows the stone set with the tab buttons hidden, so the user cannot switch to
		// gold or drill. isGiftBank is set before ClickStone runs.
		isGiftBank = true;

		ClickStone();

		Btn_Drill.SetActive(false);
		Btn_Gold.SetActive(false);
		Btn_Stone.SetActive(false);

		Gift_Button.SetActive(false);
		Gift_Default.SetActive(false);
		Gift_Set.SetActive(true);
	}

	/// <summary>
	/// Reverses ChangeGiftBank. All three SpotWindowAfter* methods call it before showing their
	/// tab.
	/// </summary>
	public void CloseGiftBank()
	{
		isGiftBank = false;

		Btn_Drill.SetActive(true);
		Btn_Gold.SetActive(true);
		Btn_Stone.SetActive(true);



		Gift_Button.SetActive(false);
		Gift_Default.SetActive(true);
		Gift_Set.SetActive(false);
	}

    /// <summary>
    /// Looks up the billing row for slot 1 under the current style and logs its productID. The
    /// payment itself is made with a fixed PayInfo value, not with the row found.
    /// </summary>
    public void Buy_Marble_Set1()
    {
		DRBillingData billingData = null;
		foreach (DRBillingData bData in billingTable.Values)
		{				
			if(bData.Show_product_List == 1 && bData.os_type == "1" && bData.func_v1 == (int)currentBankBuyStyle)
			{				
				billingData = bData;
				break;
			}
		}

		Debug.Log(billingData.productID);
		
		DRGameMgr.instance.pay (DRGameMgr.PayInfo.DrillStone_40);
    }
    /// <summary>
    /// Sets 2 to 5 pass a fixed PayInfo member straight to pay, with no table lookup.
    /// </summary>
    public void Buy_Marble_Set2()
    {
		DRGameMgr.instance.pay (DRGameMgr.PayInfo.DrillStone_92);
    }
    public void Buy_Marble_Set3()
    {
		DRGameMgr.instance.pay (DRGameMgr.PayInfo.DrillStone_195);
    }
    public void Buy_Marble_Set4()
    {
		DRGameMgr.instance.pay (DRGameMgr.PayInfo.DrillStone_330);
    }
    public void Buy_Marble_Set5()
    {
		DRGameMgr.instance.pay (DRGameMgr.PayInfo.DrillStone_450);
	}

	/// <summary>
	/// Marble Set -> Gold
	/// </summary>
	public void BuyGoldforMarbleSet1()
	{
		// Marble-to-gold purchases. Sets 1 and 2 charge through pay with a fixed PayInfo member.
		int curMarbleCount = DRDataStorageMgr.instance.GetMemberInfo().m_iDrillStone;
		
		DRBankData currentBank = null;
		bankTable.TryGetValue(140201,out currentBank);
		
		DRGameMgr.instance.pay (DRGameMgr.PayInfo.Gold_10000);
	}
	public void BuyGoldforMarbleSet2()
	{
		int curMarbleCount = DRDataStorageMgr.instance.GetMemberInfo().m_iDrillStone;
		
		DRBankData currentBank = null;
		bankTable.TryGetValue(140202, out currentBank);
		
		DRGameMgr.instance.pay (DRGameMgr.PayInfo.Gold_55000);
	}
	/// <summary>
	/// Precondition: key 140203 must exist in bankTable. The price is compared with the player's
	/// drill stone count, and a price equal to the count is enough. For example, ds_price 100 with
	/// 100 stones passes and raises the confirmation popup, which receives the same key. A price of
	/// 101 raises the DrillStone_Error popup with argument 0.
	/// </summary>
	public void BuyGoldforMarbleSet3()
	{
		int curMarbleCount = DRDataStorageMgr.instance.GetMemberInfo().m_iDrillStone;
		
		DRBankData currentBank = null;
		bankTable.TryGetValue(140203, out currentBank);
		if(currentBank.ds_price > curMarbleCount)
		{
			DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.DrillStone_Error,0);
		}
		else
		{
			DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.GoldBuyForMarbleQuestion,140203);
		}
	}
	/// <summary>
	/// Same affordability check and popups as set 3, using key 140204.
	/// </summary>
	public void BuyGoldforMarbleSet4()
	{
		int curMarbleCount = DRDataStorageMgr.instance.GetMemberInfo().m_iDrillStone;
		
		DRBankData currentBank = null;
		bankTable.TryGetValue(140204, out currentBank);
		if(currentBank.ds_price > curMarbleCount)
		{
			DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.DrillStone_Error,0);
		}
		else
		{
			DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.GoldBuyForMarbleQuestion,140204);
		}
	}
	/// <summary>
	/// Same affordability check and popups as set 3, using key 140205.
	/// </summary>
	public void BuyGoldforMarbleSet5()
	{
		int curMarbleCount = DRDataStorageMgr.instance.GetMemberInfo().m_iDrillStone;
		
		DRBankData currentBank = null;
		bankTable.TryGetValue(140205, out currentBank);
		if(currentBank.ds_price > curMarbleCount)
		{
			DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.DrillStone_Error,0);
		}
		else
		{
			DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.GoldBuyForMarbleQuestion,140205);
		}
	}
	
	/// <summary>
	/// Ticket purchases use the same affordability check as the gold sets, but a passing check
	/// raises HelmetBuyForMarbleQuestion with the looked-up key (here 140301). The key must exist
	/// in bankTable.
	/// </summary>
	public void BuyTicketforMarbleSet1()
	{
		int curMarbleCount = DRDataStorageMgr.instance.GetMemberInfo().m_iDrillStone;
		
		DRBankData currentBank = null;
		bankTable.TryGetValue(140301, out currentBank);
		if(currentBank.ds_price > curMarbleCount)
		{
			DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.DrillStone_Error,0);
		}
		else
		{
			DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.HelmetBuyForMarbleQuestion, 140301);
		}
	}
	/// <summary>
	/// Same as ticket set 1, using key 140302.
	/// </summary>
	public void BuyTicketforMarbleSet2()
	{
		int curMarbleCount = DRDataStorageMgr.instance.GetMemberInfo().m_iDrillStone;
		
		DRBankData currentBank = null;
		bankTable.TryGetValue(140302, out currentBank);
		if(currentBank.ds_price > curMarbleCount)
		{
			DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.DrillStone_Error,0);
		}
		else
		{
			DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.HelmetBuyForMarbleQuestion,140302);
		}
	}
	/// <summary>
	/// Same as ticket set 1, using key 140303.
	/// </summary>
	public void BuyTicketforMarbleSet3()
	{
		int curMarbleCount = DRDataStorageMgr.instance.GetMemberInfo().m_iDrillStone;
		
		DRBankData currentBank = null;
		bankTable.TryGetValue(140303, out currentBank);
		if(currentBank.ds_price > curMarbleCount)
		{
			DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.DrillStone_Error,0);
		}
		else
		{
			DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.HelmetBuyForMarbleQuestion,140303);
		}
	}
	/// <summary>
	/// Same as ticket set 1, using key 140304.
	/// </summary>
	public void BuyTicketforMarbleSet4()
	{
		int curMarbleCount = DRDataStorageMgr.instance.GetMemberInfo().m_iDrillStone;
		
		DRBankData currentBank = null;
		bankTable.TryGetValue(140304, out currentBank);
		if(currentBank.ds_price > curMarbleCount)
		{
			DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.DrillStone_Error,0);
		}
		else
		{
			DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.HelmetBuyForMarbleQuestion,140304);
		}
	}
	/// <summary>
	/// Same as ticket set 1, using key 140305.
	/// </summary>
	public void BuyTicketforMarbleSet5()
	{
		int curMarbleCount = DRDataStorageMgr.instance.GetMemberInfo().m_iDrillStone;
		
		DRBankData currentBank = null;
		bankTable.TryGetValue(140305, out currentBank);
		if(currentBank.ds_price > curMarbleCount)
		{
			DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.DrillStone_Error,0);
		}
		else
		{
			DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.HelmetBuyForMarbleQuestion,140305);
		}
	}
	
	/// <summary>
	/// Hides the gift and coupon buttons. Coupon_Button is not reactivated anywhere in this class,
	/// so it stays hidden once this runs.
	/// </summary>
	public void IosReviewSetting()
	{
		Gift_Button.SetActive(false);
		Coupon_Button.SetActive(false);
	}

	/// <summary>
	/// Setter for the billing flag. CloseBank calls it with false on every close.
	/// </summary>
	public void isBillingProccessing(bool isProccess)
	{
		isBillingProccess = isProccess;
	}

    public bool getIsBillingProccess()
    {
        return isBillingProccess;
    }
}
