/*
 * Applies relic upgrades to the locally stored player data and the relic UI, handles several
 * server acknowledgements (advanced enchant, experience items, billing, gifts), and runs the daily
 * attendance check. Gold upgrades roll against the table's upgrade_ratio, while drill-stone
 * upgrades always succeed. Each relic path runs the same sequence: find the next relic index,
 * charge the cost, rewrite the matching owned relic entry, remap the three equip slots, re-equip
 * those slots, save equip info, then refresh the sprite and reset the collider. The shared state
 * is DRDataStorageMgr's member, item and equip info, DRGameMgr's relic table and equipped relics,
 * and the DRClickRelic component on BLD_Relic.
 */
using UnityEngine;
//Networking
using System;
using System.IO.Compression;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Common.Packet;
using Common.Util;
using Common;

using LitJson;
public partial class DRNetworkMgr : MonoBehaviour
{
    /// <summary>
    /// Upgrades a relic by paying gold and rolling a random chance against the target level's
    /// upgrade_ratio; whether it succeeds or fails, the relic panel's collider is reset at the end.
    /// </summary>
    public void RelicUpgradeGold(int relicIndex)
    {
        int RelicNewIndex = relicIndex;
        Debug.Log("RelicNewIndex= " + RelicNewIndex);
        // The same DRClickRelic component receives the success or fail animation, the identify IDs
        // and the updated RelicIndex.
        DRClickRelic tmpRC = DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>();

        bool IsSameMaxRelic = false;

        //name 을 넘겨주지만 data는 relicIndex -> 다음번호 index로 셋팅해서 넘겨 줌
        for (int ii = 0; ii < DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems.Length; ii++)
        {
            // Each owned relic whose index equals the current candidate bumps the candidate by
            // one, so owning 101 turns an input of 101 into 102. Because the scan runs over the
            // array once in order, a later entry equal to 102 would bump it again to 103. With no
            // match, the input index is used unchanged.
            if (DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[ii].m_iItemIndex == RelicNewIndex)
            {
                RelicNewIndex++;
                Debug.Log("RelicNewIndex; ============" + RelicNewIndex);
            }
        }

        // Price and success ratio come from the table row of the target index, not from the relic
        // being upgraded.
        int iUpgrade_Gold = DRGameMgr.instance.relicTableData[RelicNewIndex].upgrade_goldprice;
        int iUpgrade_Ratio = DRGameMgr.instance.relicTableData[RelicNewIndex].upgrade_ratio;
        Debug.Log("upgrade_goldprice; ============" + iUpgrade_Gold);	
        Debug.Log("upgrade_ratio; ============" + iUpgrade_Ratio);

        // Gold is deducted through the game manager and also subtracted from the stored member
        // info, which is then written back without the two extra flags.
        DRGameMgr.instance.AddGolds(iUpgrade_Gold * -1, true);

        CS_MEMBER_INFO tmpMemberInfo = DRDataStorageMgr.instance.GetMemberInfo();
        CS_ITEM_EQUIP_INFO tmpEquipInfo = DRDataStorageMgr.instance.GetEquipItemInfo();

        tmpMemberInfo.m_iGOLD -= iUpgrade_Gold;

        DRDataStorageMgr.instance.SetMemberInfo(tmpMemberInfo, false, false);


        // Unity's integer Random.Range excludes its maximum, so the roll is 1 to 99. Success needs
        // roll < ratio, so a ratio of 30 succeeds on rolls 1 through 29.
        int iResultRatio = UnityEngine.Random.Range(1, 100);

        if (iResultRatio < iUpgrade_Ratio)
        {
            IsSameMaxRelic = true;
        }
        else
        {
            IsSameMaxRelic = false;
        }

        if(IsSameMaxRelic == true)
        {
            tmpRC.UpgradeSuccess();

            tmpRC.SetIdentifyRelicID(RelicNewIndex);

            Debug.Log("RelicNewIndex ============" + RelicNewIndex);

            bool IsSearchIndex = false;

            int iCount = 0;
            int preEquipRelicIndex = 0;
            if (DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems != null)
            {
                foreach (CS_ITEM_INFO ProfileVar in DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems)
                {
                    // The first owned relic that shares maxlv_index with the new index is treated
                    // as the relic being upgraded, and only that one entry is rewritten before the
                    // break.
                    if (DRGameMgr.instance.relicTableData[ProfileVar.m_iItemIndex].maxlv_index == DRGameMgr.instance.relicTableData[RelicNewIndex].maxlv_index)
                    {
                        IsSearchIndex = true;
                        // If the panel currently shows the old index, it is moved to the new one
                        // so later panel actions target the upgraded relic.
                        if (ProfileVar.m_iItemIndex == tmpRC.RelicIndex)
                        {
                            tmpRC.RelicIndex = RelicNewIndex;
                        }

                        //SucessUpgrade SET
                        preEquipRelicIndex = DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[iCount].m_iItemIndex;

                        // The new index is written straight into the element returned by
                        // GetMemberItemInfo; this path never calls SetMemberItemInfo.
                        DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[iCount].m_iItemIndex = RelicNewIndex;

                        // Slots are matched by index / 10, so an old index of 103 and a slot
                        // holding 105 both give 10 and that slot becomes the new index. Each slot
                        // with the same tens group is replaced.
                        if (tmpEquipInfo.m_iRelicIndex1 / 10 == preEquipRelicIndex / 10)
                            tmpEquipInfo.m_iRelicIndex1 = RelicNewIndex;
                        if (tmpEquipInfo.m_iRelicIndex2 / 10 == preEquipRelicIndex / 10)
                            tmpEquipInfo.m_iRelicIndex2 = RelicNewIndex;
                        if (tmpEquipInfo.m_iRelicIndex3 / 10 == preEquipRelicIndex / 10)
                            tmpEquipInfo.m_iRelicIndex3 = RelicNewIndex;
                        break;
                    }
                    iCount++;
                }
            }

            // preEquipRelicIndex stays 0 when no owned relic shares the target's maxlv_index.
            tmpRC.SetPreIdentifyRelicID(preEquipRelicIndex);

            Debug.Log("iPreIdentifyRelicID ============" + preEquipRelicIndex);
            tmpRC.GetResultDesc();
            Debug.Log("GetResultDesc()  005 ============");
            DRMainUIStateMgr.instance.SetPanelState(DRMainUIStateMgr.PopupPanelState.RelicPanel);

            // A slot is re-equipped only when the relic the game has equipped there matches the
            // slot index in the stored equip info. The slot object's name is then set to the new
            // index string, which is how the UI tags what that slot holds.
            if (DRGameMgr.instance.GetEquipRelic(1).Index == DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex1 && tmpEquipInfo != null)
            {
                DRGameMgr.instance.EquipRelic(1, DRGameMgr.instance.relicTableData[tmpEquipInfo.m_iRelicIndex1]);
                DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>().RelicEquipSlot1.name = tmpEquipInfo.m_iRelicIndex1.ToString();
            }
            if (DRGameMgr.instance.GetEquipRelic(2).Index == DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex2 && tmpEquipInfo != null)
            {
                DRGameMgr.instance.EquipRelic(2, DRGameMgr.instance.relicTableData[tmpEquipInfo.m_iRelicIndex2]);
                DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>().RelicEquipSlot2.name = tmpEquipInfo.m_iRelicIndex2.ToString();
            }
            if (DRGameMgr.instance.GetEquipRelic(3).Index == DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex3 && tmpEquipInfo != null)
            {
                DRGameMgr.instance.EquipRelic(3, DRGameMgr.instance.relicTableData[tmpEquipInfo.m_iRelicIndex3]);
                DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>().RelicEquipSlot3.name = tmpEquipInfo.m_iRelicIndex3.ToString();
            }

            // Saving the edited equip info comes after the three slot checks, which still compare
            // against GetEquipItemInfo.
            DRDataStorageMgr.instance.SetEquipItemInfo(tmpEquipInfo);

            // When the upgraded index sits in any slot, the relic button changes to the EQUIP
            // state.
            if (tmpEquipInfo.m_iRelicIndex1 == RelicNewIndex ||tmpEquipInfo.m_iRelicIndex2 == RelicNewIndex ||tmpEquipInfo.m_iRelicIndex3 == RelicNewIndex)
            {
                DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>().StateChange(DRClickRelic.ButtonState.EQUIP);
            }

            tmpRC.renewRelicSelectSprite();
        }
        else
        {
            tmpRC.UpgradeFail();
        }

        tmpRC.ResetCollider();
    }

    /// <summary>
    /// Handles the server's advanced enchant result. The first relic item in the packet is the
    /// upgraded relic, and the packet's member and equip info are stored as sent.
    /// </summary>
    public void ON_PACKET_CG_GAME_RELIC_ADVANCED_ENCHANT_ACK(byte[] i_packet)
    {

        PACKET_CG_GAME_RELIC_ADVANCED_ENCHANT_ACK packet = new PACKET_CG_GAME_RELIC_ADVANCED_ENCHANT_ACK();
        packet = Encrypter.Deserialize<PACKET_CG_GAME_RELIC_ADVANCED_ENCHANT_ACK>(i_packet);

        //에나멜 사용
        DRPluginMgr.instance.retention("junk_upgrade");


        DRClickRelic tmpRC = DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>();
        // UpgradeSuccess is called twice on the same component, once through a fresh GetComponent
        // lookup and once through tmpRC.
        DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>().UpgradeSuccess();
        tmpRC.UpgradeSuccess();

        if (packet.m_MemberItemInfo != null)
        {
            if (packet.m_MemberItemInfo.m_RelicItems != null)
            {
                // The nested checks guard only the data update and the re-equip. The equip-info
                // save, sprite refresh and collider reset below run in every case.
                if (packet.m_MemberItemInfo.m_RelicItems[0] != null)
                {
                    if (packet.m_MemberInfo != null)
                    {
                        DRDataStorageMgr.instance.SetMemberInfo(packet.m_MemberInfo, false, false);
                    }

                    tmpRC.SetIdentifyRelicID(packet.m_MemberItemInfo.m_RelicItems[0].m_iItemIndex);

                    bool IsSearchIndex = false;

                    int iCount = 0;
                    int preEquipRelicIndex = 0;
                    if (DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems != null)
                    {
                        foreach (CS_ITEM_INFO ProfileVar in DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems)
                        {
                            // Matches owned relics by maxlv_index against the packet's relic, in
                            // the same way as the local upgrade paths.
                            if (DRGameMgr.instance.relicTableData[ProfileVar.m_iItemIndex].maxlv_index == DRGameMgr.instance.relicTableData[packet.m_MemberItemInfo.m_RelicItems[0].m_iItemIndex].maxlv_index)
                            {
                                IsSearchIndex = true;
                                if (ProfileVar.m_iItemIndex == tmpRC.RelicIndex)
                                {
                                    tmpRC.RelicIndex = packet.m_MemberItemInfo.m_RelicItems[0].m_iItemIndex;
                                }

                                //SucessUpgrade SET
                                preEquipRelicIndex = DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[iCount].m_iItemIndex;

                                // The whole stored entry is replaced by the packet's item object
                                // rather than only its index, so any other fields the server sent
                                // are kept too.
                                DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[iCount] = packet.m_MemberItemInfo.m_RelicItems[0];

                                break;
                            }
                            iCount++;
                        }
                    }

                    tmpRC.SetPreIdentifyRelicID(preEquipRelicIndex);

                    tmpRC.GetResultDesc();
                    DRMainUIStateMgr.instance.SetPanelState(DRMainUIStateMgr.PopupPanelState.RelicPanel);

                    // Unlike the local paths, the slot is unequipped before it is re-equipped, and
                    // the new index is taken from the packet's equip info.
                    if (DRGameMgr.instance.GetEquipRelic(1).Index == DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex1 && packet.m_ItemEquipInfo != null)
                    {
                        DRGameMgr.instance.UnequipRelic(1);
                        DRGameMgr.instance.EquipRelic(1, DRGameMgr.instance.relicTableData[packet.m_ItemEquipInfo.m_iRelicIndex1]);
                        DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>().RelicEquipSlot1.name = packet.m_ItemEquipInfo.m_iRelicIndex1.ToString();
                    }
                    if (DRGameMgr.instance.GetEquipRelic(2).Index == DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex2 && packet.m_ItemEquipInfo != null)
                    {
                        DRGameMgr.instance.UnequipRelic(2);
                        DRGameMgr.instance.EquipRelic(2, DRGameMgr.instance.relicTableData[packet.m_ItemEquipInfo.m_iRelicIndex2]);
                        DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>().RelicEquipSlot2.name = packet.m_ItemEquipInfo.m_iRelicIndex2.ToString();
                    }
                    if (DRGameMgr.instance.GetEquipRelic(3).Index == DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex3 && packet.m_ItemEquipInfo != null)
                    {
                        DRGameMgr.instance.UnequipRelic(3);
                        DRGameMgr.instance.EquipRelic(3, DRGameMgr.instance.relicTableData[packet.m_ItemEquipInfo.m_iRelicIndex3]);
                        DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>().RelicEquipSlot3.name = packet.m_ItemEquipInfo.m_iRelicIndex3.ToString();
                    }
                }
            }
        }

        // The packet's equip info replaces the stored one whether or not the relic branch above
        // ran.
        DRDataStorageMgr.instance.SetEquipItemInfo(packet.m_ItemEquipInfo);

        tmpRC.renewRelicSelectSprite();
        tmpRC.ResetCollider();
    }

    /// <summary>
    /// Upgrades a relic by spending drill stones. There is no random roll: it always plays the
    /// success animation and applies the upgrade.
    /// </summary>
    public void RelicUpgrade(int relicIndex)
    {
        int RelicNewIndex = relicIndex;
        Debug.Log("RelicNewIndex= " + RelicNewIndex);

        //에나멜 사용
        DRPluginMgr.instance.retention("junk_upgrade");


        DRClickRelic tmpRC = DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>();
        DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>().UpgradeSuccess();
        tmpRC.UpgradeSuccess();

        // tmpItemInfo and tmpEquipInfo are read before any edit. Both are changed below and saved
        // through SetMemberItemInfo and SetEquipItemInfo.
        CS_MEMBER_ITEM_INFO tmpItemInfo = DRDataStorageMgr.instance.GetMemberItemInfo();
        CS_ITEM_EQUIP_INFO tmpEquipInfo = DRDataStorageMgr.instance.GetEquipItemInfo();

        //name 을 넘겨주지만 data는 relicIndex -> 다음번호 index로 셋팅해서 넘겨 줌
        for (int ii = 0; ii < DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems.Length; ii++)
        {
            Debug.Log("DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[" + ii +"].m_iItemIndex " + DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[ii].m_iItemIndex);
            if (DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[ii].m_iItemIndex == RelicNewIndex)
            {
                RelicNewIndex++;
                Debug.Log("RelicNewIndex; ============" + RelicNewIndex);
            }
        }

        // Cost is upgrade_drprice from the target index's row; it is deducted through the game
        // manager and from the stored member drill stone count.
        int iUpgrade_DS = DRGameMgr.instance.relicTableData[RelicNewIndex].upgrade_drprice;
        Debug.Log("upgrade_drprice; ============" + iUpgrade_DS);

        DRGameMgr.instance.AddDrillStones(iUpgrade_DS * -1);
        CS_MEMBER_INFO tmpMemberInfo = DRDataStorageMgr.instance.GetMemberInfo();
        tmpMemberInfo.m_iDrillStone -= iUpgrade_DS;
        DRDataStorageMgr.instance.SetMemberInfo(tmpMemberInfo, false, false);

            tmpRC.SetIdentifyRelicID(RelicNewIndex);

            Debug.Log("RelicNewIndex= " + RelicNewIndex);

            bool IsSearchIndex = false;

            int iCount = 0;
            int preEquipRelicIndex = 0;
            if (DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems != null)
            {
                foreach (CS_ITEM_INFO ProfileVar in DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems)
                {
                    if (DRGameMgr.instance.relicTableData[ProfileVar.m_iItemIndex].maxlv_index == DRGameMgr.instance.relicTableData[RelicNewIndex].maxlv_index)
                    {
                        IsSearchIndex = true;
                        if (ProfileVar.m_iItemIndex == tmpRC.RelicIndex)
                        {
                            tmpRC.RelicIndex = RelicNewIndex;
                        }

                        //SucessUpgrade SET
                        preEquipRelicIndex = DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[iCount].m_iItemIndex;

                        // The index is written into both the object returned by GetMemberItemInfo
                        // and tmpItemInfo, so the later SetMemberItemInfo call stores the new
                        // value.
                        DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[iCount].m_iItemIndex = RelicNewIndex;
                        tmpItemInfo.m_RelicItems[iCount].m_iItemIndex = RelicNewIndex;

                        // Same tens-group remap as the gold path: a slot whose index / 10 equals
                        // the old index / 10 takes the new index.
                        if (tmpEquipInfo.m_iRelicIndex1 / 10 == preEquipRelicIndex / 10)
                            tmpEquipInfo.m_iRelicIndex1 = RelicNewIndex;
                        if (tmpEquipInfo.m_iRelicIndex2 / 10 == preEquipRelicIndex / 10)
                            tmpEquipInfo.m_iRelicIndex2 = RelicNewIndex;
                        if (tmpEquipInfo.m_iRelicIndex3 / 10 == preEquipRelicIndex / 10)
                            tmpEquipInfo.m_iRelicIndex3 = RelicNewIndex;
                        break;
                    }
                    iCount++;
                }
            }

            tmpRC.SetPreIdentifyRelicID(preEquipRelicIndex);
            tmpRC.GetResultDesc();

            Debug.Log("GetResultDesc()  002 ============");

            DRDataStorageMgr.instance.SetMemberItemInfo(tmpItemInfo);

            DRMainUIStateMgr.instance.SetPanelState(DRMainUIStateMgr.PopupPanelState.RelicPanel);

            // These comparisons run before SetEquipItemInfo is called, so they read whatever
            // GetEquipItemInfo returns at this point.
            if (DRGameMgr.instance.GetEquipRelic(1).Index == DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex1 && tmpEquipInfo != null)
            {
                DRGameMgr.instance.EquipRelic(1, DRGameMgr.instance.relicTableData[tmpEquipInfo.m_iRelicIndex1]);
                DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>().RelicEquipSlot1.name = tmpEquipInfo.m_iRelicIndex1.ToString();
            }
            if (DRGameMgr.instance.GetEquipRelic(2).Index == DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex2 && tmpEquipInfo != null)
            {
                DRGameMgr.instance.EquipRelic(2, DRGameMgr.instance.relicTableData[tmpEquipInfo.m_iRelicIndex2]);
                DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>().RelicEquipSlot2.name = tmpEquipInfo.m_iRelicIndex2.ToString();
            }
            if (DRGameMgr.instance.GetEquipRelic(3).Index == DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex3 && tmpEquipInfo != null)
            {
                DRGameMgr.instance.EquipRelic(3, DRGameMgr.instance.relicTableData[tmpEquipInfo.m_iRelicIndex3]);
                DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>().RelicEquipSlot3.name = tmpEquipInfo.m_iRelicIndex3.ToString();
            }

            // The button shows EQUIP when any of the three slots now holds the upgraded index.
            if (tmpEquipInfo.m_iRelicIndex1 == RelicNewIndex || tmpEquipInfo.m_iRelicIndex2 == RelicNewIndex || tmpEquipInfo.m_iRelicIndex3 == RelicNewIndex)
            {
                DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>().StateChange(DRClickRelic.ButtonState.EQUIP);
            }
            
            DRDataStorageMgr.instance.SetEquipItemInfo(tmpEquipInfo);

            tmpRC.renewRelicSelectSprite();        

        tmpRC.ResetCollider();
    }

    /// <summary>
    /// Passes the two character indexes and the pet index from the server into experienceData.
    /// </summary>
    public void ON_PACKET_CG_GAME_EXPERIENCE_ITEM_REQUEST_ACK(byte[] i_packet)
    {
        PACKET_CG_GAME_EXPERIENCE_ITEM_REQUEST_ACK Packet = new PACKET_CG_GAME_EXPERIENCE_ITEM_REQUEST_ACK();
        Packet = Encrypter.Deserialize<PACKET_CG_GAME_EXPERIENCE_ITEM_REQUEST_ACK>(i_packet);

        DRDataStorageMgr.instance.experienceData.SettingExperienceData(Packet.m_iCharacterIndex1, Packet.m_iCharacterIndex2, Packet.m_iPetIndex);
    }

    /// <summary>
    /// Replaces the stored member info after a Google Play purchase and, only while the main scene
    /// is loaded, refreshes the relic count display.
    /// </summary>
    public void ON_PACKET_CG_BILLING_BUY_ITEM_GOOGLE_ACK(byte[] i_packet)
    {
        PACKET_CG_BILLING_BUY_ITEM_GOOGLE_ACK Packet = new PACKET_CG_BILLING_BUY_ITEM_GOOGLE_ACK();
        Packet = Encrypter.Deserialize<PACKET_CG_BILLING_BUY_ITEM_GOOGLE_ACK>(i_packet);

        DRDataStorageMgr.instance.SetMemberInfo(Packet.m_MemberInfo, false, false);

        if (Application.loadedLevelName == "Main_Secne")
        {
            DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>().MainRelicCountReset();
        }
    }

    /// <summary>
    /// Same handling as the Google purchase acknowledgement, for iOS purchases.
    /// </summary>
    public void ON_PACKET_CG_BILLING_BUY_ITEM_IOS_ACK(byte[] i_packet)
    {
        PACKET_CG_BILLING_BUY_ITEM_IOS_ACK Packet = new PACKET_CG_BILLING_BUY_ITEM_IOS_ACK();
        Packet = Encrypter.Deserialize<PACKET_CG_BILLING_BUY_ITEM_IOS_ACK>(i_packet);

        DRDataStorageMgr.instance.SetMemberInfo(Packet.m_MemberInfo, false, false);

        if (Application.loadedLevelName == "Main_Secne")
        {
            DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>().MainRelicCountReset();
        }
    }

    /// <summary>
    /// Adds the gift points from the packet and turns each full 100 into one gift count. For
    /// example, 80 stored plus 45 received is 125, giving one more count and 25 points left over.
    /// </summary>
    public void ON_PACKET_CG_BILLING_BUY_AND_SEND_ITEM_GOOGLE_ACK(byte[] i_packet)
    {
        PACKET_CG_BILLING_BUY_AND_SEND_ITEM_GOOGLE_ACK Packet = new PACKET_CG_BILLING_BUY_AND_SEND_ITEM_GOOGLE_ACK();
        Packet = Encrypter.Deserialize<PACKET_CG_BILLING_BUY_AND_SEND_ITEM_GOOGLE_ACK>(i_packet);

        int iGiftPoint;
        int iGiftCount;

        iGiftPoint = DRDataStorageMgr.instance.GetMemberInfo().m_iGiftPoint;
        iGiftCount = DRDataStorageMgr.instance.GetMemberInfo().m_iGiftCount;
        iGiftPoint += Packet.m_GiftPoint;

        // Below 100 only the point total changes, and the count is left as stored.
        if (iGiftPoint >= 100)
        {
            int iTmpCount = iGiftPoint / 100;

            iGiftCount += iTmpCount;
            iGiftPoint -= iTmpCount * 100;

            // Results are written onto the object returned by GetMemberInfo; no SetMemberInfo call
            // follows.
            DRDataStorageMgr.instance.GetMemberInfo().m_iGiftPoint = iGiftPoint;
            DRDataStorageMgr.instance.GetMemberInfo().m_iGiftCount = iGiftCount;
        }
        else
        {
            DRDataStorageMgr.instance.GetMemberInfo().m_iGiftPoint = iGiftPoint;
        }
    }

    /// <summary>
    /// Same 100-points-per-gift conversion as the Google handler, for the iOS purchase and send
    /// acknowledgement.
    /// </summary>
    public void ON_PACKET_CG_BILLING_BUY_AND_SEND_ITEM_IOS_ACK(byte[] i_packet)
    {
        PACKET_CG_BILLING_BUY_AND_SEND_ITEM_IOS_ACK Packet = new PACKET_CG_BILLING_BUY_AND_SEND_ITEM_IOS_ACK();
        Packet = Encrypter.Deserialize<PACKET_CG_BILLING_BUY_AND_SEND_ITEM_IOS_ACK>(i_packet);

        int iGiftPoint;
        int iGiftCount;

        iGiftPoint = DRDataStorageMgr.instance.GetMemberInfo().m_iGiftPoint;
        iGiftCount = DRDataStorageMgr.instance.GetMemberInfo().m_iGiftCount;
        iGiftPoint += Packet.m_GiftPoint;

        if (iGiftPoint >= 100)
        {
            int iTmpCount = iGiftPoint / 100;

            iGiftCount += iTmpCount;
            iGiftPoint -= iTmpCount * 100;

            DRDataStorageMgr.instance.GetMemberInfo().m_iGiftPoint = iGiftPoint;
            DRDataStorageMgr.instance.GetMemberInfo().m_iGiftCount = iGiftCount;
        }
        else
        {
            DRDataStorageMgr.instance.GetMemberInfo().m_iGiftPoint = iGiftPoint;
        }
    }
    /// <summary>
    /// Deserializes the acknowledgement and applies nothing from it.
    /// </summary>
    public void ON_PACKET_CG_BILLING_SPOT_VIEW_COMPLETE_ACK(byte[] i_packet)
    {
        PACKET_CG_BILLING_SPOT_VIEW_COMPLETE_ACK Packet = new PACKET_CG_BILLING_SPOT_VIEW_COMPLETE_ACK();
        Packet = Encrypter.Deserialize<PACKET_CG_BILLING_SPOT_VIEW_COMPLETE_ACK>(i_packet);
    }    

	/// <summary>
	/// Sends no packet; it only turns the stored iOS review flag off.
	/// </summary>
	public void SEND_PACKET_CG_SYSTEM_REQUEST_IOS_REVIEW_FLAG_SYN()
	{
		DRDataStorageMgr.instance.SetIOSReviewOn(false);
	}

    /// <summary>
    /// Sends nothing; it sets isSendHeartbeat and reports success.
    /// </summary>
    public bool SEND_PACKET_CG_SYSTEM_HEART_BEAT_SYN()
    {
        isSendHeartbeat = true;
        return true;
    }

    /// <summary>
    /// Returns true without building or sending a packet.
    /// </summary>
    public bool SEND_PACKET_CG_SYSTEM_REQUEST_SERVER_TIME_SYN()
    {
        return true;
    }

    //Send refuse update
    public bool SEND_PACKET_CG_SYSTEM_DRILLTICKET_REFUSE_UPDATE_SYN(byte i_bRefuse)
    {
        Common.Packet.PACKET_CG_SYSTEM_DRILLTICKET_REFUSE_UPDATE_SYN Packet = new Common.Packet.PACKET_CG_SYSTEM_DRILLTICKET_REFUSE_UPDATE_SYN();
        if(Packet == null)
        {
            return false;
        }

        // Every field of the refuse update comes from stored session data plus the caller's byte;
        // the packet goes to the stored game server URL.
        Packet.m_AuthSerial = DRDataStorageMgr.instance.AuthKey;
        Packet.m_UserNo = DRDataStorageMgr.instance.UserNo;
        Packet.m_IsRefuse = i_bRefuse;
        SendPacket<Common.Packet.PACKET_CG_SYSTEM_DRILLTICKET_REFUSE_UPDATE_SYN>(Packet, DRDataStorageMgr.instance.connectGameServerURL);

        return true;
    }

    #region  TimeDiff
    /// <summary>
    /// Returns one unit of the absolute gap between two times: "y", "M", "d", "h", "m" or "s". Any
    /// other flag returns 0.
    /// </summary>
    public int TimeDiff(DateTime dt1, DateTime dt2, string flag)
    {

        // Years and months are approximated as 365 and 30 days, and Convert.ToInt32 rounds to the
        // nearest whole number. For 400 days, "y" gives 400/365 ≈ 1.10 → 1 and "M" gives 400/30 ≈
        // 13.3 → 13.
        double day = 365d;
        double month = 30d;

        TimeSpan ts1 = new TimeSpan(dt1.Ticks);
        TimeSpan ts2 = new TimeSpan(dt2.Ticks);

        // Duration makes the result the same whichever date is passed first.
        TimeSpan ts = ts1.Subtract(ts2).Duration();

        switch (flag)
        {
            case "y":
                return Convert.ToInt32(ts.Days / day);

            case "M":
                return Convert.ToInt32(ts.Days / month);

            case "d":
                return ts.Days;

            // "h", "m" and "s" return the component, not a total, so a gap of 1 day 3 hours gives
            // 3 for "h".
            case "h":
                return ts.Hours;

            case "m":
                return ts.Minutes;

            case "s":
                return ts.Seconds;

            default:
                return 0;
        }

    }
    #endregion

    /// <summary>
    /// Opens the attendance reward popup at most once per calendar day change, advancing a count
    /// that cycles from 1 to 28, and always returns true.
    /// </summary>
    public bool SEND_PACKET_CG_SYSTEM_ATTENDANCE_REWARD_SYN()
    {
        int NextAttendanceReward = 1;
        int check_1day = 0;
        DateTime loadTime;
        DateTime currentTime = DateTime.Now;
        // A stored year above 0 means a last attendance date exists. With none stored, the reward
        // is granted straight away.
        if (DRDataStorageMgr.instance.GetDateTime("y") > 0)
        {
            // The saved date is rebuilt at midnight. Saved yesterday and checked today at 10:00,
            // the gap is 1 day 10 hours, so Days is 1 and the reward proceeds; a second check on
            // the same day gives 0.
            loadTime = new DateTime(DRDataStorageMgr.instance.GetDateTime("y"), DRDataStorageMgr.instance.GetDateTime("M"), DRDataStorageMgr.instance.GetDateTime("d"));
            int diffday = TimeDiff(currentTime, loadTime, "d");
            if (diffday > 0)
            {
                check_1day = 1;
            }
        }
        else
        {
            loadTime = DateTime.Now;
            check_1day = 1;
        }

        if (check_1day == 1)
        {
            // A stored count of 28 wraps back to 1, and a count of 0 also gives 1 through the
            // initial value; otherwise the count goes up by one.
            if (DRDataStorageMgr.instance.GetAttendanceCountLoad() > 0)
            {
                if (DRDataStorageMgr.instance.GetAttendanceCountLoad() == 28)
                    NextAttendanceReward = 1;
                else
                    NextAttendanceReward = DRDataStorageMgr.instance.GetAttendanceCountLoad() + 1;
            }

            int DayNum = 1000 + NextAttendanceReward;

            // The new count is passed to both setters, then the popup is set to that day and
            // opened.
            DRDataStorageMgr.instance.SetAttendanceCount(NextAttendanceReward);
            DRDataStorageMgr.instance.SetAttendanceCountSave(NextAttendanceReward);

            DRMainUIStateMgr.instance.AttendanceRewardSystem.DailyCountSetting(NextAttendanceReward);
            DRMainUIStateMgr.instance.AttendanceRewardSystem.Open();
        }

        return true;
    }
}
