/*
 * Drives one pet entry in the home pet list: it shows grade, level, name and description, toggles
 * the buy, upgrade, use and in-use buttons, and runs a direct-sale countdown.
 * OnEvent_UpgradeSprite must run first, since it stores the pet index and the click-pet object
 * that DirectSellSetting, Buy, ClickUsePet and ClickUpgrade read. DirectSellSetting looks that
 * index up in the game manager's direct-sell table and, on a match, sets DirectSellStart and
 * DirectSellIndex. OnEnable and DirectEndTimeCheck then use those two fields to tick the countdown
 * once a second until the sale ends.
 */
using System.Collections.Generic;
using Common.Packet;
using UnityEngine;

public class DRShowPetList : MonoBehaviour
{
    public GameObject DRClickPetObj;
    public GameObject PetPosition;
    /// <summary>
    /// Key into the pet and direct-sell tables, set in this class only by OnEvent_UpgradeSprite.
    /// </summary>
    int PetIndex;

    /// <summary>
    /// Becomes true on a matching DirectSellSetting and false once DirectEndTimeCheck sees the sale
    /// end; OnEnable restarts the timer only while it is true.
    /// </summary>
    bool DirectSellStart = false;
    /// <summary>
    /// Key of the matched entry in DirectSellTable, looked up again on every tick of
    /// DirectEndTimeCheck.
    /// </summary>
    int DirectSellIndex;

    public UISprite GrdaeSprite;
    public UILabel CharacterLevelLabel;
    public UISprite CharacterLevelGage;
    public UILabel CharacterNameLabel;
    public UILabel CharacterDescLabel;

    public GameObject BackGroundBG_Default;
    public GameObject BackGroundBG_Equip;

    public GameObject Btn_BuyItNow;
    public GameObject Btn_Price;
    public GameObject Btn_Upgrade;
    public GameObject Btn_Use;
    public GameObject Btn_Using;

    public GameObject DirectBuyObject;
    public GameObject DirectBuy_Default;
    public GameObject DirectBuy_Special;
    public UILabel DirectBuy_CashPrice;
    public UILabel DirectBuy_TimeLabel;
    public UILabel DirectBuy_TitleLabel;

    void OnEnable()
    {
        // Cancelling before restarting means a repeated OnEnable, including the direct call from
        // DirectSellSetting, never leaves two one-second timers running.
        if (DirectSellStart)
        {
            CancelInvoke("DirectEndTimeCheck");
            InvokeRepeating("DirectEndTimeCheck", 0.0f, 1.0f);
        }
    }

    void OnDisable()
    {
        CancelInvoke("DirectEndTimeCheck");
    }

    /// <summary>
    /// All five buttons are hidden before anything else, so a null PetData leaves the entry with no
    /// buttons at all.
    /// </summary>
    public void ResettingPetInfo(bool isEquip, DRPetData PetData)
    {
        Btn_BuyItNow.SetActive(false);
        Btn_Price.SetActive(false);
        Btn_Upgrade.SetActive(false);
        Btn_Use.SetActive(false);
        Btn_Using.SetActive(false);

        if (PetData == null)
            return;

        switch (PetData.grade)
        {
            case DRPetData.DRGrade.DRGRADE_D: GrdaeSprite.spriteName = "Img_class_d"; break;
            case DRPetData.DRGrade.DRGRADE_C: GrdaeSprite.spriteName = "Img_class_c"; break;
            case DRPetData.DRGrade.DRGRADE_B: GrdaeSprite.spriteName = "Img_class_b"; break;
            case DRPetData.DRGrade.DRGRADE_A: GrdaeSprite.spriteName = "Img_class_a"; break;
            case DRPetData.DRGrade.DRGRADE_S: GrdaeSprite.spriteName = "Img_class_s"; break;
        }

        CharacterLevelLabel.text = "Lv." +PetData.level.ToString();
        // The gauge assumes ten levels: level 4 gives a fill of 0.4, and level 10 a full bar.
        CharacterLevelGage.fillAmount = ((float)(PetData.level) / 10.0f);
        CharacterNameLabel.text = PetData.name;
        CharacterDescLabel.text = PetData.upg_desc1;

        Btn_Upgrade.SetActive(true);

        // Equipped pets get the equip background and the in-use button; others get only the use
        // button, and their background is left as it was.
        if (isEquip)
        {
            BackGroundBG_Default.SetActive(false);
            BackGroundBG_Equip.SetActive(true);
            Btn_Using.SetActive(true);
        }
        else
        {
            Btn_Use.SetActive(true);
        }
    }

    /// <summary>
    /// Matching uses the PetIndex field rather than PetData, so OnEvent_UpgradeSprite must already
    /// have set the index; PetData supplies only the cash price.
    /// </summary>
    public void DirectSellSetting(DRPetData PetData)
    {
        if (PetData == null)
            return;

        if (DRGameMgr.instance.DirectSellTable != null)
        {
            foreach (DRDirectSellData data in DRGameMgr.instance.DirectSellTable.Values)
            {
                //펫이 대방출 중이면
                if (data.object_type_code == 2 && data.object_index == PetIndex)
                {
                    // Only the first entry with object type code 2 and this pet's index is used,
                    // because the loop breaks right after it.
                    DirectBuyObject.SetActive(true);
                    // Sell type code 1 shows the special banner; any other code shows the default
                    // one.
                    if (data.sell_type_code == 1)
                    {
                        DirectBuy_Default.SetActive(false);
                        DirectBuy_Special.SetActive(true);
                    }
                    else
                    {
                        DirectBuy_Default.SetActive(true);
                        DirectBuy_Special.SetActive(false);
                    }
                        

                    DirectBuy_TitleLabel.text = data.directsell_dsc;
                    Btn_BuyItNow.SetActive(true);
                    Btn_Price.SetActive(false);
                    Btn_Upgrade.SetActive(false);
                    Btn_Use.SetActive(false);
                    Btn_Using.SetActive(false);
                    DirectBuy_CashPrice.text = PetData.upg_cashprice.ToString();
                    DirectSellIndex = data.Index;
                    DirectSellStart = true;                    
                    // If the object is inactive, Unity calls OnEnable itself on activation, and
                    // the countdown starts then.
                    if (enabled && gameObject.activeInHierarchy)
                        OnEnable();
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Runs once per second through the InvokeRepeating set up in OnEnable.
    /// </summary>
    public void DirectEndTimeCheck()
    {
        if(DirectSellStart)
        {
            if (DirectSellIndex != 0)
            {
                if (DRGameMgr.instance.DirectSellTable != null)
                {
                    if (DRGameMgr.instance.DirectSellTable.ContainsKey(DirectSellIndex))
                    {
                        DRDirectSellData data;
                        DRGameMgr.instance.DirectSellTable.TryGetValue(DirectSellIndex, out data);

                        // Remaining time is the sale end minus local time shifted by the stored
                        // server time gap. For example, an end of 12:00:00, a local time of
                        // 11:58:20 and a gap of +20 s give 1 minute 20 seconds.
                        System.TimeSpan ts = data.end_time - System.DateTime.Now.Add(DRDataStorageMgr.instance.GetTimeGap());

                        // Once the span goes negative, the timer stops and DRClickPet is told this
                        // pet's sale is over; the label is still written on this last tick.
                        if (ts.Ticks < 0)
                        {
                            DirectSellStart = false;
                            CancelInvoke("DirectEndTimeCheck");
                            DRClickPetObj.GetComponent<DRClickPet>().LimitOverDirectSell(PetIndex);
                        }

                        DirectBuy_TimeLabel.text = string.Format(DRNotiMessage.instance.GetMessage(994), ts.Days, ts.Hours, ts.Minutes, ts.Seconds);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 바로 구매 키를 누른다면...
    /// </summary>
    public void Buy()
    {//Pet_DirectBuy

        // Compares the member's drill stones with this pet's cash price from petTableData. It
        // opens the shortage popup if there are too few, and otherwise the direct-buy popup
        // carrying PetIndex.
        if (DRDataStorageMgr.instance.GetMemberInfo().m_iDrillStone < DRGameMgr.instance.petTableData[PetIndex].upg_cashprice)//드릴스톤이 부족하면
        {
            DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.DrillStone_Error);
        }
        else
        {
            DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Pet_DirectBuy, PetIndex);            
        }
    }

    /// <summary>
    /// Stores the index and the click-pet object that the other handlers in this class read.
    /// </summary>
    public void OnEvent_UpgradeSprite(int i_PetIndex, GameObject i_DRClickPetObj, Dictionary<int, DRPetData> i_mapPet, Dictionary<int, DRPetFuncData> i_mapFunction)
    {
        DRClickPetObj = i_DRClickPetObj;
        PetIndex = i_PetIndex;
    }

    public void ClickUsePet()
    {
        DRNetworkMgr.instance.SEND_PACKET_CG_GAME_PET_EQUIP_SYN(PetIndex);
    }

    public int GetPetIndex()
    {
        return PetIndex;
    }

    /// <summary>
    /// Opens the upgrade for this pet on DRClickPet first, then switches the UI to the pet upgrade
    /// state and panel.
    /// </summary>
    public void ClickUpgrade()
    {
        DRClickPetObj.GetComponent<DRClickPet>().OnPet_Upgrade(PetIndex, true);

        DRMainUIStateMgr.instance.SetUpgradeState(DRMainUIStateMgr.UpgradeState.Pet);
        DRMainUIStateMgr.instance.SetPanelState(DRMainUIStateMgr.PopupPanelState.PetUpgrade);
    }

    /// <summary>
    /// Unlike ResettingPetInfo, this sets both backgrounds in each branch, so it can switch an
    /// entry either way between equipped and not equipped.
    /// </summary>
    public void Equip(bool isOnOff)
    {
        Btn_BuyItNow.SetActive(false);
        Btn_Price.SetActive(false);
        Btn_Upgrade.SetActive(true);

        if (isOnOff)
        {
            BackGroundBG_Default.SetActive(false);
            BackGroundBG_Equip.SetActive(true);
            Btn_Using.SetActive(true);
            Btn_Use.SetActive(false);
        }
        else
        {
            BackGroundBG_Default.SetActive(true);
            BackGroundBG_Equip.SetActive(false);
            Btn_Use.SetActive(true);
            Btn_Using.SetActive(false);
        }
    }

    /// <summary>
    /// Only hides the panel; DirectSellStart and any running timer are not touched here.
    /// </summary>
    public void DisableDirectSell()
    {
        //바로 구매 오브젝트 끔
        DirectBuyObject.SetActive(false);
    }
}
