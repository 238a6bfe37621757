/*
 * Handles requests to the game server and the replies that come back. Most request methods build a
 * Common.Packet request, stamp it with the auth key and user number kept in the DRDataStorageMgr
 * singleton, and pass it to SendPacket with the stored game server URL. Several methods send
 * nothing. They change local equipment data and the relic or shop UI directly, or forward to other
 * members of the class. The acknowledgement handlers decode byte arrays with
 * Common.Util.Encrypter, write the results into DRDataStorageMgr, set currentAckEvent and chain
 * more requests. Login has to finish first, because its handler stores the auth key and user
 * number that every later request copies.
 */
using UnityEngine;

using LitJson;
using System;
using System.Security.Cryptography;

public partial class DRNetworkMgr : MonoBehaviour
{
		/// <summary>
		/// Asks the server to upgrade the ability with index i_abilID using gold. After handing the
		/// packet to SendPacket it turns off the store's button colliders, and this method does not
		/// turn them back on.
		/// </summary>
		public bool SEND_PACKET_CG_GAME_ABILITY_UPGRADE_FOR_GOLD_SYN (int i_abilID)
		{
				Common.Packet.PACKET_CG_GAME_ABILITY_UPGRADE_FOR_GOLD_SYN packet = new Common.Packet.PACKET_CG_GAME_ABILITY_UPGRADE_FOR_GOLD_SYN ();

				if (packet == null)
						return false;

				// The auth key and user number copied here are written by the login
				// acknowledgement handlers near the end of this class. A request built before
				// login carries whatever those fields held beforehand.
				packet.m_AuthSerial = DRDataStorageMgr.instance.AuthKey; //// 인증키	
				packet.m_UserNo = DRDataStorageMgr.instance.UserNo;
				packet.m_CurAbilityIndex = i_abilID;
			
				this.SendPacket<Common.Packet.PACKET_CG_GAME_ABILITY_UPGRADE_FOR_GOLD_SYN> (packet, DRDataStorageMgr.instance.connectGameServerURL);
			// This runs after SendPacket, so the store stops taking clicks once the request is
			// out. A false return from the check above skips this line and leaves the buttons
			// enabled.
			DRMainUIStateMgr.instance.BLD_Store.GetComponent<DRClickShop>().ButtonColliderEnable(false);
			return true;
		}

		/// <summary>
		/// No fill packet is built here. The method hides the drill ticket animation and asks for
		/// the server time instead, and it returns true in every case.
		/// </summary>
		public bool SEND_PACKET_CG_GAME_FILL_DRILLTICKET_SYN ()
		{
				DRMainUIStateMgr.instance.ShowDrillTicketAnim (false);
				SEND_PACKET_CG_SYSTEM_REQUEST_SERVER_TIME_SYN ();
				return true;
		}

		/// <summary>
		/// Requests a gift gacha draw. The packet carries only the auth key and user number, with
		/// no choice of gift.
		/// </summary>
		public bool SEND_PACKET_CG_GAME_GIFT_GACHYA_SYN ()
		{
				Common.Packet.PACKET_CG_GAME_GIFT_GACHYA_SYN packet = new Common.Packet.PACKET_CG_GAME_GIFT_GACHYA_SYN ();
				if (packet == null)
						return false;

				packet.m_AuthSerial = DRDataStorageMgr.instance.AuthKey; //// 인증키	
				packet.m_UserNo = DRDataStorageMgr.instance.UserNo;

				this.SendPacket<Common.Packet.PACKET_CG_GAME_GIFT_GACHYA_SYN> (packet, DRDataStorageMgr.instance.connectGameServerURL);
				return true;
		}

		/// <summary>
		/// Requests relic identification with just the auth key and user number in the packet.
		/// </summary>
		public bool SEND_PACKET_CG_GAME_RELIC_IDENTIFY_SYN()
		{
			Common.Packet.PACKET_CG_GAME_RELIC_IDENTIFY_SYN packet = new Common.Packet.PACKET_CG_GAME_RELIC_IDENTIFY_SYN();
			if (packet == null)
				return false;

			packet.m_AuthSerial = DRDataStorageMgr.instance.AuthKey; //// 인증키	
			packet.m_UserNo = DRDataStorageMgr.instance.UserNo;

			this.SendPacket<Common.Packet.PACKET_CG_GAME_RELIC_IDENTIFY_SYN>(packet, DRDataStorageMgr.instance.connectGameServerURL);
			return true;
		}

		/// <summary>
		/// Equips the relic keyed i_itemIndex into slot i_slot (1 to 3) on the client only,
		/// updating the relic panel and the stored equip info without calling SendPacket. It
		/// returns false when the relic panel is missing, the key is absent from relicTableData, or
		/// the slot is zero or negative. A slot above 3 matches no branch, yet it still saves the
		/// equip info, switches the panel to EQUIP and returns true.
		/// </summary>
		public bool SEND_PACKET_CG_GAME_RELIC_EQUIP_SYN(int i_itemIndex, int i_slot)
		{
				// The loading circle is hidden before the guard, so it also goes away on the early
				// false return.
				DRMainUIControl.instance.OffLoadingCircle ();
				// Fetched once up front. Each slot branch writes the new relic index both through
				// a fresh GetEquipItemInfo call and into this local, and SetEquipItemInfo saves
				// the local after the branch.
				Common.Packet.CS_ITEM_EQUIP_INFO equipInfo = DRDataStorageMgr.instance.GetEquipItemInfo ();
				GameObject RelicStatePanel = DRMainUIStateMgr.instance.BLD_Relic;
				int relicIndex = i_itemIndex;
				int slotIndex = i_slot;

				if (RelicStatePanel == null || DRGameMgr.instance.relicTableData.ContainsKey(relicIndex) == false || slotIndex <= 0) {

						return false;
				}
				Debug.Log("slotIndex==" + slotIndex);
				if (slotIndex == 1) {	// 1번째 슬롯에 장착할 때
						// Renames the slot object to the relic key, so key 7 gives it the name
						// "7". The unequip method later resets the name to "Btn_Relic_1".
						RelicStatePanel.GetComponent<DRClickRelic> ().RelicEquipSlot1.name = relicIndex.ToString();
						// Turning the empty child off and the equipped child on is what makes the
						// slot look occupied; unequip reverses both.
						RelicStatePanel.GetComponent<DRClickRelic> ().RelicEquipSlot1.transform.FindChild ("Btn_Relic_Empty").gameObject.SetActive (false);
						RelicStatePanel.GetComponent<DRClickRelic> ().RelicEquipSlot1.transform.FindChild ("Btn_Relic_Eqip").gameObject.SetActive (true);
						if(DRDataStorageMgr.instance.GetEquipItemInfo()!=null)
						{
								RelicStatePanel.GetComponent<DRClickRelic> ().RelicEquipSlot1.transform.FindChild ("Btn_Relic_Eqip").FindChild ("Btn_Relic_01").GetComponent<UISprite> ().spriteName = DRGameMgr.instance.relicTableData [relicIndex].relic_iconRSC; 
								Debug.Log("001DRGameMgr.instance.relicTableData[" + relicIndex + "].relic_iconRSC==" + DRGameMgr.instance.relicTableData[relicIndex].relic_iconRSC);
								// Searches IndexRefer for the list position whose value equals the
								// relic key and passes that position, not the key, to SetID. With
								// IndexRefer [4, 7, 9] and relicIndex 7, the loop stops at i = 1
								// and calls SetID(1). With no match, SetID is never called and the
								// slot keeps its earlier ID.
								for (int i = 0; i < RelicStatePanel.GetComponent<DRClickRelic>().IndexRefer.Count; i++)
								{
									if (RelicStatePanel.GetComponent<DRClickRelic>().IndexRefer[i] == relicIndex)
									{
										RelicStatePanel.GetComponent<DRClickRelic>().RelicEquipSlot1.GetComponent<DRShowRelicList>().SetID(i);
										break;
									}

								}
		
						}

						Debug.Log("001DRGameMgr.instance.relicTableData[" + relicIndex + "].Index==" + DRGameMgr.instance.relicTableData[relicIndex].Index); 
						RelicStatePanel.GetComponent<DRClickRelic> ().RelicEquipSlot1.collider.enabled = true; // <-그래야 해제 시 리스트에서 슬롯이미지가 안나옴
						// The stored value is the table entry's Index field, not the dictionary
						// key relicIndex, so the two should not be treated as interchangeable when
						// m_iRelicIndex1 is read back.
						DRDataStorageMgr.instance.GetEquipItemInfo ().m_iRelicIndex1 = DRGameMgr.instance.relicTableData [relicIndex].Index; // 착용
						equipInfo.m_iRelicIndex1 = DRGameMgr.instance.relicTableData [relicIndex].Index;
				} else if (slotIndex == 2) { // 2번째 슬롯에 장착할 때
						// Same steps as slot 1, applied to RelicEquipSlot2 and m_iRelicIndex2.
						RelicStatePanel.GetComponent<DRClickRelic> ().RelicEquipSlot2.name = relicIndex.ToString();
						RelicStatePanel.GetComponent<DRClickRelic> ().RelicEquipSlot2.transform.FindChild ("Btn_Relic_Empty").gameObject.SetActive (false);
						RelicStatePanel.GetComponent<DRClickRelic> ().RelicEquipSlot2.transform.FindChild ("Btn_Relic_Eqip").gameObject.SetActive (true);
						if(DRDataStorageMgr.instance.GetEquipItemInfo()!=null)
						{
								Debug.Log("002DRGameMgr.instance.relicTableData[" + relicIndex + "].relic_iconRSC==" + DRGameMgr.instance.relicTableData[relicIndex].relic_iconRSC);
								RelicStatePanel.GetComponent<DRClickRelic> ().RelicEquipSlot2.transform.FindChild ("Btn_Relic_Eqip").FindChild ("Btn_Relic_01").GetComponent<UISprite> ().spriteName = DRGameMgr.instance.relicTableData [relicIndex].relic_iconRSC;
								
								for (int i = 0; i < RelicStatePanel.GetComponent<DRClickRelic>().IndexRefer.Count; i++)
								{
									if (RelicStatePanel.GetComponent<DRClickRelic>().IndexRefer[i] == relicIndex)
									{
										RelicStatePanel.GetComponent<DRClickRelic>().RelicEquipSlot2.GetComponent<DRShowRelicList>().SetID(i);
										break;
									}
									
								}
						}
						
						RelicStatePanel.GetComponent<DRClickRelic> ().RelicEquipSlot2.collider.enabled = true;
						Debug.Log("002DRGameMgr.instance.relicTableData[" + relicIndex + "].Index==" + DRGameMgr.instance.relicTableData[relicIndex].Index); 
						DRDataStorageMgr.instance.GetEquipItemInfo ().m_iRelicIndex2 = DRGameMgr.instance.relicTableData [relicIndex].Index;
						equipInfo.m_iRelicIndex2 = DRGameMgr.instance.relicTableData [relicIndex].Index;
				} else if (slotIndex == 3) { // 3번째 슬롯에 장착할 때
						// Same steps as slot 1, applied to RelicEquipSlot3 and m_iRelicIndex3.
						RelicStatePanel.GetComponent<DRClickRelic> ().RelicEquipSlot3.name = relicIndex.ToString();
						RelicStatePanel.GetComponent<DRClickRelic> ().RelicEquipSlot3.transform.FindChild ("Btn_Relic_Empty").gameObject.SetActive (false);
						RelicStatePanel.GetComponent<DRClickRelic> ().RelicEquipSlot3.transform.FindChild ("Btn_Relic_Eqip").gameObject.SetActive (true);
					if(DRDataStorageMgr.instance.GetEquipItemInfo()!=null){
						Debug.Log("003DRGameMgr.instance.relicTableData[" + relicIndex + "].relic_iconRSC==" + DRGameMgr.instance.relicTableData[relicIndex].relic_iconRSC);
						RelicStatePanel.GetComponent<DRClickRelic> ().RelicEquipSlot3.transform.FindChild ("Btn_Relic_Eqip").FindChild ("Btn_Relic_01").GetComponent<UISprite> ().spriteName = DRGameMgr.instance.relicTableData [relicIndex].relic_iconRSC;
						for (int i = 0; i < RelicStatePanel.GetComponent<DRClickRelic>().IndexRefer.Count; i++)
						{
							if (RelicStatePanel.GetComponent<DRClickRelic>().IndexRefer[i] == relicIndex)
							{
								RelicStatePanel.GetComponent<DRClickRelic>().RelicEquipSlot3.GetComponent<DRShowRelicList>().SetID(i);
								break;
							}
							
						}
						}
						
						RelicStatePanel.GetComponent<DRClickRelic> ().RelicEquipSlot3.collider.enabled = true;
						Debug.Log("003DRGameMgr.instance.relicTableData[" + relicIndex + "].Index==" + DRGameMgr.instance.relicTableData[relicIndex].Index); 
						DRDataStorageMgr.instance.GetEquipItemInfo ().m_iRelicIndex3 = DRGameMgr.instance.relicTableData [relicIndex].Index;
						equipInfo.m_iRelicIndex3 = DRGameMgr.instance.relicTableData [relicIndex].Index;
				}
			// The save happens after the slot branch, so stored equip data already reflects the
			// new slot contents when the panel switches to EQUIP.
			DRDataStorageMgr.instance.SetEquipItemInfo(equipInfo);
			RelicStatePanel.GetComponent<DRClickRelic> ().StateChange (DRClickRelic.ButtonState.EQUIP);
			return true;
		}

		/// <summary>
		/// Unequips the relic in slot i_slot on the client without sending a packet. It asks
		/// DRGameMgr to unequip, resets the slot's UI to empty, and moves the panel into the CHECK
		/// state for the removed relic. It returns false for a missing panel, a missing
		/// DRClickRelic component, or a slot of zero or less.
		/// </summary>
		public bool SEND_PACKET_CG_GAME_RELIC_UNEQUIP_SYN(int i_slot)
		{
				DRMainUIControl.instance.OffLoadingCircle ();
				GameObject RelicStatePanel = DRMainUIStateMgr.instance.BLD_Relic;
				int slotIndex = i_slot;
				if (RelicStatePanel == null || slotIndex<=0)
						return false;
				DRClickRelic comp = RelicStatePanel.GetComponent<DRClickRelic> ();
				if (comp == null)
						return false;
				// The equipped relic index is read before DRGameMgr.UnequipRelic runs, so it
				// reflects the slot as it was before that call. A slot above 3 leaves it at 0, and
				// 0 is what the CHECK state receives.
				int tempRelicIndex = 0;
				if (slotIndex == 1)
				tempRelicIndex = DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex1;
				else if (slotIndex == 2)
						tempRelicIndex = DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex2;
				else if (slotIndex == 3)
						tempRelicIndex = DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex3;
				
				Debug.Log ("tempRelicIndex==" + tempRelicIndex);
				// This is called for any positive slot, including values above 3 that match no UI
				// branch below.
				DRGameMgr.instance.UnequipRelic (slotIndex);
		
				// 장착해제했으면, 슬롯을 보이지 않게 한다.
				if (slotIndex == 1) {
						// Turning off the collider stops the empty slot from being tapped.
						// Renaming it to "Btn_Relic_1" restores the name that the equip method
						// replaced with the relic key.
						comp.RelicEquipSlot1.collider.enabled = false;
						comp.RelicEquipSlot1.name = "Btn_Relic_" + 1;
						comp.RelicEquipSlot1.transform.FindChild ("Btn_Relic_Empty").gameObject.SetActive (true);
						comp.RelicEquipSlot1.transform.FindChild ("Btn_Relic_Eqip").gameObject.SetActive (false);
				} else if (slotIndex == 2) {
						comp.RelicEquipSlot2.collider.enabled = false;
						comp.RelicEquipSlot2.name = "Btn_Relic_" + 2;
						comp.RelicEquipSlot2.transform.FindChild ("Btn_Relic_Empty").gameObject.SetActive (true);
						comp.RelicEquipSlot2.transform.FindChild ("Btn_Relic_Eqip").gameObject.SetActive (false);
				} else if (slotIndex == 3) {
						comp.RelicEquipSlot3.collider.enabled = false;
						comp.RelicEquipSlot3.name = "Btn_Relic_" + 3;
						comp.RelicEquipSlot3.transform.FindChild ("Btn_Relic_Empty").gameObject.SetActive (true);
						comp.RelicEquipSlot3.transform.FindChild ("Btn_Relic_Eqip").gameObject.SetActive (false);
				}
				// Shows the removed relic, by its stored index, in the CHECK state. It then turns
				// the equip button's collider back on so the relic can be equipped again.
				comp.StateChangeTemp(DRClickRelic.ButtonState.CHECK,tempRelicIndex);
				comp.Btn_Equip.collider.enabled = true;
				return true;
		}

		/// <summary>
		/// Marks relic slot 2 or 3 as unlocked on the client by setting its flag to 1, both in the
		/// stored equip info and on the relic panel; no packet is sent. Any other slot value
		/// changes nothing but still re-saves the equip info and returns true.
		/// </summary>
		public bool SEND_PACKET_CG_GAME_RELIC_SLOT_UNLOCK_SYN(int i_slot,Common.eGoodsType i_type)
		{
				Common.Packet.CS_ITEM_EQUIP_INFO equipInfo = DRDataStorageMgr.instance.GetEquipItemInfo ();

				switch (i_slot) {
				case 2://2번 슬롯 개방
						DRDataStorageMgr.instance.GetEquipItemInfo ().m_bIsUnlockRelic2 = 1;		
						equipInfo.m_bIsUnlockRelic2 = 1;
						DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>().UnlockSlot(2);

						break;
				case 3://3번 슬롯 개방
						DRDataStorageMgr.instance.GetEquipItemInfo ().m_bIsUnlockRelic3 = 1;
						equipInfo.m_bIsUnlockRelic3 = 1;
						DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>().UnlockSlot(3);

						break;
				}
				// The save sits after the switch, so it runs once for both handled slots and also
				// for unmatched slot values.
				DRDataStorageMgr.instance.SetEquipItemInfo (equipInfo);
				

		
				return true;
		}

		/// <summary>
		/// Requests the previous ranking reward. Unlike most requests it also sends the user's
		/// level from the stored member info, so member info must already be loaded.
		/// </summary>
		public bool SEND_PACKET_CG_GAME_LAST_RANKING_REWARD_SYN ()
		{
				Common.Packet.PACKET_CG_GAME_LAST_RANKING_REWARD_SYN packet = new Common.Packet.PACKET_CG_GAME_LAST_RANKING_REWARD_SYN ();
		
				if (packet == null)
						return false;
				packet.m_AuthSerial = DRDataStorageMgr.instance.AuthKey; //// 인증키	
				packet.m_UserNo = DRDataStorageMgr.instance.UserNo;
				packet.m_UserLevel = DRDataStorageMgr.instance.GetMemberInfo ().m_UserLevel;
				this.SendPacket<Common.Packet.PACKET_CG_GAME_LAST_RANKING_REWARD_SYN> (packet, DRDataStorageMgr.instance.connectGameServerURL);
				return true;
		}
		/// <summary>
		/// Requests the reward for the event lottery entry lotteryindex.
		/// </summary>
		public bool SEND_PACKET_CG_GAME_EVENT_GACHYA_REWARD_SYN (int lotteryindex)
		{
				Common.Packet.PACKET_CG_GAME_EVENT_GACHYA_REWARD_SYN packet = new Common.Packet.PACKET_CG_GAME_EVENT_GACHYA_REWARD_SYN ();
				if (packet == null)
						return false;
				packet.m_AuthSerial = DRDataStorageMgr.instance.AuthKey; //// 인증키	
				packet.m_UserNo = DRDataStorageMgr.instance.UserNo;
				packet.m_EventLotteryIndex = lotteryindex;
				this.SendPacket<Common.Packet.PACKET_CG_GAME_EVENT_GACHYA_REWARD_SYN> (packet, DRDataStorageMgr.instance.connectGameServerURL);
				return true;
		}
		/// <summary>
		/// Requests the remaining ticket count for the event eventindex.
		/// </summary>
		public bool SEND_PACKET_CG_GAME_REQUEST_EVENT_TICKET_COUNT_SYN (int eventindex)
		{
				Common.Packet.PACKET_CG_GAME_REQUEST_EVENT_TICKET_COUNT_SYN packet = new Common.Packet.PACKET_CG_GAME_REQUEST_EVENT_TICKET_COUNT_SYN ();
				if (packet == null)
						return false;
				packet.m_AuthSerial = DRDataStorageMgr.instance.AuthKey; //// 인증키	
				packet.m_UserNo = DRDataStorageMgr.instance.UserNo;
				packet.m_iEventNo = eventindex;
		// Resets currentAckEvent to None before sending, so a value left by an earlier
		// acknowledgement does not stay set while this request is outstanding.
		currentAckEvent = DRNetworkMgr.Packet_Ack_Event.None;
				this.SendPacket<Common.Packet.PACKET_CG_GAME_REQUEST_EVENT_TICKET_COUNT_SYN> (packet, DRDataStorageMgr.instance.connectGameServerURL);
				return true;
		}

		//########################상급유물감정#########################
		public bool SEND_PACKET_CG_GAME_RELIC_ADVANCED_IDENTIFY_SYN()
		{
			// Advanced identification hands off entirely to gameEquip and returns true whatever
			// that call does; no packet is built here.
			gameEquip();
			return true;
		}

		public bool SEND_PACKET_CG_GAME_RELIC_ENCHANT_SYN(int relicIndex)
		{
			// Both enchant methods forward the relic index to a routine in this class,
			// RelicUpgradeGold here and RelicUpgrade for the advanced version. Neither builds a
			// packet itself, and both always return true.
			RelicUpgradeGold(relicIndex);
			return true;
		}

		public bool SEND_PACKET_CG_GAME_RELIC_ADVANCED_ENCHANT_SYN(int relicIndex)
		{
			RelicUpgrade(relicIndex);
			return true;
		}

		public bool SEND_PACKET_CG_GAME_EXPERIENCE_ITEM_REQUEST_SYN ()
		{
			// Requests the experience item with only the auth key and user number.
			Common.Packet.PACKET_CG_GAME_EXPERIENCE_ITEM_REQUEST_SYN packet = new Common.Packet.PACKET_CG_GAME_EXPERIENCE_ITEM_REQUEST_SYN ();
			
			if (packet == null)
				return false;
			packet.m_AuthSerial = DRDataStorageMgr.instance.AuthKey; //// 인증키	
			packet.m_UserNo = DRDataStorageMgr.instance.UserNo;
			this.SendPacket<Common.Packet.PACKET_CG_GAME_EXPERIENCE_ITEM_REQUEST_SYN> (packet, DRDataStorageMgr.instance.connectGameServerURL);
			return true;
		}

		public bool SEND_PACKET_CG_COMMUNITY_REQUEST_TAG_PLAY_HISTORY_SYN()
		{
			// Requests the tag play history using the same two identifying fields as the other
			// plain requests.
			Common.Packet.PACKET_CG_COMMUNITY_REQUEST_TAG_PLAY_HISTORY_SYN packet = new Common.Packet.PACKET_CG_COMMUNITY_REQUEST_TAG_PLAY_HISTORY_SYN();

			if (packet == null)
				return false;

			packet.m_AuthSerial = DRDataStorageMgr.instance.AuthKey; //// 인증키	
			packet.m_UserNo = DRDataStorageMgr.instance.UserNo;
			this.SendPacket<Common.Packet.PACKET_CG_COMMUNITY_REQUEST_TAG_PLAY_HISTORY_SYN>(packet, DRDataStorageMgr.instance.connectGameServerURL);
			return true;
		}

		public bool SEND_PACKET_CG_BILLING_BUY_ITEM_GOOGLE_SYN(string Signature  , string originJson)
		{
            // Sends a Google Play purchase to the server. Signature and originJson go into the
            // packet unchanged, and they must stay byte-for-byte as returned by the store, because
            // Google's signature is computed over the original purchase JSON.
            Common.Packet.PACKET_CG_BILLING_BUY_ITEM_GOOGLE_SYN packet = new Common.Packet.PACKET_CG_BILLING_BUY_ITEM_GOOGLE_SYN();

            if (packet == null) {
                return false;
            }

            packet.m_AuthSerial = DRDataStorageMgr.instance.AuthKey; //// 인증키	
            packet.m_UserNo = DRDataStorageMgr.instance.UserNo;
            
            Debug.Log("UserNO = " + packet.m_UserNo);
            
            packet.m_Signature = Signature;

            packet.m_PurchaseData = originJson;

            this.SendPacket<Common.Packet.PACKET_CG_BILLING_BUY_ITEM_GOOGLE_SYN>(packet, DRDataStorageMgr.instance.connectGameServerURL);
			return true;
		}
    public bool SEND_PACKET_CG_BILLING_BUY_ITEM_IOS_SYN(string Receipt)
    {
        // The iOS counterpart of the purchase request: the whole receipt string goes into
        // m_Receipt untouched.
        Common.Packet.PACKET_CG_BILLING_BUY_ITEM_IOS_SYN packet = new Common.Packet.PACKET_CG_BILLING_BUY_ITEM_IOS_SYN();

        if (packet == null) {
            return false;
        }

        packet.m_AuthSerial = DRDataStorageMgr.instance.AuthKey; //// 인증키	
        packet.m_UserNo = DRDataStorageMgr.instance.UserNo;
        packet.m_Receipt = Receipt;
        this.SendPacket<Common.Packet.PACKET_CG_BILLING_BUY_ITEM_IOS_SYN>(packet, DRDataStorageMgr.instance.connectGameServerURL);

        return true;
    }


	public bool SEND_PACKET_CG_BILLING_BUY_AND_SEND_ITEM_GOOGLE_SYN(long TargetUserNo, string Signature, string originJson)
	{
        // A gift purchase on Google Play: the same signature and purchase data as a plain
        // purchase, plus the recipient's user number in m_ToUserNo.
        Common.Packet.PACKET_CG_BILLING_BUY_AND_SEND_ITEM_GOOGLE_SYN packet = new Common.Packet.PACKET_CG_BILLING_BUY_AND_SEND_ITEM_GOOGLE_SYN();

        if (packet == null) {
            return false;
        }

        packet.m_AuthSerial = DRDataStorageMgr.instance.AuthKey; //// 인증키	
        packet.m_UserNo = DRDataStorageMgr.instance.UserNo;

        packet.m_Signature = Signature;
        packet.m_PurchaseData = originJson;

        packet.m_ToUserNo = TargetUserNo;

        this.SendPacket<Common.Packet.PACKET_CG_BILLING_BUY_AND_SEND_ITEM_GOOGLE_SYN>(packet, DRDataStorageMgr.instance.connectGameServerURL);
		return true;
	}

    public bool SEND_PACKET_CG_BILLING_BUY_AND_SEND_ITEM_IOS_SYN(long TargetUserNo, string Receipt)
    {
        // A gift purchase on iOS: the receipt plus the recipient's user number.
        Common.Packet.PACKET_CG_BILLING_BUY_AND_SEND_ITEM_IOS_SYN packet = new Common.Packet.PACKET_CG_BILLING_BUY_AND_SEND_ITEM_IOS_SYN();

        if (packet == null) {
            return false;
        }

        packet.m_AuthSerial = DRDataStorageMgr.instance.AuthKey; //// 인증키	
        packet.m_UserNo = DRDataStorageMgr.instance.UserNo;

        packet.m_Receipt = Receipt;
        packet.m_ToUserNo = TargetUserNo;

        this.SendPacket<Common.Packet.PACKET_CG_BILLING_BUY_AND_SEND_ITEM_IOS_SYN>(packet, DRDataStorageMgr.instance.connectGameServerURL);
    return true;
}

		public bool SEND_PACKET_CG_BILLING_SPOT_VIEW_COMPLETE_SYN(int index)
		{
				// Reports that the spot billing offer with this index was viewed.
				Common.Packet.PACKET_CG_BILLING_SPOT_VIEW_COMPLETE_SYN packet = new Common.Packet.PACKET_CG_BILLING_SPOT_VIEW_COMPLETE_SYN ();

				if (packet == null)
						return false;


				packet.m_AuthSerial = DRDataStorageMgr.instance.AuthKey; //// 인증키	
				packet.m_UserNo = DRDataStorageMgr.instance.UserNo;
				packet.m_SpotBillingIndex = index;

				this.SendPacket<Common.Packet.PACKET_CG_BILLING_SPOT_VIEW_COMPLETE_SYN>(packet, DRDataStorageMgr.instance.connectGameServerURL);
				return true;

		}


		public bool SEND_PACKET_CG_GAME_START_GAME_SYN()
		{
			// Starts a run. The character and pet come from the stored equip info, and the booster
			// effect and level from the stored member info, so both must be loaded first; the
			// login handlers do this.
			Common.Packet.PACKET_CG_GAME_START_GAME_SYN packet = new Common.Packet.PACKET_CG_GAME_START_GAME_SYN();
			if (packet == null)
				return false;

			packet.m_AuthSerial = DRDataStorageMgr.instance.AuthKey; //// 인증키	
			packet.m_UserNo = DRDataStorageMgr.instance.UserNo;
			packet.m_iCharacterIndex = DRDataStorageMgr.instance.GetEquipItemInfo().m_iCharIndex;
			packet.m_iPetIndex = DRDataStorageMgr.instance.GetEquipItemInfo().m_iPetIndex;
			packet.m_iBoosterEffect = DRDataStorageMgr.instance.GetMemberInfo().m_iBooster_Effect;
			packet.m_Level = DRDataStorageMgr.instance.GetMemberInfo().m_UserLevel;
			// The destination user number is found from the tag play friend's platform ID through
			// GetFakeFriendUserNo, and the friend's character index is sent with it.
			packet.m_DestUserNo = DRDataStorageMgr.instance.GetFakeFriendUserNo(DRDataStorageMgr.instance.GetTagPlayFriendPlatformID());
			packet.m_iFriendCharacterIndex = DRDataStorageMgr.instance.GetFriendCharacterIndex();

			this.SendPacket<Common.Packet.PACKET_CG_GAME_START_GAME_SYN>(packet, DRDataStorageMgr.instance.connectGameServerURL);
			return true;
		}

		public bool SEND_PACKET_CG_GAME_PET_BUY_SYN(int i_summonIndex)
		{
			// Buys a pet identified by its summon index.
			Common.Packet.PACKET_CG_GAME_PET_BUY_SYN packet = new Common.Packet.PACKET_CG_GAME_PET_BUY_SYN();
			if (packet == null)
				return false;

			packet.m_AuthSerial = DRDataStorageMgr.instance.AuthKey; //// 인증키	
			packet.m_UserNo = DRDataStorageMgr.instance.UserNo;
			packet.m_iSummonIndex = i_summonIndex;

			this.SendPacket<Common.Packet.PACKET_CG_GAME_PET_BUY_SYN>(packet, DRDataStorageMgr.instance.connectGameServerURL);
			return true;
		}

		public bool SEND_PACKET_CG_GAME_PET_EQUIP_SYN(int i_petIndex)
		{
			// Equips the pet with the given index.
			Common.Packet.PACKET_CG_GAME_PET_EQUIP_SYN packet = new Common.Packet.PACKET_CG_GAME_PET_EQUIP_SYN();
			if (packet == null)
				return false;

			packet.m_AuthSerial = DRDataStorageMgr.instance.AuthKey; //// 인증키	
			packet.m_UserNo = DRDataStorageMgr.instance.UserNo;
			packet.m_iPetIndex = i_petIndex;

			this.SendPacket<Common.Packet.PACKET_CG_GAME_PET_EQUIP_SYN>(packet, DRDataStorageMgr.instance.connectGameServerURL);
			return true;
		}

		public bool SEND_PACKET_CG_GAME_PET_UPGRADE_SYN(int i_petIndex)
		{
			// Upgrades the pet with the given index.
			Common.Packet.PACKET_CG_GAME_PET_UPGRADE_SYN packet = new Common.Packet.PACKET_CG_GAME_PET_UPGRADE_SYN();
			if (packet == null)
				return false;

			packet.m_AuthSerial = DRDataStorageMgr.instance.AuthKey; //// 인증키	
			packet.m_UserNo = DRDataStorageMgr.instance.UserNo;
			packet.m_iPetIndex = i_petIndex;

			this.SendPacket<Common.Packet.PACKET_CG_GAME_PET_UPGRADE_SYN>(packet, DRDataStorageMgr.instance.connectGameServerURL);
			return true;
		}

		public bool SEND_PACKET_CG_GAME_CHARACTER_BUY_SYN(int i_charID, Common.eGoodsType i_type)
		{
			// Character purchase forwards both the id and the goods type to GAME_CHARACTER_BUY and
			// always returns true.
			GAME_CHARACTER_BUY(i_charID, i_type);
			return true;
		}

		public bool SEND_PACKET_CG_GAME_CHARACTER_UPGRADE_SYN(int i_charIndex)
		{
			// Upgrades the character with the given index.
			Common.Packet.PACKET_CG_GAME_CHARACTER_UPGRADE_SYN packet = new Common.Packet.PACKET_CG_GAME_CHARACTER_UPGRADE_SYN();
			if (packet == null)
				return false;

			packet.m_AuthSerial = DRDataStorageMgr.instance.AuthKey; //// 인증키	
			packet.m_UserNo = DRDataStorageMgr.instance.UserNo;
			packet.m_iCharacterIndex = i_charIndex;

			this.SendPacket<Common.Packet.PACKET_CG_GAME_CHARACTER_UPGRADE_SYN>(packet, DRDataStorageMgr.instance.connectGameServerURL);
			return true;
		}

		public bool SEND_PACKET_CG_GAME_BOOSTER_BUY_SYN(int i_itemIndex)
		{
			// Buys a booster item, then turns off the store buttons in the same way as the ability
			// upgrade.
			Common.Packet.PACKET_CG_GAME_BOOSTER_BUY_SYN packet = new Common.Packet.PACKET_CG_GAME_BOOSTER_BUY_SYN();
			if (packet == null)
				return false;

			packet.m_AuthSerial = DRDataStorageMgr.instance.AuthKey; //// 인증키	
			packet.m_UserNo = DRDataStorageMgr.instance.UserNo;
			packet.m_iItemIndex = i_itemIndex;

			this.SendPacket<Common.Packet.PACKET_CG_GAME_BOOSTER_BUY_SYN>(packet, DRDataStorageMgr.instance.connectGameServerURL);
			DRMainUIStateMgr.instance.BLD_Store.GetComponent<DRClickShop>().ButtonColliderEnable(false);
			return true;
		}

		public bool SEND_PACKET_CG_GAME_BOOSTER_EFFECT_BUY_SYN(int i_itemIndex, Common.eGoodsType i_type)
		{
			// Buys a booster effect. The goods type travels in m_GoodsType next to the item index,
			// and the store buttons are turned off afterwards.
			Common.Packet.PACKET_CG_GAME_BOOSTER_EFFECT_BUY_SYN packet = new Common.Packet.PACKET_CG_GAME_BOOSTER_EFFECT_BUY_SYN();
			if (packet == null)
				return false;

			packet.m_AuthSerial = DRDataStorageMgr.instance.AuthKey; //// 인증키	
			packet.m_UserNo = DRDataStorageMgr.instance.UserNo;
			packet.m_GoodsType = i_type;
			packet.m_iItemIndex = i_itemIndex;

			this.SendPacket<Common.Packet.PACKET_CG_GAME_BOOSTER_EFFECT_BUY_SYN>(packet, DRDataStorageMgr.instance.connectGameServerURL);
			DRMainUIStateMgr.instance.BLD_Store.GetComponent<DRClickShop>().ButtonColliderEnable(false);
			return true;
		}

		public bool SEND_PACKET_CG_GAME_BOOSTER_UNEQUIP_SYN(int i_itemIndex, int i_slot)
		{
			// Unequips a booster slot. The packet carries the slot number but no item index.
			Common.Packet.PACKET_CG_GAME_BOOSTER_UNEQUIP_SYN packet = new Common.Packet.PACKET_CG_GAME_BOOSTER_UNEQUIP_SYN();
			if (packet == null)
				return false;

			packet.m_AuthSerial = DRDataStorageMgr.instance.AuthKey; //// 인증키	
			packet.m_UserNo = DRDataStorageMgr.instance.UserNo;
			// The byte cast keeps only the low 8 bits, so slots must stay within 0 to 255; a slot
			// of 257 would be sent as 1.
			packet.m_SlotIndex = (byte)i_slot;

			this.SendPacket<Common.Packet.PACKET_CG_GAME_BOOSTER_UNEQUIP_SYN>(packet, DRDataStorageMgr.instance.connectGameServerURL);
			DRMainUIStateMgr.instance.BLD_Store.GetComponent<DRClickShop>().ButtonColliderEnable(false);
			return true;
		}

		public bool SEND_PACKET_CG_GAME_BUY_GOLD_FOR_DRILLSTONE_SYN(int i_bankIndex)
		{
			// Exchanges drillstone for gold using the chosen bank entry.
			Common.Packet.PACKET_CG_GAME_BUY_GOLD_FOR_DRILLSTONE_SYN packet = new Common.Packet.PACKET_CG_GAME_BUY_GOLD_FOR_DRILLSTONE_SYN();
			if (packet == null)
				return false;

			packet.m_AuthSerial = DRDataStorageMgr.instance.AuthKey; //// 인증키	
			packet.m_UserNo = DRDataStorageMgr.instance.UserNo;
			packet.m_BankIndex = i_bankIndex;

			this.SendPacket<Common.Packet.PACKET_CG_GAME_BUY_GOLD_FOR_DRILLSTONE_SYN>(packet, DRDataStorageMgr.instance.connectGameServerURL);
			return true;
		}

		public bool SEND_PACKET_CG_GAME_BUY_DRILL_TICKET_FOR_DRILLSTONE_SYN(int i_bankIndex)
		{
			// Exchanges drillstone for drill tickets using the chosen bank entry.
			Common.Packet.PACKET_CG_GAME_BUY_DRILL_TICKET_FOR_DRILLSTONE_SYN packet = new Common.Packet.PACKET_CG_GAME_BUY_DRILL_TICKET_FOR_DRILLSTONE_SYN();
			if (packet == null)
				return false;

			packet.m_AuthSerial = DRDataStorageMgr.instance.AuthKey; //// 인증키	
			packet.m_UserNo = DRDataStorageMgr.instance.UserNo;
			packet.m_BankIndex = i_bankIndex;

			this.SendPacket<Common.Packet.PACKET_CG_GAME_BUY_DRILL_TICKET_FOR_DRILLSTONE_SYN>(packet, DRDataStorageMgr.instance.connectGameServerURL);
			return true;
		}

		public bool SEND_PACKET_CG_GAME_DIRECT_PURCHASE_INFO_LOAD_SYN()
		{
			// Loads direct purchase info. Both login acknowledgements call this automatically.
			Common.Packet.PACKET_CG_GAME_DIRECT_PURCHASE_INFO_LOAD_SYN packet = new Common.Packet.PACKET_CG_GAME_DIRECT_PURCHASE_INFO_LOAD_SYN();
			if (packet == null)
				return false;

			packet.m_AuthSerial = DRDataStorageMgr.instance.AuthKey; //// 인증키	
			packet.m_UserNo = DRDataStorageMgr.instance.UserNo;

			this.SendPacket<Common.Packet.PACKET_CG_GAME_DIRECT_PURCHASE_INFO_LOAD_SYN>(packet, DRDataStorageMgr.instance.connectGameServerURL);
			return true;
		}

		public void EffectItem()
		{
			// Picks a random booster effect item on the client and applies it to member info,
			// booster effect storage and the shop UI; no request is sent.
			System.Collections.Generic.List<int> effectItems = new System.Collections.Generic.List<int>();
			// Collects the index of every item table entry whose get type is
			// DRITEM_GETTYPE_GEFFECT, in the dictionary's enumeration order.
			foreach (DRItemData item in DRGameMgr.instance.itemTableData.Values)
			{
				if (item.gettype == DRItemData.DRItemGetType.DRITEM_GETTYPE_GEFFECT)
					effectItems.Add(item.index);
			}
			// Random.Range with int arguments excludes the upper bound, so with 4 candidates it
			// returns 0 to 3 and each is equally likely. When no item qualifies, the call becomes
			// Range(0, 0), which returns 0, and indexing the empty list throws
			// ArgumentOutOfRangeException.
			int effectIndex = effectItems[UnityEngine.Random.Range(0, effectItems.Count)];

			// The same index is written into the member info and separately into booster effect
			// storage, and only then is the shop told to show it.
			Common.Packet.CS_MEMBER_INFO info = DRDataStorageMgr.instance.GetMemberInfo();
			info.m_iBooster_Effect = effectIndex;
			DRDataStorageMgr.instance.SetMemberInfo(info, false, false);
			DRDataStorageMgr.instance.SetBoosterEffectItem(effectIndex);
			DRMainUIStateMgr.instance.BLD_Store.GetComponent<DRClickShop>().OnRandomBooster(effectIndex);
		}

		//##################################패킷Ack#######################################
		public void ON_PACKET_CG_AUTH_LOGIN_ACK (byte[] i_packet)
		{
				// Login acknowledgement. It decodes the packet and stores each part of the
				// player's state it carries. It then sends follow-up requests for the server time,
				// the review flag, direct purchase info, cross banners, quests, notices, and daily
				// and event quests.
				Common.Packet.PACKET_CG_AUTH_LOGIN_ACK packet = new Common.Packet.PACKET_CG_AUTH_LOGIN_ACK ();

				packet = Common.Util.Encrypter.Deserialize<Common.Packet.PACKET_CG_AUTH_LOGIN_ACK> (i_packet);
		
				// AuthKey and UserNo are set by reflection using DRDataStorageMgr's field names.
				// If either field is renamed, the code still compiles, but GetField returns null
				// and the call throws a NullReferenceException. A type mismatch with the packet
				// value makes SetValue throw an ArgumentException.
				typeof(DRDataStorageMgr).GetField ("AuthKey").SetValue (DRDataStorageMgr.instance, packet.m_iAuthKey);
				typeof(DRDataStorageMgr).GetField("UserNo").SetValue(DRDataStorageMgr.instance, packet.m_UserNo);

				DRDataStorageMgr.instance.SetTicketRefuse(packet.m_IsTicketRefuse);
				DRDataStorageMgr.instance.SetMemberInfo (packet.m_MemberInfo, true, false);

				DRDataStorageMgr.instance.SetMemberItemInfo (packet.m_MemberItemInfo);
				DRDataStorageMgr.instance.SetEquipItemInfo (packet.m_ItemEquipInfo);
				DRDataStorageMgr.instance.SetMaxScoreInfo (packet.m_MaxScoreInfo);
				DRDataStorageMgr.instance.SetQuestInfo (packet.m_QuestInfo);			
				DRDataStorageMgr.instance.SetLastSendTicketList (packet.m_CoolTimeList);
				DRDataStorageMgr.instance.SetGameOption (packet.m_UserOptionInfo);
				DRDataStorageMgr.instance.SetPlayTutorial (packet.m_IsPlayedTutorial);
				DRDataStorageMgr.instance.SetPlatformHelmetGiftCount (packet.m_iDrillTicketRemainCount);
				DRDataStorageMgr.instance.SetPlatformBoastgiftCount(packet.m_iBoastRemainCount);
				DRDataStorageMgr.instance.SetGetReviewReward (packet.m_bReviewReward);
				DRDataStorageMgr.instance.SetSpotBillingExcludeList(packet.m_SpotBillingInfo);

				
				// These requests go out only after the auth key and user number above are stored,
				// since each request copies them. currentAckEvent becomes LoginSuccess between the
				// server time request and the rest.
				SEND_PACKET_CG_SYSTEM_REQUEST_SERVER_TIME_SYN ();
				currentAckEvent = DRNetworkMgr.Packet_Ack_Event.LoginSuccess;
				this.SEND_PACKET_CG_SYSTEM_REQUEST_IOS_REVIEW_FLAG_SYN();
				
				// 직하정보 로딩.
				this.SEND_PACKET_CG_GAME_DIRECT_PURCHASE_INFO_LOAD_SYN();

				// 크로스 배너
				this.SEND_PACKET_CG_SYSTEM_CROSS_BANNER_INFO_LOAD_SYN();

				// 퀘스트 정보 요청
				this.SEND_PACKET_CG_SYSTEM_QUEST_INFO_LOAD_SYN();

				// 공지사항.
				this.SEND_PACKET_CG_SYSTEM_NOTICE_NOT_VIEW_LOAD_SYN();

		SEND_PACKET_CG_SYSTEM_QUEST_DAILY_INFO_LOAD_SYN();
		SEND_PACKET_CG_SYSTEM_QUEST_EVENT_INFO_LOAD_SYN();
		}

		public void ON_PACKET_CG_AUTH_LOGIN_DEV_ACK(byte[] i_packet)
		{
			// Development login acknowledgement. It takes the auth key, user number, item info and
			// equip info from the packet and fills the remaining state with fixed starting values.
			// It then sends the same follow-up requests as the normal login.
			Common.Packet.PACKET_CG_AUTH_LOGIN_DEV_ACK packet = new Common.Packet.PACKET_CG_AUTH_LOGIN_DEV_ACK();

			packet = Common.Util.Encrypter.Deserialize<Common.Packet.PACKET_CG_AUTH_LOGIN_DEV_ACK>(i_packet);
			
			typeof(DRDataStorageMgr).GetField("AuthKey").SetValue(DRDataStorageMgr.instance, packet.m_iAuthKey);
			typeof(DRDataStorageMgr).GetField("UserNo").SetValue(DRDataStorageMgr.instance, packet.m_UserNo);
			// The user number is also given to the platform manager, as a string, as its local
			// user id.
			string stringuserId = packet.m_UserNo.ToString();
			DRPlatformMgr.instance.SetLocalUser_userId(stringuserId);
			Debug.Log("stringuserId==" + stringuserId);
			byte ticketRefuse = 0;
			DRDataStorageMgr.instance.SetTicketRefuse(ticketRefuse);
			// Member info is built here from fixed values instead of being read from the packet,
			// and both timestamps use the device clock through DateTime.Now.
			Common.Packet.CS_MEMBER_INFO memberinfo = new Common.Packet.CS_MEMBER_INFO();
			memberinfo.m_sDeleteFlag = "N";
			memberinfo.m_UserLevel = 1;
			memberinfo.m_iUserExp = 0;
			memberinfo.m_iScore = 0;
			memberinfo.m_iGOLD = 5000000;
			memberinfo.m_iDrillStone = 10000;
			memberinfo.m_iDrillTicket = 5;
			memberinfo.m_iHPLevel = 1;
			memberinfo.m_iOxyLevel = 1;
			memberinfo.m_iDrillLevel = 1;
			memberinfo.m_iInviteCount = 0;
			memberinfo.m_iGiftCount = 0;
			memberinfo.m_iGiftPoint = 100;
			memberinfo.m_iRelicPoint = 100;
			memberinfo.m_iBooster_Effect = 0;
			memberinfo.m_LastDrillTicketTime = DateTime.Now;
			memberinfo.m_AttendanceTime = DateTime.Now;
			DRDataStorageMgr.instance.SetMemberInfo(memberinfo, true, false);

			Common.Packet.CS_MEMBER_ITEM_INFO memberiteminfo = new Common.Packet.CS_MEMBER_ITEM_INFO();
			memberiteminfo.m_CharItems = new Common.Packet.CS_ITEM_INFO[1];
			memberiteminfo.m_CharItems[0] = new Common.Packet.CS_ITEM_INFO();
			memberiteminfo.m_CharItems[0].m_iItemIndex = 10001;
			memberiteminfo.m_PetItems = new Common.Packet.CS_ITEM_INFO[1];
			memberiteminfo.m_PetItems[0] = new Common.Packet.CS_ITEM_INFO();
			memberiteminfo.m_PetItems[0].m_iItemIndex = 21010;
			memberiteminfo.m_RelicItems = new Common.Packet.CS_ITEM_INFO[1];
			memberiteminfo.m_RelicItems[0] = new Common.Packet.CS_ITEM_INFO();
			memberiteminfo.m_RelicItems = packet.m_MemberItemInfo.m_RelicItems;
			memberiteminfo.m_BoosterItems = new Common.Packet.CS_ITEM_INFO[1];
			memberiteminfo.m_BoosterItems[0] = new Common.Packet.CS_ITEM_INFO();
			// Storage receives packet.m_MemberItemInfo, and SetEquipItemInfo further down receives
			// packet.m_ItemEquipInfo, so the session uses the server's items and equipment.
			DRDataStorageMgr.instance.SetMemberItemInfo(packet.m_MemberItemInfo);
			Common.Packet.CS_ITEM_EQUIP_INFO equipinfo = new Common.Packet.CS_ITEM_EQUIP_INFO();
			equipinfo.m_iCharIndex = 10001;
			equipinfo.m_iPetIndex = 21010;
			equipinfo.m_iBoosterIndex1 = 110030;
			equipinfo.m_iBoosterIndex2 = 110040;
			equipinfo.m_iBoosterIndex3 = 110070;
			DRDataStorageMgr.instance.SetEquipItemInfo(packet.m_ItemEquipInfo);
			// Max score info and option info are read from storage and written straight back, so
			// they keep whatever values were there before.
			Common.Packet.CS_MAX_SCORE_INFO scoreinfo = DRDataStorageMgr.instance.GetMaxScoreInfo();
			DRDataStorageMgr.instance.SetMaxScoreInfo(scoreinfo);
			// Quest info, the last-send ticket list and the spot billing exclude list are all set
			// to null on this path, so their setters must accept null.
			DRDataStorageMgr.instance.SetQuestInfo(null);
			DRDataStorageMgr.instance.SetLastSendTicketList(null);
			Common.Packet.CS_USER_OPTION_INFO optioninfo = DRDataStorageMgr.instance.GetGameOption();
			DRDataStorageMgr.instance.SetGameOption(optioninfo);
			byte tutoriarl = (byte)DRDataStorageMgr.instance.GetPlayTutorial();
			DRDataStorageMgr.instance.SetPlayTutorial(tutoriarl);
			byte FirstReward = 0;
			DRDataStorageMgr.instance.SetGetReviewReward(FirstReward);
			DRDataStorageMgr.instance.SetSpotBillingExcludeList(null);
			int helmet = 30;
			// The helmet and boast gift counts are fixed on this path, not taken from the server
			// as in the normal login.
			DRDataStorageMgr.instance.SetPlatformHelmetGiftCount(helmet);
			int boast = 10;
			DRDataStorageMgr.instance.SetPlatformBoastgiftCount(boast); 
			Debug.Log(packet.m_bIsNewAccount);
			
			SEND_PACKET_CG_SYSTEM_REQUEST_SERVER_TIME_SYN();
			// LoginDevSuccess is distinct from LoginSuccess, so code reading currentAckEvent can
			// tell which login path completed.
			currentAckEvent = DRNetworkMgr.Packet_Ack_Event.LoginDevSuccess;
			this.SEND_PACKET_CG_SYSTEM_REQUEST_IOS_REVIEW_FLAG_SYN();

			// 직하정보 로딩.
			this.SEND_PACKET_CG_GAME_DIRECT_PURCHASE_INFO_LOAD_SYN();

			// 크로스 배너
			this.SEND_PACKET_CG_SYSTEM_CROSS_BANNER_INFO_LOAD_SYN();

			// 퀘스트 정보 요청
			this.SEND_PACKET_CG_SYSTEM_QUEST_INFO_LOAD_SYN();

			// 공지사항.
			this.SEND_PACKET_CG_SYSTEM_NOTICE_NOT_VIEW_LOAD_SYN();

			this.SEND_PACKET_CG_SYSTEM_QUEST_DAILY_INFO_LOAD_SYN();
		this.SEND_PACKET_CG_SYSTEM_QUEST_EVENT_INFO_LOAD_SYN();
		}

		public void ON_PACKET_CG_AUTH_LOGOUT_ACK (byte[] i_packet)
		{
				// Logout acknowledgement: records LogOutSuccess, refreshes the stored agreement
				// state, clears the request queue and loads the title scene.
				Common.Packet.PACKET_CG_AUTH_LOGOUT_ACK packet = new Common.Packet.PACKET_CG_AUTH_LOGOUT_ACK ();
				packet = Common.Util.Encrypter.Deserialize<Common.Packet.PACKET_CG_AUTH_LOGOUT_ACK> (i_packet);
				currentAckEvent = DRNetworkMgr.Packet_Ack_Event.LogOutSuccess;

				DRDataStorageMgr.instance.RefreshAgreement ();
				// The queue is cleared before the title scene load is requested.
				this.RemoveQueue ();
				Application.LoadLevel ("title");
		}

		public void ON_PACKET_CG_AUTH_WITHDRAW_ACK (byte[] i_packet)
		{
				// Account withdrawal acknowledgement: records UnRegisterSuccess, clears the
				// per-character unlock notices, resets the first-in-game flag to 0, clears the
				// queue and loads the title scene.
				Common.Packet.PACKET_CG_AUTH_WITHDRAW_ACK packet = new Common.Packet.PACKET_CG_AUTH_WITHDRAW_ACK ();
				packet = Common.Util.Encrypter.Deserialize<Common.Packet.PACKET_CG_AUTH_WITHDRAW_ACK> (i_packet);
				currentAckEvent = DRNetworkMgr.Packet_Ack_Event.UnRegisterSuccess;

				// Walks every entry in the character table and clears by the character's Name, so
				// each unlock notice is keyed by name.
				foreach (var character in DRGameMgr.instance.characterTableData.Values) {
						DRDataStorageMgr.instance.ClearShowUnlockCharacter (character.Name);
				}

				DRDataStorageMgr.instance.SetFirstInGame (0);
				this.RemoveQueue ();
				Application.LoadLevel ("title");
		}
		//#################################Ack패킷#########################################
}
