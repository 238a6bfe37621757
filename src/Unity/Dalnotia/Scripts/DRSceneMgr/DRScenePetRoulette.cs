/*
 * Keeps the client's view of the player's pets for the storage and roulette screens.
 * SetHavePetData builds two dictionaries from the pet table in DRGameMgr. Owned pets are keyed 0,
 * 1, 2 and so on in the order found, and pets on direct sale are keyed by pet table index, with a
 * sale entry dropped once a pet of the same pet_index family is owned. The roulette methods
 * compare a rolled pet with the owned ones to choose a new pet, an upgrade or gold. AddNewPet,
 * AddNewBuypet and UpgradePet then edit both the member item array in DRDataStorageMgr and the
 * owned dictionary.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Rotorz.Tile;

using SimpleJSON;
using LitJson;
using Common.Packet;

public class StoragePetData
{
    /// <summary>
    /// Numeric values do not follow letter order: B is 1, C 2, D 3, A 4 and S 5, so compare grades
    /// by name, not by value.
    /// </summary>
    public enum SummonGrade
    {
        None = 0,

        B = 1,
        C,
        D,
        A,
        S
    }

    /// <summary>
    /// New is a pet whose family is not owned; Upgrade is one whose owned family member is below
    /// its grade's level cap; Gold is one whose owned family member is already at the cap.
    /// </summary>
    public enum SummonRewardType
    {
        None = 0,
        New = 1,
        Gold,
        Upgrade
    }

    //기본 펫 Dictionary
    private Dictionary<int, StoragePet> DefaultPetDictionary;


    //팔려는 펫 Dictionary
    private Dictionary<int, StoragePet> SellPetDictionary;

    //룰렛 소환시 도박 레벨
    private SummonGrade currentSummonGrade = SummonGrade.None;

    //룰렛 소환시 보상 타입
    private SummonRewardType currentSummonRewardType = SummonRewardType.None;

    //룰렛 소환시 돌린 펫데이터
    private DRPetData currentRoulettePet;

    //가장 최근 구매한 펫
    private StoragePet CurrentNewPet;

    public StoragePetData()
	{
	}


    /// <summary>
    /// Empties both dictionaries but keeps them allocated; the roulette state and CurrentNewPet are
    /// left untouched.
    /// </summary>
    public void Clear()
    {
        if (DefaultPetDictionary != null)
        {
            DefaultPetDictionary.Clear();
        }

        if (SellPetDictionary != null)
        {
            SellPetDictionary.Clear();
        }
    }

    //게임 매니져의 펫 테이블과 로컬의 펫 테이블(펫 보유)을 비교해서 딕셔너리에 담아 준다.
    public void SetHavePetData(CS_ITEM_INFO[] infos)
    {
        // tmpTableDic is always the shared pet table from DRGameMgr; it is read here, never
        // changed.
        Dictionary<int, DRPetData> tmpTableDic = null;

        if (tmpTableDic == null)
            tmpTableDic = DRGameMgr.instance.petTableData;

        if (DefaultPetDictionary == null)
            DefaultPetDictionary = new Dictionary<int, StoragePet>();

        // Both dictionaries are cleared before rebuilding, so each call replaces the previous
        // contents completely.
        DefaultPetDictionary.Clear();

        if (SellPetDictionary == null)
            SellPetDictionary = new Dictionary<int, StoragePet>();

        SellPetDictionary.Clear();

        // A sale entry is kept only if it is on the direct-sell list, its object type code is 2,
        // and its object_index exists in the pet table. Dictionary.Add throws if two such entries
        // share a pet index.
        foreach (DRDirectSellData storageGoodsData in DRGameMgr.instance.DirectSellTable.Values)
        {
            if (DRDataStorageMgr.instance.CheckDirectSellList(storageGoodsData.Index))
            {
                if (storageGoodsData.object_type_code == 2)
                {
                    if (tmpTableDic.ContainsKey(storageGoodsData.object_index))
                    {
                        DRPetData tmpPetData;
                        tmpTableDic.TryGetValue(storageGoodsData.object_index, out tmpPetData);

                        StoragePet tmpStoragePetData = new StoragePet();
                        tmpStoragePetData.petIndex = tmpPetData.index;
                        tmpStoragePetData.tableData = tmpPetData;
                        tmpStoragePetData.state = StoragePet.PetState.Sell;
                        tmpStoragePetData.isInfoChange = true;

                        SellPetDictionary.Add(tmpStoragePetData.petIndex, tmpStoragePetData);
                    }
                }
            }
        }
        

       
        // Owned pets get consecutive keys from 0. RefreshDictionary and the Add methods rely on
        // keys running from 0 to Count - 1 with no gaps.
        int tmpPetDictionaryCount = 0;

        // Table rows are the outer loop and item infos the inner one, so owned entries follow pet
        // table order, not server order. An item whose index is not in the table is ignored.
        foreach (DRPetData tmpPetData in tmpTableDic.Values)
        {
            foreach (CS_ITEM_INFO tmpPetItem in infos)
            {
                if (tmpPetItem.m_iItemIndex == tmpPetData.index)
                {
                    StoragePet tmpStoragePetData = new StoragePet();
                    tmpStoragePetData.petIndex = tmpPetData.index;
                    tmpStoragePetData.tableData = tmpPetData;

                    // A pet is Equip only when its item index equals the equipped pet index
                    // exactly; all others are Have.
                    if (tmpPetItem.m_iItemIndex == DRDataStorageMgr.instance.GetEquipItemInfo().m_iPetIndex)
                    {
                        tmpStoragePetData.state = StoragePet.PetState.Equip;
                    }
                    else
                    {
                        tmpStoragePetData.state = StoragePet.PetState.Have;
                    }

                    tmpStoragePetData.isInfoChange = false;

                    DefaultPetDictionary.Add(tmpPetDictionaryCount, tmpStoragePetData);
                    tmpPetDictionaryCount++;

                    //상점에 팔리고 있는 펫 리스트에서 제거한다.
                    bool isDelete = false;
                    StoragePet tmpStoragePetSellData = null;

                    // The match is on pet_index, the family shared by table rows, so owning any
                    // row of a family removes that family's sale entry. Removal waits until after
                    // the loop, because changing a dictionary while enumerating its Values throws.
                    // If several sale entries share the family, only the last one seen is removed.
                    foreach (StoragePet tmp in SellPetDictionary.Values)
                    {
                        if (tmp.tableData.pet_index == tmpPetData.pet_index)
                        {
                            isDelete = true;
                            tmpStoragePetSellData = tmp;
                        }
                    }

                    if (isDelete)
                    {
                        SellPetDictionary.Remove(tmpStoragePetSellData.petIndex);
                    }
                }
            }
        }
    }

    //룰렛 뽑기를 할 펫이 정해진 경우 세팅 해준다.
    public void SetRouletteGradeSetting(SummonGrade grade)
    {
        // Stored only; nothing else in this class reads the grade apart from its getter and the
        // reset.
        currentSummonGrade = grade;
    }

    //룰렛 뽑기를 할 펫의 도박레벨을 반환해준다.
    public SummonGrade GetCurrentRouletteGrade()
    {
        return currentSummonGrade;
    }

    //룰렛 뽑기를 할 펫 데이터를 세팅한다.
    public void SetRouletteDataSetting(int petIndex)
    {
        Dictionary<int, DRPetData> tmpTableDic = null;

        if (tmpTableDic == null)
            tmpTableDic = DRGameMgr.instance.petTableData;

        // currentRoulettePet is reset first and stays null when petIndex is not in the table.
        // DefaultPetDictionary must already be built by SetHavePetData, because it is enumerated
        // without a null check.
        currentRoulettePet = null;

        if (tmpTableDic.ContainsKey(petIndex))
        {
            tmpTableDic.TryGetValue(petIndex, out currentRoulettePet);
        }

        currentSummonRewardType = SummonRewardType.New;

        //획득한 펫의
        foreach (StoragePet tmpPetData in DefaultPetDictionary.Values)
        {
            if (tmpPetData.tableData.pet_index == currentRoulettePet.pet_index)
            {
                currentSummonRewardType = SummonRewardType.Upgrade;

                int tmpMaxPetLevel = 0;

                // The cap comes from the owned pet's grade: D and C 10, B 15, A 20, S 30, and any
                // other grade leaves it at 0. For example, an owned B pet at level 15 gives Gold
                // and one at level 12 gives Upgrade.
                switch (tmpPetData.tableData.grade)
                {
                    case DRPetData.DRGrade.DRGRADE_D:
                        tmpMaxPetLevel = 10;
                        break;

                    case DRPetData.DRGrade.DRGRADE_C:
                        tmpMaxPetLevel = 10;
                        break;

                    case DRPetData.DRGrade.DRGRADE_B:
                        tmpMaxPetLevel = 15;
                        break;

                    case DRPetData.DRGrade.DRGRADE_A:
                        tmpMaxPetLevel = 20;
                        break;

                    case DRPetData.DRGrade.DRGRADE_S:
                        tmpMaxPetLevel = 30;
                        break;
                }

                if (tmpPetData.tableData.level == tmpMaxPetLevel)
                {
                    currentSummonRewardType = SummonRewardType.Gold;
                }

                // Only the first owned pet of the same family is checked.
                break;
            }
        }

        // An Upgrade result is applied at once through UpgradePet. New and Gold leave the item
        // array alone, so a New result still needs AddNewPet.
        if (currentSummonRewardType == SummonRewardType.Upgrade)
        {
            UpgradePet(petIndex);
        }
    }


    /// <summary>
    /// Classifies like SetRouletteDataSetting but without the level cap and without upgrading. It
    /// returns the owned family member's level, or 0 when the family is not owned, and still
    /// overwrites currentRoulettePet and currentSummonRewardType.
    /// </summary>
    public int GetRouletteDataSetting(int petIndex)
    {
        Debug.Log("GetRouletteDataSetting  you wen  ti = " + petIndex);

        int preUpgradeLv = 0;

        Dictionary<int, DRPetData> tmpTableDic = null;

        if (tmpTableDic == null)
            tmpTableDic = DRGameMgr.instance.petTableData;

        currentRoulettePet = null;

        if (tmpTableDic.ContainsKey(petIndex))
        {
            tmpTableDic.TryGetValue(petIndex, out currentRoulettePet);
        }
        
        currentSummonRewardType = SummonRewardType.New;

        //획득한 펫의
        foreach (StoragePet tmpPetData in DefaultPetDictionary.Values)
        {
            Debug.Log("GetRouletteDataSetting petData.tableData.pet_index= " + tmpPetData.tableData.pet_index);
            Debug.Log("GetRouletteDataSetting currentRoulettePet.pet_index= " + currentRoulettePet.pet_index);

            if (tmpPetData.tableData.pet_index == currentRoulettePet.pet_index)
            {
                
                currentSummonRewardType = SummonRewardType.Upgrade;

                Debug.Log("GetRouletteDataSetting petData.tableData.level= " + tmpPetData.tableData.level);

                preUpgradeLv = tmpPetData.tableData.level;

                Debug.Log("DRGameMgr.Constants.MaxPetLevel= " + 10);

                break;
            }
        }

        return preUpgradeLv;
    }

    /// <summary>
    /// Returns the rolled pet's pet_index when its family is owned, otherwise 0, and sets the same
    /// roulette state as the two lookups above.
    /// </summary>
    public int GetRouletteDataIndexSetting(int petIndex)
    {
        int count = 0;

        Dictionary<int, DRPetData> tmpTableDic = null;

        if (tmpTableDic == null)
            tmpTableDic = DRGameMgr.instance.petTableData;

        currentRoulettePet = null;

        if (tmpTableDic.ContainsKey(petIndex))
        {
            tmpTableDic.TryGetValue(petIndex, out currentRoulettePet);
        }

        currentSummonRewardType = SummonRewardType.New;

        //획득한 펫의
        foreach (StoragePet tmpPetData in DefaultPetDictionary.Values)
        {
            if (tmpPetData.tableData.pet_index == currentRoulettePet.pet_index)
            {

                currentSummonRewardType = SummonRewardType.Upgrade;
                Debug.Log("GetRouletteDataSetting petData.tableData.index= " + tmpPetData.tableData.index);
                count = currentRoulettePet.pet_index;

                break;
            }
        }
                
        return count;
    }


    /// <summary>
    /// The equipped index is written to storage even when index is not in the table; in that case
    /// DRGameMgr.EquipPet receives null.
    /// </summary>
    public void EquipPet(int index)
    {
        Dictionary<int, DRPetData> tmpTableDic = null;

        if (tmpTableDic == null)
            tmpTableDic = DRGameMgr.instance.petTableData;

        DRPetData tmpPetData = null;

        if (tmpTableDic.ContainsKey(index))
        {
            tmpTableDic.TryGetValue(index, out tmpPetData);
        }

        DRDataStorageMgr.instance.GetEquipItemInfo().m_iPetIndex = index;

        DRGameMgr.instance.EquipPet(tmpPetData);
    }

    /// <summary>
    /// Replaces the first owned item of the same family with the upgraded row in place, so the
    /// member item array keeps its length.
    /// </summary>
    public void UpgradePet(int petIndex)
    {
        Dictionary<int, DRPetData> tmpTableDic = null;

        if (tmpTableDic == null)
            tmpTableDic = DRGameMgr.instance.petTableData;

        DRPetData tmpPetData = null;

        if (tmpTableDic.ContainsKey(petIndex))
        {
            tmpTableDic.TryGetValue(petIndex, out tmpPetData);
        }

        //소유한 펫 리스트중 업그레이드할 펫과 종류가 같은 펫을 찾는다
        foreach (CS_ITEM_INFO tmpInfo in DRDataStorageMgr.instance.GetMemberItemInfo().m_PetItems)
        {
            DRPetData tmpTableData = null;

            if (tmpTableDic.ContainsKey(tmpInfo.m_iItemIndex))
            {
                tmpTableDic.TryGetValue(tmpInfo.m_iItemIndex, out tmpTableData);
            }

            if (tmpTableData.pet_index == tmpPetData.pet_index)
            {
                // If the replaced item was equipped, equipment moves to the new row. EquipPet then
                // overwrites m_iPetIndex with tmpPetData.index, so the pet_index written just
                // before does not remain.
                if (DRDataStorageMgr.instance.GetEquipItemInfo().m_iPetIndex == tmpTableData.index)
                {
                    DRDataStorageMgr.instance.GetEquipItemInfo().m_iPetIndex = tmpPetData.pet_index;

                    EquipPet(tmpPetData.index);
                }

                tmpInfo.m_iItemIndex = petIndex;
                break;
            }
        }
    }

    public SummonRewardType GetCurrentRewardType()
    {
        return currentSummonRewardType;
    }

    public void AddNewPet(int petIndex)
    {
        
        // CurrentNewPet is cleared first, so after an Upgrade or Gold result GetCurrentNewPet
        // returns null.
        CurrentNewPet = null;

        if (currentSummonRewardType == SummonRewardType.New)
        {
          

            Dictionary<int, DRPetData> tmpTableDic = null;

            if (tmpTableDic == null)
                tmpTableDic = DRGameMgr.instance.petTableData;

            CS_ITEM_INFO tmpNewPet = new CS_ITEM_INFO();
            tmpNewPet.m_iItemIndex = petIndex;
            tmpNewPet.m_iQuantity = 1;

            // Array.Resize allocates an array one slot larger, copies the items and stores it back
            // through ref, and the new item with quantity 1 goes in the last slot. For example, 3
            // pets become 4, with the new one at index 3.
            Array.Resize(ref DRDataStorageMgr.instance.GetMemberItemInfo().m_PetItems, DRDataStorageMgr.instance.GetMemberItemInfo().m_PetItems.Length + 1);
            DRDataStorageMgr.instance.GetMemberItemInfo().m_PetItems[DRDataStorageMgr.instance.GetMemberItemInfo().m_PetItems.Length - 1] = tmpNewPet;

            //테이블 데이터 셋팅
            DRPetData tmpPetData = null;

            if (tmpTableDic.ContainsKey(petIndex))
            {
                tmpTableDic.TryGetValue(petIndex, out tmpPetData);
            }

            //스토리지 데이터 셋팅
            CurrentNewPet = new StoragePet();
            CurrentNewPet.petIndex = tmpPetData.index;
            CurrentNewPet.tableData = tmpPetData;
            CurrentNewPet.state = StoragePet.PetState.Have;
            CurrentNewPet.isInfoChange = true;

            // Using the current Count as the key keeps keys contiguous: with entries 0 to 3, the
            // new pet gets key 4.
            DefaultPetDictionary.Add(DefaultPetDictionary.Count, CurrentNewPet);
        }
    }

    /// <summary>
    /// 펫 상점에서 신규펫 구매시 사용
    /// </summary>
    public void AddNewBuypet(int petIndex)
    {
        // Same steps as AddNewPet without the reward-type check, so it always adds; the sale
        // dictionary is not touched.
        Dictionary<int, DRPetData> tmpTableDic = null;

        if (tmpTableDic == null)
            tmpTableDic = DRGameMgr.instance.petTableData;

        CS_ITEM_INFO tmpNewPet = new CS_ITEM_INFO();
        tmpNewPet.m_iItemIndex = petIndex;
        tmpNewPet.m_iQuantity = 1;

        Array.Resize(ref DRDataStorageMgr.instance.GetMemberItemInfo().m_PetItems, DRDataStorageMgr.instance.GetMemberItemInfo().m_PetItems.Length + 1);
        DRDataStorageMgr.instance.GetMemberItemInfo().m_PetItems[DRDataStorageMgr.instance.GetMemberItemInfo().m_PetItems.Length - 1] = tmpNewPet;

        //테이블 데이터 셋팅
        DRPetData tmpPetData = null;

        if (tmpTableDic.ContainsKey(petIndex))
        {
            tmpTableDic.TryGetValue(petIndex, out tmpPetData);
        }

        //스토리지 데이터 셋팅
        CurrentNewPet = new StoragePet();
        CurrentNewPet.petIndex = tmpPetData.index;
        CurrentNewPet.tableData = tmpPetData;
        CurrentNewPet.state = StoragePet.PetState.Have;
        CurrentNewPet.isInfoChange = true;

        DefaultPetDictionary.Add(DefaultPetDictionary.Count, CurrentNewPet);
    }


    public StoragePet GetCurrentNewPet()
    {
        return CurrentNewPet;
    }

    /// <summary>
    /// Clears the reference only; the pet stays in the dictionary and in the item array.
    /// </summary>
    public void UseNewPet()
    {
        CurrentNewPet = null;
    }

    /// <summary>
    /// Resets the grade, reward type and rolled pet; CurrentNewPet is kept until UseNewPet.
    /// </summary>
    public void RouletteDataResetting()
    {
        currentSummonGrade = SummonGrade.None;
        currentSummonRewardType = SummonRewardType.None;
        currentRoulettePet = null;
    }


    //보유한 펫 리스트를 갱신 시킨다.
    public void RefreshDictionary(CS_ITEM_INFO[] infos)
    {
        Dictionary<int, DRPetData> tmpTableDic = null;

        if (tmpTableDic == null)
            tmpTableDic = DRGameMgr.instance.petTableData;


        //기존 펫 리스트의 변경된 사항을 적용시켜준다.
        for (int dicCount = 0; dicCount < DefaultPetDictionary.Count; dicCount++)
        {
            if ( DefaultPetDictionary[dicCount] == null)
            {
                continue;
            }
            
            //우선 새로 받은 리스트중 내가 가지고 있지 않는 펫인 경우 갱신해준다.
            foreach (CS_ITEM_INFO tmpPetItem in infos)
            {
                DRPetData tmpPetData = null;

                if (tmpTableDic.ContainsKey(tmpPetItem.m_iItemIndex))
                {
                    tmpTableDic.TryGetValue(tmpPetItem.m_iItemIndex, out tmpPetData);
                }

                if ( tmpPetData.pet_index == DefaultPetDictionary[dicCount].tableData.pet_index)
                {
                    // An entry is rewritten when its family appears in infos and it is not already
                    // Have at that exact row. The break then skips the remaining infos for this
                    // entry, including their sale removals.
                    if (DefaultPetDictionary[dicCount].state != StoragePet.PetState.Have || DefaultPetDictionary[dicCount].petIndex != tmpPetData.index )
                    {
                        DefaultPetDictionary[dicCount].isInfoChange = true;
                        DefaultPetDictionary[dicCount].petIndex = tmpPetData.index;
                        DefaultPetDictionary[dicCount].tableData = tmpPetData;
                        DefaultPetDictionary[dicCount].state = StoragePet.PetState.Have;
                        break;
                    }
                }

                //상점에 팔리고 있는 펫 리스트에서 제거한다.
                if (SellPetDictionary.ContainsKey(tmpPetItem.m_iItemIndex))
                {
                    SellPetDictionary.Remove(tmpPetItem.m_iItemIndex);
                }
            }

            //내가 가지고 있지 않는 펫으로 판명난 펫 중 장착중인 펫 리스트를 갱신한다.
            if (DefaultPetDictionary[dicCount].petIndex == DRDataStorageMgr.instance.GetEquipItemInfo().m_iPetIndex)
            {
                DefaultPetDictionary[dicCount].state = StoragePet.PetState.Equip;
                DefaultPetDictionary[dicCount].isInfoChange = true;
            }
        }
    }

    public DRPetData GetCurrentRoulettePet()
    {
        return currentRoulettePet;
    }
    
    public Dictionary<int, StoragePet> GetSellPetDictionary()
    {
        if (SellPetDictionary == null)
            SellPetDictionary = new Dictionary<int, StoragePet>();

        return SellPetDictionary;
    }

    /// <summary>
    /// Creates an empty dictionary on first use, so callers get a non-null dictionary even before
    /// SetHavePetData; GetSellPetDictionary does the same.
    /// </summary>
    public Dictionary<int, StoragePet> GetDefaultPetDictionary()
    {
        if (DefaultPetDictionary == null)
            DefaultPetDictionary = new Dictionary<int, StoragePet>();

        return DefaultPetDictionary;
    }

    /// <summary>
    /// Returns the skill function row for the pet's held_func, or null when that id is not in
    /// SkillFuncTable.
    /// </summary>
    public DRSkillFuncData GetCurrentPetHeldEffectInfo(DRPetData currentPetData)
    {
        Dictionary<int, DRSkillFuncData> SkillFuncData = null;

        if (SkillFuncData == null)
            SkillFuncData = DRGameMgr.instance.SkillFuncTable;

        DRSkillFuncData tmpSkillFuncInfo = null;

        if (SkillFuncData.ContainsKey(currentPetData.held_func))
        {
            SkillFuncData.TryGetValue(currentPetData.held_func, out tmpSkillFuncInfo);

            return tmpSkillFuncInfo;
        }

        return null;
    }
    //펫을 장착해서 도감에 몬스터가 추가 되었는지
    public bool EquipPetPetCheck(int petIndex)
    {
        // Returns false for every petIndex.
        return false;
    }
}

/// <summary>
/// One entry in the owned or sale dictionaries. petIndex holds tableData.index, as every method in
/// StoragePetData that fills an entry sets it.
/// </summary>
public class StoragePet
{
    public enum PetState
    {
        None = 0,
        Have,
        Equip,
        Sell,
    }

    public int petIndex;
    public DRPetData tableData;

    //펫의 상태
    public PetState state;

    //애니메이션 해줄 정보가 업데이트 되었는지
    public bool isInfoChange;
}
