/*
 * Displays one relic slot and handles its selection. The slot's GameObject name is parsed as the
 * relic table key everywhere, so it must be an integer string. OnEvent sets the visible state from
 * its flags. SetRelic forwards a click to the DRClickRelic on the main UI's relic building, then
 * renames the slot to the owned relic of the same max-level group, so later lookups use that
 * entry.
 */
using UnityEngine;
using System;
using Common.Packet;

public class DRShowRelicList : MonoBehaviour
{
    public UISprite           Relic_Sprite;
    public UISprite           Relic_SelectSprite;
    public GameObject         Relic_Upgrade;
    public UISprite           Relic_UpgradeNumberSprite;
    public GameObject         Relic_State_LockBase;
    public UISprite           Relic_State_LockSprite;
    public GameObject         Relic_State_NewRelic;
    public GameObject         Relic_State_EquipRelic;
    public UISprite           Grade;

    

    GameObject BLD_Relic_001;
    GameObject Btn_Relic_Select;
    int Index = -1;


    void Start()
    {
      
    }
    /// <summary>
    /// A selected slot hides its select button, and an unselected one shows it.
    /// </summary>
    public void ShowBtnSelect(bool isSelected)
    {
        if (isSelected)
            Btn_Relic_Select.SetActive(false);
        else
            Btn_Relic_Select.SetActive(true);
    }

    /// <summary>
    /// The flags are checked in the order bEquip, bNew, bCheck, so equip wins when several are set;
    /// with none set, the slot is drawn as locked.
    /// </summary>
    public void OnEvent(int i_ID, string i_Label, GameObject i_BLD_Relic_001, bool bEquip = false, bool bNew = false, bool bCheck = false)
    {
       BLD_Relic_001 = i_BLD_Relic_001;

        Index = i_ID;

        if (bEquip)
        {
            Grade.color = new Color(1, 1, 1, 1);
            Relic_State_LockBase.SetActive(false);
            Relic_State_NewRelic.SetActive(false);
            Relic_State_EquipRelic.SetActive(true);
            Relic_State_LockSprite.gameObject.SetActive(false);
            Relic_Upgrade.SetActive(true);

            // A table level of 3 gives the sprite name Img_ShopNum_3; a key missing from the table
            // leaves the previous number sprite in place.
            if (DRGameMgr.instance.relicTableData.ContainsKey(int.Parse(transform.name)))
                Relic_UpgradeNumberSprite.spriteName = string.Format("Img_ShopNum_{0}", DRGameMgr.instance.relicTableData[int.Parse(transform.name)].Level);
        }
        else if(bNew)
        {
            // When the relic building's current RelicIndex is this slot, two children under
            // Relic_Choice_Root/Relic_Select of its panel are switched on.
            if(i_BLD_Relic_001.GetComponent<DRClickRelic>().RelicIndex == int.Parse(transform.name)) 
            {
                i_BLD_Relic_001.GetComponent<DRClickRelic>().Relic_Panel.transform.FindChild("Relic_Choice_Root").FindChild("Relic_Select").FindChild("Relic_01_lock_Sprite").gameObject.SetActive(true);
                i_BLD_Relic_001.GetComponent<DRClickRelic>().Relic_Panel.transform.FindChild("Relic_Choice_Root").FindChild("Relic_Select").FindChild("Relic_BG_04_over_Sprite").gameObject.SetActive(true);
            }
            Grade.color = new Color(1, 1, 1, 1);
            Relic_State_LockBase.SetActive(false);
            Relic_State_NewRelic.SetActive(true);
            Relic_State_EquipRelic.SetActive(false);
            Relic_State_LockSprite.gameObject.SetActive(false);
            Relic_Upgrade.SetActive(true);
            if (DRGameMgr.instance.relicTableData.ContainsKey(int.Parse(transform.name)))
                Relic_UpgradeNumberSprite.spriteName = string.Format("Img_ShopNum_{0}",DRGameMgr.instance.relicTableData[int.Parse(transform.name)].Level);

        }
        else if(bCheck)
        {
            Grade.color = new Color(1, 1, 1, 1);
            Relic_State_LockBase.SetActive(false);
            Relic_State_NewRelic.SetActive(false);
            Relic_State_EquipRelic.SetActive(false);
            Relic_State_LockSprite.gameObject.SetActive(false);
            Relic_Upgrade.SetActive(true);
            if (DRGameMgr.instance.relicTableData.ContainsKey(int.Parse(transform.name)))
                Relic_UpgradeNumberSprite.spriteName = string.Format("Img_ShopNum_{0}", DRGameMgr.instance.relicTableData[int.Parse(transform.name)].Level);
        }
        else
        {
            // Locked slots dim the grade sprite to half grey at half alpha and hide the upgrade
            // number.
            Grade.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
            Relic_State_LockBase.SetActive(true);
            Relic_State_NewRelic.SetActive(false);
            Relic_State_EquipRelic.SetActive(false);
            Relic_State_LockSprite.gameObject.SetActive(true);
            Relic_Upgrade.SetActive(false);
            
        }
    }


    /// <summary>
    /// The three DRClickRelic calls run in a fixed order (renew the list, select the slot, change
    /// the upgrade slot), each using the name as it is before the rename below.
    /// </summary>
    public void SetRelic()
    {

        DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>().OnRenewList(int.Parse(this.transform.name));
        DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>().OnSelecte(transform.name, int.Parse(transform.name));
        DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>().ChangeUpgradeSlot(int.Parse(transform.name));

        // Turning off UIButtonColor keeps it from overriding the highlight color set next.
        if (transform.GetComponent<UIButtonColor>() != null)
            transform.GetComponent<UIButtonColor>().enabled = false;

        if (Relic_SelectSprite != null)
            Relic_SelectSprite.color = new Color(255, 255, 255, 255);

        CS_ITEM_INFO[] RelicList = DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems;

        // Without owned relics, or when this key is not in the table, the slot name is left
        // unchanged.
        if (RelicList == null)
            return;

        int selectMaxLvIndex = int.Parse(transform.name);

        if(!DRGameMgr.instance.relicTableData.ContainsKey(selectMaxLvIndex))
            return;
        int maxLvIndex = DRGameMgr.instance.relicTableData[selectMaxLvIndex].maxlv_index;

        // Example: a slot named 101 with maxlv_index 5, where owned item 103 also has maxlv_index
        // 5, is renamed 103. The first match wins, and null entries or item keys not in the table
        // are skipped.
        for (int i = 0; i < RelicList.Length; i++)
        {
            if (RelicList[i] == null)
                continue;
            if (!DRGameMgr.instance.relicTableData.ContainsKey(RelicList[i].m_iItemIndex))
                continue;
            if (maxLvIndex == DRGameMgr.instance.relicTableData[RelicList[i].m_iItemIndex].maxlv_index)
            {
                transform.name = RelicList[i].m_iItemIndex.ToString();
                break;
            }
        }
    }

    /// <summary>
    /// Stores the id without changing any display.
    /// </summary>
    public void SetID(int i_ID)
    {
        Index = i_ID;
    }
}
