/*
 * Handles server acknowledgement packets for game start and end, drill-stone purchases, and pet
 * and character buying, equipping and upgrading. Each public handler turns the raw bytes into its
 * ACK type with Encrypter.Deserialize and writes the returned member, item or equip info into the
 * DRDataStorageMgr singleton. It then refreshes the main-menu UI, sends retention or first-time
 * events through DRPluginMgr and runs quest updates. Several handlers also deserialize CurSendData
 * as the matching SYN request to recover a field the ACK does not carry, so CurSendData must still
 * hold that request when the ACK is handled. The game-start handler chains two one-second
 * coroutines before loading the gameplay loading scene, and the drill-stone purchase handlers
 * report completion only through currentAckEvent.
 */
using UnityEngine;
using System.Collections;
using Common;
using Common.Util;
using Common.Packet;
using System.Collections.Generic;
using System.Xml.Serialization;
using System;

public partial class DRNetworkMgr : MonoBehaviour
{
    #region ===========================================packet===========================================

    #region Login
    /// <summary>
    /// Runs when the server accepts a game start. It stores the returned member info while keeping
    /// the local booster effect, and records the helper friend if one was chosen. It then sets the
    /// fixed score rate and, about two seconds later, loads the gameplay loading scene.
    /// </summary>
    public void ON_PACKET_CG_GAME_START_GAME_ACK(byte[] i_packet)
    {
        PACKET_CG_GAME_START_GAME_ACK l_ack = new PACKET_CG_GAME_START_GAME_ACK();

        // The ACK object built on the line above is replaced here by the deserialized one; only
        // the deserialized instance is read below.
        l_ack = Encrypter.Deserialize<PACKET_CG_GAME_START_GAME_ACK>(i_packet);

        DRDataStorageMgr.instance.LoginCheck(false);

        // The stored booster effect is saved before SetMemberInfo replaces the member record, so
        // the same value can be written back onto the new record right after, and it survives the
        // replacement.
        int iBeforeEffectBooster = DRDataStorageMgr.instance.GetMemberInfo().m_iBooster_Effect;
        DRDataStorageMgr.instance.SetBoosterEffectItem(iBeforeEffectBooster);

        // The third argument is true here, while every other SetMemberInfo call in this file
        // passes false, false.
        DRDataStorageMgr.instance.SetMemberInfo(l_ack.m_MemberInfo, false, true);
        DRDataStorageMgr.instance.GetMemberInfo().m_iBooster_Effect = iBeforeEffectBooster;
        
        // Game start plays the drill ticket animation with true; the drill-ticket purchase handler
        // passes false.
        DRMainUIStateMgr.instance.ShowDrillTicketAnim(true);

        //------------------------------------
        // levelUp 插入2014/12/23 ------

        DRDataStorageMgr.instance.SetCurLevel(l_ack.m_MemberInfo.m_UserLevel);
        // Level and experience are copied from the new member info into DRDataStorageMgr's own
        // level and exp setters as well.
        DRDataStorageMgr.instance.SetExp(l_ack.m_MemberInfo.m_iUserExp);

        //------------------------------------

        //友达挖宝
        if (l_ack.m_FriendCharacterIndex != 0)
        {
            // A non-zero m_FriendCharacterIndex means a friend was taken along. The friend's user
            // number is not in the ACK, so it is read back from the start-game SYN held in
            // CurSendData, which must still be that request at this point.
            long FriendUserNo = Encrypter.Deserialize<Common.Packet.PACKET_CG_GAME_START_GAME_SYN>(CurSendData).m_DestUserNo;

			// The history entry pairs the friend's user number with the expiry time the server
			// returned.
			CS_TAG_TEAM_HISTORY_INFO _info = new CS_TAG_TEAM_HISTORY_INFO();
			_info.m_FriendUserNo = FriendUserNo;
			_info.m_ExpiredTime = l_ack.m_FriendExpireTime;

			DRDataStorageMgr.instance.AddTagPlayFriendHistory (_info);
			// The friend's character index and drill, HP and oxygen levels are stored only on this
			// branch; with no friend they are left as they were.
			DRDataStorageMgr.instance.SetFriendCharacterIndex(l_ack.m_FriendCharacterIndex);
			DRDataStorageMgr.instance.SetFriendDrillLevelIndex(l_ack.m_FriendDrillLevel);
			DRDataStorageMgr.instance.SetFriendHPLevelIndex(l_ack.m_FriendHPLevel);
			DRDataStorageMgr.instance.SetFriendOxyLevelIndex(l_ack.m_FriendOxyLevel);
			
        }
        // Called on every path through this handler, after member info and any friend data are
        // stored.
        DRDataStorageMgr.instance.SetFixScoreRate();

        // GameStartDelay waits one second and then starts DelayLoadLevel, which waits another
        // second, so the scene switch comes about two seconds after this ACK.
        StartCoroutine(GameStartDelay());
    }
    #endregion

    #region 挖矿石买钻头
    /// <summary>
    /// Drill-ticket purchase paid with drill stones: stores the updated member info, plays the
    /// ticket animation with false and sets currentAckEvent to the ticket success value; no popup
    /// is opened here.
    /// </summary>
    public void ON_PACKET_CG_GAME_BUY_DRILL_TICKET_FOR_DRILLSTONE_ACK(byte[] i_packet)
    {
        PACKET_CG_GAME_BUY_DRILL_TICKET_FOR_DRILLSTONE_ACK l_ack = new PACKET_CG_GAME_BUY_DRILL_TICKET_FOR_DRILLSTONE_ACK();

        l_ack = Encrypter.Deserialize<PACKET_CG_GAME_BUY_DRILL_TICKET_FOR_DRILLSTONE_ACK>(i_packet);

        DRDataStorageMgr.instance.SetMemberInfo(l_ack.m_MemberInfo, false, false);
        
        DRMainUIStateMgr.instance.ShowDrillTicketAnim(false);

        currentAckEvent = Packet_Ack_Event.BuyTicketforDrillStoneSuccess;
    }
    #endregion

    #region 挖矿石买金币
    /// <summary>
    /// Gold bought with drill stones follows the same pattern as the ticket purchase, without any
    /// animation, and sets its own success value in currentAckEvent.
    /// </summary>
    public void ON_PACKET_CG_GAME_BUY_GOLD_FOR_DRILLSTONE_ACK(byte[] i_packet)
    {
        PACKET_CG_GAME_BUY_GOLD_FOR_DRILLSTONE_ACK l_ack = new PACKET_CG_GAME_BUY_GOLD_FOR_DRILLSTONE_ACK();

        l_ack = Encrypter.Deserialize<PACKET_CG_GAME_BUY_GOLD_FOR_DRILLSTONE_ACK>(i_packet);

        DRDataStorageMgr.instance.SetMemberInfo(l_ack.m_MemberInfo, false, false);

        currentAckEvent = Packet_Ack_Event.BuyGoldforDrillStoneSuccess;
    }
    #endregion

    /// <summary>
    /// Waits one second of scaled game time, so with Time.timeScale at 0 it never resumes. It then
    /// loads the named scene with Application.LoadLevel, which replaces the current scene and
    /// destroys its objects unless they are marked to persist.
    /// </summary>
    IEnumerator DelayLoadLevel(string i_str)
    {
        yield return new WaitForSeconds(1.0f);

        Application.LoadLevel(i_str);
    }

    /// <summary>
    /// Adds a first second before DelayLoadLevel's own second. Both coroutines run on this
    /// MonoBehaviour, so deactivating its GameObject or destroying it in between stops the load.
    /// </summary>
    IEnumerator GameStartDelay()
    {
        yield return new WaitForSeconds(1.0f);

        StartCoroutine(DelayLoadLevel("loading_to_gameplay"));
    }

	#region GameEndAck
	/// <summary>
	/// Runs after a play ends. It stops the result screen's loading circle, stores new member,
	/// equip and booster data, and fills each score, gold and exp line of the result UI. It then
	/// updates the in-game quests and finally initialises the result UI with i_ErrorNo, which
	/// defaults to 0.
	/// </summary>
	public void ON_PACKET_CG_GAME_END_GAME_ACK(byte[] i_packet, int i_ErrorNo = 0)
	{
		PACKET_CG_GAME_END_GAME_ACK l_ack = new PACKET_CG_GAME_END_GAME_ACK();
		
		l_ack = Encrypter.Deserialize<PACKET_CG_GAME_END_GAME_ACK>(i_packet);

		DRResultUIInfo.instance.StopLoading_Circle();

		// Each part of the ACK is optional; a null part leaves the matching stored data untouched.
		if (l_ack.m_MemberInfo != null)
		{
			// Only levels 2, 3, 4, 5, 10, 20, 30 and 35 send a first-time event, and any other
			// level sends none. The call is made each time an ACK reports one of these levels;
			// whether repeats are filtered is left to firstTimeExperience.
			int iLv = l_ack.m_MemberInfo.m_UserLevel;
			switch(iLv)
			{
			case 2:
				DRPluginMgr.instance.firstTimeExperience("2level");
				break;
			case 3:
				DRPluginMgr.instance.firstTimeExperience("3level");
				break;
			case 4:
				DRPluginMgr.instance.firstTimeExperience("4level");
				break;
			case 5:
				DRPluginMgr.instance.firstTimeExperience("5level");
				break;
			case 10:
				DRPluginMgr.instance.firstTimeExperience("10level");
				break;
			case 20:
				DRPluginMgr.instance.firstTimeExperience("20level");
				break;
			case 30:
				DRPluginMgr.instance.firstTimeExperience("30level");
				break;
			case 35:
				DRPluginMgr.instance.firstTimeExperience("35level");
				break;
			}
			
			//1 Loading
			DRDataStorageMgr.instance.SetMemberInfo(l_ack.m_MemberInfo, false, false);

			// Any level of 1 or more calls SetFirstInGame, so only a level of 0 or below skips it.
			if (l_ack.m_MemberInfo.m_UserLevel >= 1)
			{
				DRDataStorageMgr.instance.SetFirstInGame();
			}
		}

		if (l_ack.m_ItemEquipInfo != null)
		{
			DRDataStorageMgr.instance.SetEquipItemInfo(l_ack.m_ItemEquipInfo);
		}

		if (l_ack.m_MemberItemInfo != null)
		{
			if (l_ack.m_MemberItemInfo.m_BoosterItems != null)
			{
				// Only the booster list is copied from the returned item info; the stored item
				// info object keeps all its other lists.
				DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems = l_ack.m_MemberItemInfo.m_BoosterItems;
			}
		}

		// The shown score is base plus avatar-break score, for example 1200 and 300 give 1500;
		// level and item bonuses are passed to a separate bonus setter.
		DRResultUIInfo.instance.SetResultScore(l_ack.m_iBaseScore + l_ack.m_iAvatarBreakScore);
		DRResultUIInfo.instance.SetBonusResultScore(l_ack.m_iAddScoreLevel,l_ack.m_iAddScoreItem);

		// The main gold line is base plus held gold; the depth bonus and the character, item, pet,
		// relic and event gold each go to their own setter.
		DRResultUIInfo.instance.SetResultGold(l_ack.m_iBaseGold + l_ack.m_iAddGoldHeld);		
		DRResultUIInfo.instance.SetDepthBonus(l_ack.m_iDepthScore);		
		DRResultUIInfo.instance.SetResultGold_char(l_ack.m_iAddGoldCharacter);	
		DRResultUIInfo.instance.SetResultGold_item(l_ack.m_iAddGoldItem);
		DRResultUIInfo.instance.SetResultGold_pet(l_ack.m_iAddGoldPet);
		DRResultUIInfo.instance.SetResultGold_relic(l_ack.m_iAddGoldRelic);

		DRResultUIInfo.instance.SetResultGold_Event(l_ack.m_iEventGold);

		// Exp is split the same way as gold: base plus held exp on the main line, and each bonus
		// source on its own line.
		DRResultUIInfo.instance.SetResultExp(l_ack.m_iBaseExp + l_ack.m_iAddExpHeld);
		DRResultUIInfo.instance.SetResultExp_char(l_ack.m_iAddExpCharacter);
		DRResultUIInfo.instance.SetResultExp_item(l_ack.m_iAddExpItem);
		DRResultUIInfo.instance.SetResultExp_pet(l_ack.m_iAddExpPet);
		DRResultUIInfo.instance.SetResultExp_relic(l_ack.m_iAddExpRelic);			
		DRResultUIInfo.instance.SetResultExp_Event(l_ack.m_iEventExp);

		// The stored final gold adds base gold to the character, item, pet, relic and event gold,
		// but not m_iAddGoldHeld. For example, base 100, character 20, item 10, pet 5, relic 0 and
		// event 15 store 150, whatever the held gold is.
		DRDataStorageMgr.instance.SetInGameFinalGold(l_ack.m_iBaseGold + l_ack.m_iAddGoldCharacter
		                                                         + l_ack.m_iAddGoldItem + l_ack.m_iAddGoldPet + l_ack.m_iAddGoldRelic + l_ack.m_iEventGold);

		//2. Quest
		DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.InGameMineral);
		// Quest updates run after the member info is stored, one call per in-game quest type, in
		// this fixed order.
		DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.InGameDepth);
		DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.InGameRelicPoint);
		DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.InGameFeverPlay);
		DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.InGameOxygenPoint);
		DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.InGameKillMonster);
		DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.InGameTile);
		DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.InGameAvatarBreak);
		DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.InGameRandomBox);
		DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.InGameCharacterStateChange);
		DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.InGameScore);
		DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.InGamePlayCount);
		DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.NewHighScoreRecord);
		DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.InGameGold);
		// InitUIInfo runs last, after every result value above has been set.
		DRResultUIInfo.instance.InitUIInfo(i_ErrorNo);
	}
	#endregion

    #region Pet
    //펫 구입
    public void ON_PACKET_CG_GAME_PET_BUY_ACK(byte[] i_packet)
    {
        // Pet summon result. The summon tier is read from the buy SYN in CurSendData to choose a
        // retention tag. The first pet in the returned item list is taken as the new pet and shown
        // in the roulette popup.
        PACKET_CG_GAME_PET_BUY_ACK l_ack = new PACKET_CG_GAME_PET_BUY_ACK();

        l_ack = Encrypter.Deserialize<PACKET_CG_GAME_PET_BUY_ACK>(i_packet);

        DRDataStorageMgr.instance.SetMemberInfo(l_ack.m_MemberInfo, false, false);

        // The loading circle is turned off once member info is stored, before the pet data and UI
        // are rebuilt.
        DRMainUIControl.instance.OffLoadingCircle();

        // CurSendData must still be the pet buy SYN; a summon index that matches none of the three
        // price tiers sends no retention event.
        int iSummonIdx = Encrypter.Deserialize<PACKET_CG_GAME_PET_BUY_SYN>(CurSendData).m_iSummonIndex;


        if (iSummonIdx == (int)ePET_SUMMON_PRICE.PET_SUMMON_PRICE_1)
        {
            DRPluginMgr.instance.retention("pet_open_1");
        }
        else if (iSummonIdx == (int)ePET_SUMMON_PRICE.PET_SUMMON_PRICE_10)
        {
            DRPluginMgr.instance.retention("pet_open_10");
        }
        else if (iSummonIdx == (int)ePET_SUMMON_PRICE.PET_SUMMON_PRICE_20)
        {
            DRPluginMgr.instance.retention("pet_open_20");
        }

        // Only m_PetItems[0] of the ACK is used. The roulette is set up with it and it is added as
        // a new pet, and then the dictionary is rebuilt from the stored member item info's pet
        // list, which the list refresh reads.
        DRDataStorageMgr.instance.storagePetData.SetRouletteDataSetting(l_ack.m_MemberItemInfo.m_PetItems[0].m_iItemIndex);
        DRDataStorageMgr.instance.storagePetData.AddNewPet(l_ack.m_MemberItemInfo.m_PetItems[0].m_iItemIndex);
        DRDataStorageMgr.instance.storagePetData.RefreshDictionary(DRDataStorageMgr.instance.GetMemberItemInfo().m_PetItems);

        DRMainUIControl.instance.Main_UnitSystem.PetControlScript.RefreshItems();

        // The roulette popup opens after RefreshItems, once the pet list behind it has been
        // rebuilt.
        DRMainUIControl.instance.OpenPopUpPetRoulette();


        //----------------------------------------------------------
        // questData.QuestUpdate
        //----------------------------------------------------------        
        DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.BuyPet);      

    }

    //펫 바로구입
    public void ON_PACKET_CG_GAME_PET_DIRECT_PURCHASE_ACK(byte[] i_packet)
    {
        // Direct pet purchase works like the summon handler, but without a roulette, retention
        // event or loading circle, and it also updates the pet count quest.
        PACKET_CG_GAME_PET_DIRECT_PURCHASE_ACK l_ack = new PACKET_CG_GAME_PET_DIRECT_PURCHASE_ACK();

        l_ack = Encrypter.Deserialize<PACKET_CG_GAME_PET_DIRECT_PURCHASE_ACK>(i_packet);

        DRDataStorageMgr.instance.SetMemberInfo(l_ack.m_MemberInfo, false, false);

        // This path uses AddNewBuypet rather than AddNewPet, and again only the first returned pet
        // is added.
        DRDataStorageMgr.instance.storagePetData.AddNewBuypet(l_ack.m_MemberItemInfo.m_PetItems[0].m_iItemIndex);
        DRDataStorageMgr.instance.storagePetData.RefreshDictionary(DRDataStorageMgr.instance.GetMemberItemInfo().m_PetItems);

        DRMainUIControl.instance.Main_UnitSystem.PetControlScript.RefreshItems();

        //----------------------------------------------------------
        // questData.QuestUpdate
        //----------------------------------------------------------
        DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.HavePetCount);
        // BuyPet is updated after HavePetCount here, while the summon handler updates only BuyPet.
        DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.BuyPet);

    }

    public void ON_PACKET_CG_GAME_DIRECT_PURCHASE_INFO_LOAD_ACK(byte[] i_packet)
    {
        // Stores the direct-sale index list sent by the server; nothing else is refreshed.
        PACKET_CG_GAME_DIRECT_PURCHASE_INFO_LOAD_ACK l_ack = new PACKET_CG_GAME_DIRECT_PURCHASE_INFO_LOAD_ACK();

        l_ack = Encrypter.Deserialize<PACKET_CG_GAME_DIRECT_PURCHASE_INFO_LOAD_ACK>(i_packet);

        DRDataStorageMgr.instance.SetDirectSellInfo(l_ack.m_pDirectSellIndex);
    }

    //펫 장착
    public void ON_PACKET_CG_GAME_PET_EQUIP_ACK(byte[] i_packet)
    {
        // Pet equip: stores the equip info, marks the pet equipped, rebuilds the pet list and
        // plays the equip animation. If the pet index is in the pet table, it also equips the pet
        // in DRGameMgr and plays its voice line.
        PACKET_CG_GAME_PET_EQUIP_ACK l_ack = new PACKET_CG_GAME_PET_EQUIP_ACK();

        l_ack = Encrypter.Deserialize<PACKET_CG_GAME_PET_EQUIP_ACK>(i_packet);


        // The pet index comes from the equip info the server returned, not from the request in
        // CurSendData.
        DRDataStorageMgr.instance.SetEquipItemInfo(l_ack.m_ItemEquipInfo);
        DRDataStorageMgr.instance.storagePetData.EquipPet(l_ack.m_ItemEquipInfo.m_iPetIndex);
        DRDataStorageMgr.instance.storagePetData.RefreshDictionary(DRDataStorageMgr.instance.GetMemberItemInfo().m_PetItems);

        DRMainUIControl.instance.Main_UnitSystem.PetControlScript.RefreshItems();

        DRMainUIControl.instance.Main_UnitSystem.PetControlScript.EquipPetAnimation();


        if (l_ack.m_ItemEquipInfo != null && DRGameMgr.instance.petTableData.ContainsKey(l_ack.m_ItemEquipInfo.m_iPetIndex))
        {
            // DRGameMgr receives the whole pet table row for that index, not just the index.
            DRGameMgr.instance.EquipPet(DRGameMgr.instance.petTableData[l_ack.m_ItemEquipInfo.m_iPetIndex]);

            if (DRGameMgr.instance.petTableData.ContainsKey(l_ack.m_ItemEquipInfo.m_iPetIndex))
            {
                // The Use voice type is played on equipping; buying a character plays Get.
                DRMainVoiceMgr.instance.PlayVoice(DRGameMgr.instance.petTableData[l_ack.m_ItemEquipInfo.m_iPetIndex].Audio_link, DRMainVoiceMgr.eStatusVoice.Use);
            }
        }
    }

    //펫 강화
    public void ON_PACKET_CG_GAME_PET_UPGRADE_ACK(byte[] i_packet)
    {
        // Pet upgrade: member info is stored first, even when the handler later returns early
        // because item info is missing.
        PACKET_CG_GAME_PET_UPGRADE_ACK l_ack = new PACKET_CG_GAME_PET_UPGRADE_ACK();
        
        l_ack = Encrypter.Deserialize<PACKET_CG_GAME_PET_UPGRADE_ACK>(i_packet);

        DRDataStorageMgr.instance.SetMemberInfo(l_ack.m_MemberInfo, false, false);
    

        // Missing item info in the ACK, or no stored item info, ends the handler before the
        // retention event, the upgrade and the UI refresh.
        if (l_ack.m_MemberItemInfo == null || l_ack.m_MemberItemInfo.m_PetItems[0] == null)
        {
            return;
        }

        if (DRDataStorageMgr.instance.GetMemberItemInfo() == null)
        {
            return;
        }

        // The pet index for the retention event comes from the upgrade SYN in CurSendData, while
        // the pet actually upgraded is the first pet in the ACK.
        int PetIdx = Encrypter.Deserialize<PACKET_CG_GAME_PET_UPGRADE_SYN>(CurSendData).m_iPetIndex;

        if (DRGameMgr.instance.petTableData.ContainsKey(PetIdx))
        {
            DRPetData petData;
            DRGameMgr.instance.petTableData.TryGetValue(PetIdx, out petData);
            // Each pet table row carries its own retention tag in ADBrixName.
            DRPluginMgr.instance.retention(petData.ADBrixName);
        }

        // UpgradePet gets the first returned pet's index; the dictionary and list are then rebuilt
        // and the upgrade screen is told the upgrade finished.
        DRDataStorageMgr.instance.storagePetData.UpgradePet(l_ack.m_MemberItemInfo.m_PetItems[0].m_iItemIndex);
        DRDataStorageMgr.instance.storagePetData.RefreshDictionary(DRDataStorageMgr.instance.GetMemberItemInfo().m_PetItems);

        DRMainUIControl.instance.Main_UnitSystem.PetControlScript.RefreshItems();
        DRMainUIControl.instance.Main_UnitSystem.CharacterUpgradeControlScript.PetUpgradeComplete();
    }
    #endregion

    #region Character

    //캐릭터 구입
    public void ON_PACKET_CG_GAME_CHARACTER_BUY_ACK(byte[] i_packet)
    { 
        // Character purchase. After checking that the first returned character is in the character
        // table, the currency used is inferred by comparing the ACK's member info with the stored
        // one. A retention tag is then sent per character type before the stored info is replaced.
        PACKET_CG_GAME_CHARACTER_BUY_ACK l_ack = new PACKET_CG_GAME_CHARACTER_BUY_ACK();
        
        l_ack = Encrypter.Deserialize<PACKET_CG_GAME_CHARACTER_BUY_ACK>(i_packet);

        if (l_ack.m_MemberItemInfo == null || l_ack.m_MemberItemInfo.m_CharItems[0] == null)
        {
            return;
        }

        if (!DRGameMgr.instance.characterTableData.ContainsKey(l_ack.m_MemberItemInfo.m_CharItems[0].m_iItemIndex))
        {
            return;
        }

        // A change in drill stones counts as a cash purchase, for example 50 stored and 40 in the
        // ACK. The comparison reads the stored values, so it has to come before SetMemberInfo
        // below. If both drill stones and gold changed, both tags are sent; if neither changed,
        // none is.
        if (l_ack.m_MemberInfo.m_iDrillStone != DRDataStorageMgr.instance.GetMemberInfo().m_iDrillStone &&
             DRGameMgr.instance.characterTableData.ContainsKey(l_ack.m_MemberItemInfo.m_CharItems[0].m_iItemIndex))
        {
            DRCharacterData charData;
            DRGameMgr.instance.characterTableData.TryGetValue(l_ack.m_MemberItemInfo.m_CharItems[0].m_iItemIndex, out charData); 

            if (charData.Type == (int)eCHARACTER_TYPE.CHARACTER_TYPE_FOUR_PORARI)
                DRPluginMgr.instance.retention("cha_cash_porari");
            else if (charData.Type == (int)eCHARACTER_TYPE.CHARACTER_TYPE_FOUR_MURGE)
                DRPluginMgr.instance.retention("cha_cash_nomurger");
            else if (charData.Type == (int)eCHARACTER_TYPE.CHARACTER_TYPE_CUTE_LIN)
                DRPluginMgr.instance.retention("cha_cash_rin");
            else if (charData.Type == (int)eCHARACTER_TYPE.CHARACTER_TYPE_CUTE_EEL)
                DRPluginMgr.instance.retention("cha_cash_ealgre");
            else if (charData.Type == (int)eCHARACTER_TYPE.CHARACTER_TYPE_FOUR_LIGHTY)
                DRPluginMgr.instance.retention("cha_cash_lighti");
            else if (charData.Type == (int)eCHARACTER_TYPE.CHARACTER_TYPE_CUTE_DRNAM)
                DRPluginMgr.instance.retention("cha_cash_Drnam");
            else if (charData.Type == (int)eCHARACTER_TYPE.CHARACTER_TYPE_LONG_HEIDI)
                DRPluginMgr.instance.retention("cha_cash_heidi");
            else if (charData.Type == (int)eCHARACTER_TYPE.CHARACTER_TYPE_CUTE_NITIKA)
                DRPluginMgr.instance.retention("cha_cash_Nitika");
            else if (charData.Type == (int)eCHARACTER_TYPE.CHARACTER_TYPE_CUTE_SMC)
                DRPluginMgr.instance.retention("cha_cash_magnet");
            else if (charData.Type == (int)eCHARACTER_TYPE.CHARACTER_TYPE_LONG_CLEO)
                DRPluginMgr.instance.retention("cha_cash_cleo");
            else if (charData.Type == (int)eCHARACTER_TYPE.CHARACTER_TYPE_CUTE_MARI)
                DRPluginMgr.instance.retention("cha_cash_mari");
            else if (charData.Type == (int)eCHARACTER_TYPE.CHARACTER_TYPE_LONG_INO)
                DRPluginMgr.instance.retention("cha_cash_Ino");
            else if (charData.Type == (int)eCHARACTER_TYPE.CHARACTER_TYPE_LONG_LOEL)
                DRPluginMgr.instance.retention("cha_cash_Loel");
            
        }

        // A gold change sends the gold tag for the same character type; a type with no matching
        // branch sends nothing in either chain.
        if (l_ack.m_MemberInfo.m_iGOLD != DRDataStorageMgr.instance.GetMemberInfo().m_iGOLD &&
             DRGameMgr.instance.characterTableData.ContainsKey(l_ack.m_MemberItemInfo.m_CharItems[0].m_iItemIndex))
        {
            DRCharacterData charData;
            DRGameMgr.instance.characterTableData.TryGetValue(l_ack.m_MemberItemInfo.m_CharItems[0].m_iItemIndex, out charData); 
            if (charData.Type == (int)eCHARACTER_TYPE.CHARACTER_TYPE_FOUR_PORARI)
                DRPluginMgr.instance.retention("cha_gold_porari");
            else if (charData.Type == (int)eCHARACTER_TYPE.CHARACTER_TYPE_FOUR_MURGE)
                DRPluginMgr.instance.retention("cha_gold_nomurger");
            else if (charData.Type == (int)eCHARACTER_TYPE.CHARACTER_TYPE_CUTE_LIN)
                DRPluginMgr.instance.retention("cha_gold_rin");
            else if (charData.Type == (int)eCHARACTER_TYPE.CHARACTER_TYPE_CUTE_EEL)
                DRPluginMgr.instance.retention("cha_gold_ealgre");
            else if (charData.Type == (int)eCHARACTER_TYPE.CHARACTER_TYPE_FOUR_LIGHTY)
                DRPluginMgr.instance.retention("cha_gold_lighti");
            else if (charData.Type == (int)eCHARACTER_TYPE.CHARACTER_TYPE_CUTE_DRNAM)
                DRPluginMgr.instance.retention("cha_gold_Drnam");
            else if (charData.Type == (int)eCHARACTER_TYPE.CHARACTER_TYPE_LONG_HEIDI)
                DRPluginMgr.instance.retention("cha_gold_heidi");
            else if (charData.Type == (int)eCHARACTER_TYPE.CHARACTER_TYPE_CUTE_SMC)
                DRPluginMgr.instance.retention("cha_gold_magnet");
            else if (charData.Type == (int)eCHARACTER_TYPE.CHARACTER_TYPE_CUTE_NITIKA)
                DRPluginMgr.instance.retention("cha_gold_Nitika");
            else if (charData.Type == (int)eCHARACTER_TYPE.CHARACTER_TYPE_LONG_CLEO)
                DRPluginMgr.instance.retention("cha_gold_cleo");
            else if (charData.Type == (int)eCHARACTER_TYPE.CHARACTER_TYPE_CUTE_MARI)
                DRPluginMgr.instance.retention("cha_gold_mari");
            else if (charData.Type == (int)eCHARACTER_TYPE.CHARACTER_TYPE_LONG_INO)
                DRPluginMgr.instance.retention("cha_gold_Ino");
            else if (charData.Type == (int)eCHARACTER_TYPE.CHARACTER_TYPE_LONG_LOEL)
                DRPluginMgr.instance.retention("cha_gold_Loel");
            
        }

        
        // The new character is added and equipped straight away, so the dictionary, list, equip
        // animation, voice and 3D model below all show it.
        DRDataStorageMgr.instance.SetMemberInfo(l_ack.m_MemberInfo, false, false);
        DRDataStorageMgr.instance.storageCharacterData.AddNewCharacter(l_ack.m_MemberItemInfo.m_CharItems[0]);
        DRDataStorageMgr.instance.storageCharacterData.EquipCharacter(l_ack.m_MemberItemInfo.m_CharItems[0].m_iItemIndex);
        DRDataStorageMgr.instance.storageCharacterData.RefreshDictionary(DRDataStorageMgr.instance.GetMemberItemInfo().m_CharItems);

        DRMainUIControl.instance.Main_UnitSystem.CharacteControlScript.RefreshItems();

        DRMainUIControl.instance.Main_UnitSystem.CharacteControlScript.EquipCharacterAnimation();

        // GetCurrentCharacter is read after EquipCharacter, so the voice played is the bought
        // character's, with the Get voice type.
        DRMainVoiceMgr.instance.PlayVoice(DRDataStorageMgr.instance.storageCharacterData.GetCurrentCharacter().Audio_link, DRMainVoiceMgr.eStatusVoice.Get);

       
        //----------------------------------------------------------
        // questData.QuestUpdate
        //----------------------------------------------------------
        DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.BuyCharacter);

        // Quest data and the quest panel are refreshed only when the loaded scene is named
        // Main_Secne; in any other scene only the quest updates run.
        if (Application.loadedLevelName == "Main_Secne")
        {
            DRDataStorageMgr.instance.questData.QuestDataRefresh();
            DRMainUIStateMgr.instance.QuestSystem.QuestRefresh();
        }
           
        // The main-menu model is rebuilt from the equipped character's prefab at DRGameMgr's
        // ui3DModelPos.
        DR3DUIViewer.instance.MainMenu3DCharacterModel(DRDataStorageMgr.instance.storageCharacterData.GetEquipCharacter().model_prefab, DRGameMgr.instance.ui3DModelPos);
       

        DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.HaveCharacterCount);
    }

    /// <summary>
    /// Adds a bought character on the client from a character id and goods type, not from a server
    /// ACK. It adds an item with quantity 1 and equips the last entry of the stored character list.
    /// It then runs the same UI, voice, quest and model refresh as the buy ACK handler.
    /// </summary>
    public void GAME_CHARACTER_BUY( int i_charID , Common.eGoodsType i_tyep )
    {
        Debug.Log("i_charID = " + i_charID);
        Debug.Log("m_GoodsType = " + i_tyep);

        // Only the eleven listed ids send a TalkingData event; any other id skips it.
        switch (i_charID)
        {
            case 10201: DRGameMgr.instance.TalkingData("食神", "购买成功"); break;
            case 11101: DRGameMgr.instance.TalkingData("春丽", "购买成功"); break;
            case 11201: DRGameMgr.instance.TalkingData("黄小明", "购买成功"); break;
            case 12101: DRGameMgr.instance.TalkingData("郭博士", "购买成功"); break;
            case 12201: DRGameMgr.instance.TalkingData("凤姐", "购买成功"); break;
            case 13201: DRGameMgr.instance.TalkingData("安娜", "购买成功"); break;        
            case 13101: DRGameMgr.instance.TalkingData("犀利哥", "购买成功"); break;        
            case 13301: DRGameMgr.instance.TalkingData("艳后", "购买成功"); break;
            case 13401: DRGameMgr.instance.TalkingData("贞子", "购买成功"); break;
            case 13501: DRGameMgr.instance.TalkingData("美惠子", "购买成功"); break;
            case 13601: DRGameMgr.instance.TalkingData("伟哥", "购买成功"); break;
       }



       // Here l_ack is the stored member item info, not a packet, and TempMemberinfo is the stored
       // member info; both are passed back to the storage setters further down.
       CS_MEMBER_ITEM_INFO l_ack = DRDataStorageMgr.instance.GetMemberItemInfo();
       CS_MEMBER_INFO TempMemberinfo = DRDataStorageMgr.instance.GetMemberInfo();

       CS_ITEM_INFO NewItems = new CS_ITEM_INFO();

        NewItems.m_iItemIndex = i_charID;
        NewItems.m_iQuantity = 1;

        // The character is added before the null and table checks, so it stays added even when the
        // method returns early.
        DRDataStorageMgr.instance.storageCharacterData.AddNewCharacter( NewItems );

        if (l_ack == null || l_ack.m_CharItems[0] == null)
        {
            return;
        }

       if (!DRGameMgr.instance.characterTableData.ContainsKey(l_ack.m_CharItems[0].m_iItemIndex))
       {
            return;
       }

       if (i_tyep == Common.eGoodsType.eGoodsType_Gold)
       {
       }

       if (i_tyep == Common.eGoodsType.eGoodsType_DrillStone)
       {
       }

       int Chari = 0;

       // Chari is the last index of the stored character list, for example 3 when there are four
       // characters; that entry is the one added by index and equipped below.
       Chari = DRDataStorageMgr.instance.GetMemberItemInfo().m_CharItems.Length - 1;

       Debug.Log("TempMemberItemInfo.m_CharItems[0].m_iItemIndex = " + l_ack.m_CharItems[0].m_iItemIndex);
       Debug.Log("TempMemberItemInfo.m_CharItems[1].m_iItemIndex = " + l_ack.m_CharItems[1].m_iItemIndex);


       if (i_tyep == Common.eGoodsType.eGoodsType_DrillStone &&
           DRGameMgr.instance.characterTableData.ContainsKey(l_ack.m_CharItems[Chari].m_iItemIndex))
       {
           Debug.Log("DRGameMgr.instance.characterTableData.ContainsKey =" + l_ack.m_CharItems[Chari].m_iItemIndex);
           DRCharacterData charData;
           DRGameMgr.instance.characterTableData.TryGetValue(l_ack.m_CharItems[Chari].m_iItemIndex, out charData);
       }

       if (i_tyep == Common.eGoodsType.eGoodsType_Gold &&
           DRGameMgr.instance.characterTableData.ContainsKey(l_ack.m_CharItems[Chari].m_iItemIndex))
       {
           Debug.Log("DRGameMgr.instance.characterTableData.ContainsKey = " + l_ack.m_CharItems[Chari].m_iItemIndex);
           DRCharacterData charData;
           DRGameMgr.instance.characterTableData.TryGetValue(l_ack.m_CharItems[Chari].m_iItemIndex, out charData);
       }


        DRDataStorageMgr.instance.SetMemberInfo(TempMemberinfo, false, false);
        DRDataStorageMgr.instance.SetMemberItemInfo(l_ack);

 
       Debug.Log("TempMemberItemInfo.m_CharItems[Chari] ======== " + l_ack.m_CharItems[0]);

       // AddNewCharacterIndex and EquipCharacter both use the entry at Chari, not entry 0 that the
       // checks above looked at.
       DRDataStorageMgr.instance.storageCharacterData.AddNewCharacterIndex(l_ack.m_CharItems[Chari]);

       DRDataStorageMgr.instance.storageCharacterData.EquipCharacter(l_ack.m_CharItems[Chari].m_iItemIndex);
       DRDataStorageMgr.instance.storageCharacterData.RefreshDictionary(DRDataStorageMgr.instance.GetMemberItemInfo().m_CharItems);

       DRMainUIControl.instance.Main_UnitSystem.CharacteControlScript.RefreshItems();

       DRMainUIControl.instance.Main_UnitSystem.CharacteControlScript.EquipCharacterAnimation();

       DRMainVoiceMgr.instance.PlayVoice(DRDataStorageMgr.instance.storageCharacterData.GetCurrentCharacter().Audio_link, DRMainVoiceMgr.eStatusVoice.Get);


       DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.BuyCharacter);

       // As in the buy ACK, the quest panel refresh runs only in the Main_Secne scene.
       if (Application.loadedLevelName == "Main_Secne")
       {
           DRDataStorageMgr.instance.questData.QuestDataRefresh();
           DRMainUIStateMgr.instance.QuestSystem.QuestRefresh();
       }

       DR3DUIViewer.instance.MainMenu3DCharacterModel(DRDataStorageMgr.instance.storageCharacterData.GetEquipCharacter().model_prefab, DRGameMgr.instance.ui3DModelPos);


       DRDataStorageMgr.instance.questData.QuestUpdate(DRQuestData.QuestFuncType.HaveCharacterCount);


       // Logs the item index of every stored character after the update.
       for (int i = 0 ; i < DRDataStorageMgr.instance.GetMemberItemInfo().m_CharItems.Length ; i++ )
       {
           Debug.Log("DRDataStorageMgr.instance.GetMemberItemInfo().m_CharItems[" + i + "].m_iItemIndex " + DRDataStorageMgr.instance.GetMemberItemInfo().m_CharItems[i].m_iItemIndex);
           Debug.Log("i= " + i);
       }


    }


    
    //캐릭터 장착
    public void ON_PACKET_CG_GAME_CHARACTER_EQUIP_ACK(byte[] i_packet)
    {
        // Character equip: the index comes from the equip info in the ACK. Storage, list,
        // animation, the Use voice and the main-menu 3D model are updated in that order.
        PACKET_CG_GAME_CHARACTER_EQUIP_ACK l_ack = new PACKET_CG_GAME_CHARACTER_EQUIP_ACK();

        l_ack = Encrypter.Deserialize<PACKET_CG_GAME_CHARACTER_EQUIP_ACK>(i_packet);

        DRDataStorageMgr.instance.SetEquipItemInfo(l_ack.m_ItemEquipInfo);
        DRDataStorageMgr.instance.storageCharacterData.EquipCharacter(l_ack.m_ItemEquipInfo.m_iCharIndex);
        DRDataStorageMgr.instance.storageCharacterData.RefreshDictionary(DRDataStorageMgr.instance.GetMemberItemInfo().m_CharItems);
        DRMainUIControl.instance.Main_UnitSystem.CharacteControlScript.RefreshItems();

        DRMainUIControl.instance.Main_UnitSystem.CharacteControlScript.EquipCharacterAnimation();

        DRMainVoiceMgr.instance.PlayVoice(DRDataStorageMgr.instance.storageCharacterData.GetCurrentCharacter().Audio_link, DRMainVoiceMgr.eStatusVoice.Use);
       
        DR3DUIViewer.instance.MainMenu3DCharacterModel(DRDataStorageMgr.instance.storageCharacterData.GetEquipCharacter().model_prefab, DRGameMgr.instance.ui3DModelPos);
    }

    //캐릭터 강화
    public void ON_PACKET_CG_GAME_CHARACTER_UPGRADE_ACK(byte[] i_packet)
    {
        // Character upgrade uses the same guards as the pet upgrade, but here member info is
        // stored only after both checks pass.
        PACKET_CG_GAME_CHARACTER_UPGRADE_ACK l_ack = new PACKET_CG_GAME_CHARACTER_UPGRADE_ACK();
 
        l_ack = Encrypter.Deserialize<PACKET_CG_GAME_CHARACTER_UPGRADE_ACK>(i_packet);

        
        if (l_ack.m_MemberItemInfo == null || l_ack.m_MemberItemInfo.m_CharItems[0] == null)
        {
            return;
        }

        if (DRDataStorageMgr.instance.GetMemberItemInfo() == null)
        {
            return;
        }
        
        // The retention tag is looked up by the character index in the upgrade SYN held in
        // CurSendData.
        int charIdx = Encrypter.Deserialize<PACKET_CG_GAME_CHARACTER_UPGRADE_SYN>(CurSendData).m_iCharacterIndex;

        if (DRGameMgr.instance.characterTableData.ContainsKey(charIdx))
        {
            DRCharacterData charData;
            DRGameMgr.instance.characterTableData.TryGetValue(charIdx, out charData);
            DRPluginMgr.instance.retention(charData.ADBrixName);
        }


        DRDataStorageMgr.instance.SetMemberInfo(l_ack.m_MemberInfo, false, false);
        // UpgradeCharacter gets the whole stored character list and the first returned character;
        // the dictionary and list are then rebuilt and the upgrade screen is told the upgrade
        // finished.
        DRDataStorageMgr.instance.storageCharacterData.UpgradeCharacter(DRDataStorageMgr.instance.GetMemberItemInfo().m_CharItems, l_ack.m_MemberItemInfo.m_CharItems[0]);
        DRDataStorageMgr.instance.storageCharacterData.RefreshDictionary(DRDataStorageMgr.instance.GetMemberItemInfo().m_CharItems);
        DRMainUIControl.instance.Main_UnitSystem.CharacteControlScript.RefreshItems();
        DRMainUIControl.instance.Main_UnitSystem.CharacterUpgradeControlScript.CharacterUpgradeComplete();
    }
    #endregion

    #endregion
}
