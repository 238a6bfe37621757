/*
 * Handles a few server acknowledgement packets and applies granted rewards to local storage and
 * the UI. Each ACK handler deserializes the incoming bytes. It also deserializes CurSendData, the
 * last request sent, to recover fields the reply does not carry, so a handler gives correct
 * results only while CurSendData still holds its matching request. RewardSetting merges the first
 * character, relic, pet and booster entry of a reward into the stored member item arrays and
 * refreshes the matching UI lists as it goes. Small helpers wrap an Android activity call, a
 * stored provider-name string, and the start and end of an analytics session.
 */
using UnityEngine;
using Common.Packet;
using Common.Util;
using System;

public partial class DRNetworkMgr : MonoBehaviour
{
   /// <summary>
   /// Received Packet
   /// </summary>
   public enum Packet_Ack_Event
   {
      /// <summary>
      /// None is the first member and so the value 0 that an unset field of this type holds.
      /// </summary>
      None,
      LoginAuthSuccess,    //auth packet 수신.
      LoginSuccess,
      LoginDevSuccess,
      LogOutSuccess,
      UnRegisterSuccess,
      GoogleBillingSuccess,
      BuyGoldforDrillStoneSuccess,
      BuyTicketforDrillStoneSuccess,
      BankError,
      LoginAndKaKaoDataSuccess,
      Event_Gachya_Success,
      Event_Ticket_Count_AckSuccess,
      Notice_And_EventInfoAckSuccess,
      Friend_Boast_Reward_AckSuccess,  // 친구찜 시스템
      Friend_Ranking_AckSuccess,
      Event_Coupon_Reward_AckSuccess,
      Event_Coupon_Reward_AckFail,

      Error,
      Event_None,
   };

   /// <summary>
   /// Packet Base Data
   /// </summary>
   public static class Constants
   {
      public const string CG_USER_GOLD_SYN = "CG_USER_GOLD_SYN=";   //GoldData
      
      // Game Connect URL
      #region REAL_CONNECT
      public const string GAMESERVER_DNS_IOS = "http://cdn-a.example/DNS/DNS_0001.txt";
      /// <summary>
      /// Server address list locations per platform; the iOS and dev entries hold the same value.
      /// </summary>
      public const string GAMESERVER_DNS_AOS = "http://cdn-b.example/DNS/DNS_0001.txt";
      public const string GAMESERVER_DNS_DEV = "http://cdn-a.example/DNS/DNS_0001.txt";

      public const string ASSETBUNDLE_PATCH_URL_STANDALONE = "http://cdn-c.example/abp/assetbundlepatchlist_pc.txt";
      public const string ASSETBUNDLE_PATCH_URL_IOS = "http://cdn-a.example/assetbundlepatchlist_ios.txt";
      public const string ASSETBUNDLE_PATCH_URL_AOS = "http://patch.example/abp/assetbundlepatchlist_aos.txt";      
      public const string ASSETBUNDLE_PATCH_NOTICE = "http://cdn-b.example/patchnotice/patchnotice_0001.txt";
      #endregion

      #region DEV_CONNECT
     
      public const string ASSETBUNDLE_DEV_PATCH_NOTICE = "http://cdn-c.example/patchnotice/patchnotice_0001.txt";
	
      #endregion
      public const string FULLCLIENT_PATCH_INFO_AOS = "http://cdn-b.example/review/payoomg_patch_aos.txt";
      public const string FULLCLIENT_PATCH_INFO_IOS = "http://cdn-d.example/payokakao_patch_ios.txt";
      public const string CROSSBANNER_INFO = "http://203.0.113.10/cross/cross_banner.txt";

      public const int MAX_SEND_PACKET_RETRY = 30;     // 최대 재발송 횟수.
      public const float LIMIT_SEND_PACKET_TIME = 3.0f;   //초
   };

   //result logic
   public void ON_PACKET_CG_COMMUNITY_REQUEST_FRIENDS_DETAIL_INFO_ACK(byte[] i_packet)
   {
      PACKET_CG_COMMUNITY_REQUEST_FRIENDS_DETAIL_INFO_ACK recv_packet = new PACKET_CG_COMMUNITY_REQUEST_FRIENDS_DETAIL_INFO_ACK();
      recv_packet = Encrypter.Deserialize<PACKET_CG_COMMUNITY_REQUEST_FRIENDS_DETAIL_INFO_ACK>(i_packet);

      //재전송 패킷.....
      var resend_slot_packet = Encrypter.Deserialize<PACKET_CG_COMMUNITY_REQUEST_FRIENDS_DETAIL_INFO_SYN>(CurSendData);

      // The reply has no friend id, so it is read from the request still held in CurSendData; this
      // handler relies on that buffer not having been replaced by another send.
      long serviceNo = resend_slot_packet.m_FriendNo;

      DRMainUIStateMgr.UserDetailInfo userDetailInfo;
      userDetailInfo = new DRMainUIStateMgr.UserDetailInfo();

      // Equipped relics come from the reply itself; every other field comes from locally cached
      // ranking data.
      userDetailInfo.EquipRelicID_1 = recv_packet.m_iRelic1;
      userDetailInfo.EquipRelicID_2 = recv_packet.m_iRelic2;
      userDetailInfo.EquipRelicID_3 = recv_packet.m_iRelic3;

      // Score, character, pet, depth and level are filled only when cached best-score info exists
      // for this friend; otherwise the popup gets the three relics and default values for the
      // rest.
      var bestscore_info = DRDataStorageMgr.instance.GetBestScoreInfo(serviceNo);
      if (bestscore_info != null)
      {
         userDetailInfo.BestScore = bestscore_info.m_Score;
         userDetailInfo.CharID = bestscore_info.m_CharacterIndex;
         userDetailInfo.PetID = bestscore_info.m_PetIndex;
         userDetailInfo.BestDepth = bestscore_info.m_Deep;
         userDetailInfo.PetID = bestscore_info.m_PetIndex;
         userDetailInfo.UserLV = bestscore_info.m_Level;

         var bestScoreRankInfo = DRDataStorageMgr.instance.GetTotalCurRankersInfo();
         // Linear search over all cached rankers for a matching user number; nickname, image url
         // and service number stay at their defaults if none match.
         foreach (var friendinfo in bestScoreRankInfo.Values)
         {
            if (serviceNo == friendinfo.Best_Score_info.m_UserNo)
            {
               userDetailInfo.nickName = friendinfo.NickName;
               userDetailInfo.userTextureUrl = friendinfo.ImageUrl;

               userDetailInfo.serviceNo = friendinfo.Best_Score_info.m_ServiceNo;
               break;
            }
         }
      }
      // The info is shown in the ranking panel whether or not the lookups above found anything.
      DRMainUIStateMgr.instance.BLD_Ranking.GetComponent<DRClickRanking>().OnShowPlayerInfo(userDetailInfo, false);
   }
   // 친구 초대 했는지 ACK를 받고나서 호출됨
   public void ON_PACKET_CG_COMMUNITY_FRIEND_INVITE_CHECK_ACK(byte[] i_packet)
   {
      PACKET_CG_COMMUNITY_FRIEND_INVITE_CHECK_ACK recv_packet = new PACKET_CG_COMMUNITY_FRIEND_INVITE_CHECK_ACK();
      recv_packet = Encrypter.Deserialize<PACKET_CG_COMMUNITY_FRIEND_INVITE_CHECK_ACK>(i_packet);
      // Stays empty if the request cannot be recovered from CurSendData, in which case a
      // successful invite passes an empty id to SetInviteID.
      string m_FriendServiceNo = string.Empty;

      var recv_Friend = Encrypter.Deserialize<PACKET_CG_COMMUNITY_FRIEND_INVITE_CHECK_SYN>(CurSendData);
      if (recv_Friend != null)
      {
         m_FriendServiceNo = recv_Friend.m_FriendServiceNo;
      }

      // FailedNo 0 means success and 1 the daily limit; any other value, including unexpected
      // codes, falls through to the overall-limit popup.
      if (recv_packet.m_FailedNo == 0) //친구 초대 성공
      {
         //친구 초대가 되었으니 캐쉬 사용에 따른 다이알로그 표시
         DRPlatformMgr.instance.SetInviteID(m_FriendServiceNo);
         DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.Friends_Invite);
      }
      else if (recv_packet.m_FailedNo == 1) //오늘 초대할 수 있는 횟수 소진
      {
         DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.over_Today_Friends_Invite);
      }
      else // 전체 횟수 초대 소진
      {
         DRMainUIStateMgr.instance.OnPopupMsg(DRMainUIStateMgr.PopupState.over_Friends_Invite);
      }
   }

   /// <summary>
   /// Merges one reward into the stored member and equip info. Each kind of item is handled only
   /// when its array in m_MemberItemInfo is non-null, and only element 0 of that array is read.
   /// Returns pet data only when a pet was granted, otherwise null.
   /// </summary>
   private PetTempData RewardSetting(CS_MEMBER_INFO m_MemberInfo, CS_MEMBER_ITEM_INFO m_MemberItemInfo, CS_ITEM_EQUIP_INFO m_ItemEquipInfo)
   {
      PetTempData petTempData = null;
      #region Reward Item Setting
      if (m_MemberItemInfo != null && m_MemberItemInfo.m_CharItems != null)
      {
         // 캐릭터
         if (DRDataStorageMgr.instance.storageCharacterData.HaveCharacterCheck(m_MemberItemInfo.m_CharItems[0].m_iItemIndex) == true)
         {
            // Already-owned character: the stored entry is upgraded using the granted item, then
            // the lookup dictionary and the character list UI are rebuilt from the stored array.
            DRDataStorageMgr.instance.storageCharacterData.UpgradeCharacter(DRDataStorageMgr.instance.GetMemberItemInfo().m_CharItems,
                                                                            m_MemberItemInfo.m_CharItems[0]);
            DRDataStorageMgr.instance.storageCharacterData.RefreshDictionary(DRDataStorageMgr.instance.GetMemberItemInfo().m_CharItems);
            DRMainUIControl.instance.Main_UnitSystem.CharacteControlScript.RefreshItems();
         }
         else
         {
            // A new character is added before RefreshDictionary runs, so the rebuilt dictionary
            // includes it.
            DRDataStorageMgr.instance.storageCharacterData.AddNewCharacter(m_MemberItemInfo.m_CharItems[0]);
            DRDataStorageMgr.instance.storageCharacterData.RefreshDictionary(DRDataStorageMgr.instance.GetMemberItemInfo().m_CharItems);
            DRMainUIControl.instance.Main_UnitSystem.CharacteControlScript.RefreshItems();
         }
      }
      if (m_MemberItemInfo != null && m_MemberItemInfo.m_RelicItems != null)
      {
         // 유물
         DRClickRelic RelicSlotSelection = DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>();
         // The relic panel receives the new relic id before the stored array changes.
         RelicSlotSelection.SetIdentifyRelicID(m_MemberItemInfo.m_RelicItems[0].m_iItemIndex);
         bool isUpgraded = false;
         int count = 0;
         int preIdentifyID = 0;
         // Relics sharing a maxlv_index count as one line. The first stored relic whose
         // maxlv_index equals the granted relic's is replaced in place, and its old id becomes
         // preIdentifyID. Example: with stored [A, B] and a granted C that has B's maxlv_index,
         // count reaches 1, B's id is saved, and slot 1 becomes C.
         if (DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems != null)
         {
            foreach (CS_ITEM_INFO itemCS in DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems)
            {
               if (DRGameMgr.instance.relicTableData[itemCS.m_iItemIndex].maxlv_index ==
                  DRGameMgr.instance.relicTableData[m_MemberItemInfo.m_RelicItems[0].m_iItemIndex].maxlv_index)
               {
                  isUpgraded = true;
                  // If the replaced relic was the panel's current selection, the selection moves
                  // to the replacement.
                  if (itemCS.m_iItemIndex == RelicSlotSelection.RelicIndex)
                  {
                     RelicSlotSelection.RelicIndex = m_MemberItemInfo.m_RelicItems[0].m_iItemIndex;
                  }
                  preIdentifyID = DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[count].m_iItemIndex;
                  DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[count] = m_MemberItemInfo.m_RelicItems[0];
                  break;
               }
               count++;
            }
         }
         // No matching line: the relic is appended, or the reward array itself is adopted when
         // nothing is stored. preIdentifyID is then the granted id.
         if (!isUpgraded)
         {
            if (DRDataStorageMgr.instance.GetMemberItemInfo() != null && DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems != null)
            {
               // Array.Resize creates a new array one element longer and copies the old items into
               // it; passing by ref re-points the stored field, so the last slot (Length - 1) can
               // take the relic.
               Array.Resize(ref DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems, DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems.Length + 1);
               DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems[DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems.Length - 1] = m_MemberItemInfo.m_RelicItems[0];
            }
            else
            {
               DRDataStorageMgr.instance.GetMemberItemInfo().m_RelicItems = m_MemberItemInfo.m_RelicItems;
            }
            preIdentifyID = m_MemberItemInfo.m_RelicItems[0].m_iItemIndex;
         }
         RelicSlotSelection.SetPreIdentifyRelicID(preIdentifyID);

         RelicSlotSelection.GetResultDesc();

         // For each of the three slots, if the relic currently equipped in the game matches the
         // stored equip record and new equip info was supplied, the slot is re-equipped from the
         // table with the new index and the slot object is renamed to that index.
         if (DRGameMgr.instance.GetEquipRelic(1).Index == DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex1 &&
            m_ItemEquipInfo != null)
         {
            DRGameMgr.instance.UnequipRelic(1);
            DRGameMgr.instance.EquipRelic(1, DRGameMgr.instance.relicTableData[m_ItemEquipInfo.m_iRelicIndex1]);
            DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>().RelicEquipSlot1.name
               = m_ItemEquipInfo.m_iRelicIndex1.ToString();
         }

         if (DRGameMgr.instance.GetEquipRelic(2).Index == DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex2 &&
            m_ItemEquipInfo != null)
         {
            DRGameMgr.instance.UnequipRelic(2);
            DRGameMgr.instance.EquipRelic(2, DRGameMgr.instance.relicTableData[m_ItemEquipInfo.m_iRelicIndex2]);
            DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>().RelicEquipSlot2.name
               = m_ItemEquipInfo.m_iRelicIndex2.ToString();
         }
         if (DRGameMgr.instance.GetEquipRelic(3).Index == DRDataStorageMgr.instance.GetEquipItemInfo().m_iRelicIndex3 &&
            m_ItemEquipInfo != null)
         {
            DRGameMgr.instance.UnequipRelic(3);
            DRGameMgr.instance.EquipRelic(3, DRGameMgr.instance.relicTableData[m_ItemEquipInfo.m_iRelicIndex3]);
            DRMainUIStateMgr.instance.BLD_Relic.GetComponent<DRClickRelic>().RelicEquipSlot3.name
               = m_ItemEquipInfo.m_iRelicIndex3.ToString();
         }
         // The stored equip info is replaced only after the three slot checks, because those
         // checks compare against the old record. This assignment runs even when m_ItemEquipInfo
         // is null.
         DRDataStorageMgr.instance.SetEquipItemInfo(m_ItemEquipInfo);
         
         // The selection sprite is refreshed for the granted relic id.
         RelicSlotSelection.renewRelicSelectSprite(m_MemberItemInfo.m_RelicItems[0].m_iItemIndex);
      }
      if (m_MemberItemInfo != null && m_MemberItemInfo.m_PetItems != null)
      {
         // 소환수
         DRDataStorageMgr.instance.storagePetData.SetRouletteDataSetting(m_MemberItemInfo.m_PetItems[0].m_iItemIndex);
         // The pet is added by index, then the dictionary is rebuilt from the stored pet array and
         // the pet list UI is refreshed.
         DRDataStorageMgr.instance.storagePetData.AddNewPet(m_MemberItemInfo.m_PetItems[0].m_iItemIndex);
         DRDataStorageMgr.instance.storagePetData.RefreshDictionary(DRDataStorageMgr.instance.GetMemberItemInfo().m_PetItems);
         DRMainUIControl.instance.Main_UnitSystem.PetControlScript.RefreshItems();
         // Marked as a new pet, never an upgrade, in this path.
         petTempData = new PetTempData();
         petTempData.petId = m_MemberItemInfo.m_PetItems[0].m_iItemIndex;
         petTempData.isUpgrade = false;
      }
      if (m_MemberItemInfo != null && m_MemberItemInfo.m_BoosterItems != null)
      {
         // 부스터
         // 유지註 : 수량
         int tempQuantity = 0;
         // The reward quantity is a new total, not an increment, so the shop stack grows by the
         // difference from the stored count. Example: stored 3 and reward 5 make AddStackItem
         // receive 2.
         if (DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems != null)
         {
            foreach (CS_ITEM_INFO boosterCS in DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems)
            {
               // Check if Booster item is already exists and I add Item
               if (boosterCS.m_iItemIndex == m_MemberItemInfo.m_BoosterItems[0].m_iItemIndex)
               {
                  tempQuantity = boosterCS.m_iQuantity;
                  int quantity = m_MemberItemInfo.m_BoosterItems[0].m_iQuantity;
                  DRMainUIStateMgr.instance.BLD_Store.GetComponent<DRClickShop>().AddStackItem(m_MemberItemInfo.m_BoosterItems[0].m_iItemIndex, true, quantity - tempQuantity);
                  break;
               }
            }
         }
         // A second pass writes the new total into the stored entry; isNewItem stays true only
         // when no stored entry has the same index.
         bool isNewItem = true;           // Check if new Booster Item
         if (DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems != null)
         {
            int count = 0;
            foreach (CS_ITEM_INFO boosterCS in DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems)
            {
               if (boosterCS.m_iItemIndex == m_MemberItemInfo.m_BoosterItems[0].m_iItemIndex)
               {
                  DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems[count].m_iQuantity = m_MemberItemInfo.m_BoosterItems[0].m_iQuantity;
                  isNewItem = false;
                  break;
               }
               count++;
            }
         }

         if (isNewItem)
         {
            // With no stored boosters the reward array becomes the stored array; otherwise the
            // booster is appended. In both cases the shop stack grows by the full reward quantity.
            if (DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems == null)
            {
               DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems = m_MemberItemInfo.m_BoosterItems;
               DRMainUIStateMgr.instance.BLD_Store.GetComponent<DRClickShop>().AddStackItem(m_MemberItemInfo.m_BoosterItems[0].m_iItemIndex, true, 
                  m_MemberItemInfo.m_BoosterItems[0].m_iQuantity);
            }
            else
            {
               Array.Resize(ref DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems, DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems.Length + 1);
               DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems[DRDataStorageMgr.instance.GetMemberItemInfo().m_BoosterItems.Length - 1] = m_MemberItemInfo.m_BoosterItems[0];
               DRMainUIStateMgr.instance.BLD_Store.GetComponent<DRClickShop>().AddStackItem(m_MemberItemInfo.m_BoosterItems[0].m_iItemIndex, true, 
                  m_MemberItemInfo.m_BoosterItems[0].m_iQuantity);

            }
         }
      }
      #endregion
      // Null unless the reward included a pet.
      return petTempData;
   }

   /// <summary>
   /// Calls a named method with one string argument on the current activity, taken from the player
   /// class's static currentActivity field; the using blocks dispose both Java references when the
   /// call returns.
   /// </summary>
   public void JniAndroid(string methodName, string parameter)
   {

      using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
      {
         using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
         {
            jo.Call(methodName, parameter);
         }
      }

   }
   /// <summary>
   /// Returns sim as stored, including null if it was never set.
   /// </summary>
   public string getProvidersName()
   {
      return sim;
   }

   /// <summary>
   /// Stores the value with no checks; null or empty strings are kept as given.
   /// </summary>
   public void setProvidersName(string res)
   {
   
      sim = res;
    
   }

   /// <summary>
   /// Result returned by RewardSetting for a granted pet.
   /// </summary>
   public class PetTempData
   {
      public int petId;
      public bool isUpgrade;
   }

   #region TalkData Coding ZZ
   /// <summary>
   /// Starts the analytics session with an app id and a channel id, but only when DRGameMgr's
   /// isTalkingData flag is set.
   /// </summary>
   private void Start_TalkingData()
   {
      if (DRGameMgr.instance.isTalkingData)
      {
         Debug.Log("启动 TalkingData ==============================");
         TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID", "YOUR_TALKINGDATA_CHANNEL_ID");
      }
   }
   /** 游戏退出时添加调用 */
   private void OnDestory_TalkingData()
   {
      // Checks the same flag as the start call, so start and end stay paired as long as the flag
      // does not change between them.
      if (DRGameMgr.instance.isTalkingData)
      {
         Debug.Log("关闭 TalkingData ==============================");
         TalkingDataGA.OnEnd();
      }
   }
   #endregion
}
