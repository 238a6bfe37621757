/*
 * Builds and runs a pet book panel. On Start it reads the pet table and creates one entry object
 * for each level-1 pet that the member owns, or that is flagged to show in the book, and lays the
 * entries out in four rows. Each entry is named by its table key, and OnEnable, the delayed press
 * and ClickPetBookList all find entries and their table rows through that name. SelectedPetBook
 * holds the chosen key, which drives the rank sprite and the three detail labels. Every time the
 * panel is shown, OnEnable refreshes the selection and lock icons, then replays a press on the
 * selected entry.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DRClickPetBook : BasePanelControl
{
   


    /// <summary>
    /// Rank sprite for the selected pet; it is set from that pet's grade with Img_class_* names.
    /// </summary>
    public UISprite      Btn_Pet_Book_Rank;
    public UILabel      Cha_Name_Label_01;
    public UILabel      Cha_Ability_Label_01;
    public UILabel      Cha_Ability_Label_02;
   
    /// <summary>
    /// Template that is instantiated once for each book entry and parented under
    /// Btn_Pet_Book_Panel.
    /// </summary>
    public GameObject      PetBook_Child;
   
    public UIDraggablePanel     Btn_Pet_Book_Panel;

   
    /// <summary>
    /// Holds a PetTable key, not a child position, so it can be used directly as an index into
    /// PetTable and as a child name.
    /// </summary>
    private int SelectedPetBook;
   
   

    Dictionary<int, DRPetData> PetTable;
    /// <summary>
    /// Maps a running position (0..Count-1) to a PetTable key, following the dictionary's
    /// enumeration order.
    /// </summary>
    public Dictionary<int, int> IndexRefer;
    /// <summary>
    /// Spacing used both between columns (x) and between rows (y).
    /// </summary>
    float interval = 187f;

    void OnDestroy()
    {
        Btn_Pet_Book_Rank    = null;
        Cha_Name_Label_01     = null;
        Cha_Ability_Label_01 = null;
        Cha_Ability_Label_02 = null;
       

        PetBook_Child    = null;
      

        Btn_Pet_Book_Panel  = null;
        PetTable        = null;

        // Clears the map before dropping it; PetTable is only dereferenced, since the table
        // manager owns it.
        if (IndexRefer != null)
        {
            IndexRefer.Clear();
            IndexRefer = null;
        }

    }
    void Start()
    {
        PetTable = (Dictionary<int, DRPetData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.PetTable);

        IndexRefer = new Dictionary<int, int>();

        int indexing = 0;
        foreach(int key in PetTable.Keys)
        {
            IndexRefer.Add(indexing,key);
            indexing++;
        }

        #region SetUI
        GameObject Btn_Pet_Book_Object = null;
        bool isfirst = true;
        
        int EnabledPetIndex = 0;
        
        int DCnt = 0;
        int CCnt = 0;
        int BCnt = 0;
        int ACnt = 0;
        int SCnt = 0;
        for (int i = 0; i < PetTable.Count; i++)
        {
            // Only level-1 rows become entries, so each pet appears at most once whatever its
            // other levels.
            if (PetTable[IndexRefer[i]].level != 1)
                continue;

           
            bool dressed_pet = false;
            // Ownership matches on pet_index rather than on the item key, so an owned item of any
            // level unlocks the level-1 entry; missing item info counts as not owned.
            if(DRDataStorageMgr.instance.GetMemberItemInfo()!=null && DRDataStorageMgr.instance.GetMemberItemInfo().m_PetItems!=null)
            {
                foreach (Common.Packet.CS_ITEM_INFO petItem in DRDataStorageMgr.instance.GetMemberItemInfo().m_PetItems)
                {
                    if (PetTable.ContainsKey(petItem.m_iItemIndex) &&
                        PetTable[petItem.m_iItemIndex].pet_index == PetTable[IndexRefer[i]].pet_index)
                    {
                        dressed_pet = true;
                        break;
                    }
                }
            }

            // Unowned pets with show_book 0 get no entry at all, while owned pets always appear.
            if (!dressed_pet)
            {
                if (PetTable[IndexRefer[i]].show_book == 0)
                    continue;
            }

            Btn_Pet_Book_Object = Instantiate(PetBook_Child) as GameObject;
            Btn_Pet_Book_Object.transform.parent = Btn_Pet_Book_Panel.transform;
            // Hooks the entry into the draggable panel and gives it a back reference to this
            // object, so the entry can reach the panel.
            Btn_Pet_Book_Object.GetComponent<UIDragPanelContents>().draggablePanel = Btn_Pet_Book_Panel;

            Btn_Pet_Book_Object.GetComponent<DRShowPetBookList>().Pet_Book = this.gameObject;


            Btn_Pet_Book_Object.transform.FindChild("Btn_Pet_Book_Select").gameObject.SetActive(false);

            // The first entry created becomes the default selection and fills the detail labels.
            if (isfirst == true)
            {
                SelectedPetBook = IndexRefer[i];
                Btn_Pet_Book_Object.transform.FindChild("Btn_Pet_Book_Select").gameObject.SetActive(true);

                // A grade outside these five cases leaves the sprite as it was.
                switch (PetTable[SelectedPetBook].grade)
                {
                    case DRPetData.DRGrade.DRGRADE_D: Btn_Pet_Book_Rank.spriteName = "Img_class_d"; break;
                    case DRPetData.DRGrade.DRGRADE_C: Btn_Pet_Book_Rank.spriteName = "Img_class_c"; break;
                    case DRPetData.DRGrade.DRGRADE_B: Btn_Pet_Book_Rank.spriteName = "Img_class_b"; break;
                    case DRPetData.DRGrade.DRGRADE_A: Btn_Pet_Book_Rank.spriteName = "Img_class_a"; break;
                    case DRPetData.DRGrade.DRGRADE_S: Btn_Pet_Book_Rank.spriteName = "Img_class_s"; break;
                }

                Cha_Name_Label_01.text     = "LV.1 " + PetTable[SelectedPetBook].name;
                Cha_Ability_Label_01.text  = PetTable[SelectedPetBook].pet_desc;
                Cha_Ability_Label_02.text  = PetTable[SelectedPetBook].upg_desc1;

                

                isfirst = false;
            }

         
            // The lock overlay is hidden only for owned pets.
            if (dressed_pet)
            {
                Btn_Pet_Book_Object.transform.FindChild("Btn_Pet_Book_lock").gameObject.SetActive(false);
            }
            else
            {
                Btn_Pet_Book_Object.transform.FindChild("Btn_Pet_Book_lock").gameObject.SetActive(true);
            }


            Btn_Pet_Book_Object.transform.FindChild("Btn_Pet_Book_Pet").GetComponent<UISprite>().spriteName = PetTable[IndexRefer[i]].icon_rsc;

           
         
            // Entries fill columns top to bottom, then move left. For example, n=5 gives row 5%4=1
            // and CCnt=1, so the entry lands at x=224-187=37, y=280-187=93.
            int n = EnabledPetIndex;

            if (n % 4 == 0)
            {
                Btn_Pet_Book_Object.transform.localPosition = new Vector3(224 - interval * DCnt, 280, -2f);
                DCnt++;
            }
            else if (n % 4 == 1)
            {
                Btn_Pet_Book_Object.transform.localPosition = new Vector3(224 - interval * CCnt, 280 - interval, -2f);
                CCnt++;
            }
            else if (n % 4 == 2)
            {
                Btn_Pet_Book_Object.transform.localPosition = new Vector3(224 - interval * BCnt, 280 - interval * 2, -2f);
                BCnt++;
            }
            else if (n % 4 == 3)
            {
                Btn_Pet_Book_Object.transform.localPosition = new Vector3(224 - interval * ACnt, 280 - interval * 3, -2f);
                ACnt++;
            }

            Btn_Pet_Book_Object.transform.localScale = new Vector3(1f, 1f, 1f);
            // Entries are rotated 270 degrees on z, so the whole grid is drawn turned a quarter.
            Btn_Pet_Book_Object.transform.localEulerAngles = new Vector3(0f, 0f, 270f);

            // The key stored as the object name is what int.Parse and FindChild later rely on.
            Btn_Pet_Book_Object.name = IndexRefer[i].ToString();

            // Any grade other than S, A, B or C falls back to the D base sprite.
            switch (PetTable[IndexRefer[i]].grade)
            {
                case DRPetData.DRGrade.DRGRADE_S: Btn_Pet_Book_Object.transform.FindChild("Btn_Pet_Book_Base").GetComponent<UISprite>().spriteName = "Img_pet_s"; break;
                case DRPetData.DRGrade.DRGRADE_A: Btn_Pet_Book_Object.transform.FindChild("Btn_Pet_Book_Base").GetComponent<UISprite>().spriteName = "Img_pet_a"; break;
                case DRPetData.DRGrade.DRGRADE_B: Btn_Pet_Book_Object.transform.FindChild("Btn_Pet_Book_Base").GetComponent<UISprite>().spriteName = "Img_pet_b"; break;
                case DRPetData.DRGrade.DRGRADE_C: Btn_Pet_Book_Object.transform.FindChild("Btn_Pet_Book_Base").GetComponent<UISprite>().spriteName = "Img_pet_c"; break;
                default: Btn_Pet_Book_Object.transform.FindChild("Btn_Pet_Book_Base").GetComponent<UISprite>().spriteName = "Img_pet_d"; break;
            }
            

            // Counts only created entries, so skipped rows leave no holes in the grid.
            EnabledPetIndex++;
        }
        #endregion

    }

    void OnEnable()
    {
        #region RefreshUI
        bool isOn = false;
        bool isfirst = true;
        // Selection and lock icons are rebuilt on every enable, because owned items may have
        // changed since Start.
        for (int i = 0; i < Btn_Pet_Book_Panel.transform.childCount; i++)
        {
            Btn_Pet_Book_Panel.transform.GetChild(i).FindChild("Btn_Pet_Book_Select").gameObject.SetActive(false);

            if (isfirst)
            {
                Debug.Log("iCnt = " +i);
                // Probes IndexRefer at position 0; if this throws, the whole refresh stops and the
                // delayed press is never started.
                try
                {
                    Debug.Log("IndexRefer[iCnt]==null = " + IndexRefer[i]);
                }
                catch (System.Exception e)
                {
                    Debug.Log(e.Message);
                    return;
                }
                // The first child in panel order becomes selected again, which discards any
                // earlier click.
                SelectedPetBook = int.Parse(Btn_Pet_Book_Panel.transform.GetChild(i).name);
                Btn_Pet_Book_Panel.transform.GetChild(i).FindChild("Btn_Pet_Book_Select").gameObject.SetActive(true);

                switch (PetTable[SelectedPetBook].grade)
                {
                    case DRPetData.DRGrade.DRGRADE_S: Btn_Pet_Book_Rank.spriteName = "Img_class_s"; break;
                    case DRPetData.DRGrade.DRGRADE_D: Btn_Pet_Book_Rank.spriteName = "Img_class_d"; break;
                    case DRPetData.DRGrade.DRGRADE_C: Btn_Pet_Book_Rank.spriteName = "Img_class_c"; break;
                    case DRPetData.DRGrade.DRGRADE_B: Btn_Pet_Book_Rank.spriteName = "Img_class_b"; break;
                    case DRPetData.DRGrade.DRGRADE_A: Btn_Pet_Book_Rank.spriteName = "Img_class_a"; break;
                }

                Cha_Name_Label_01.text     = "LV.1 " + PetTable[SelectedPetBook].name;
                Cha_Ability_Label_01.text  = PetTable[SelectedPetBook].pet_desc;
                Cha_Ability_Label_02.text  = PetTable[SelectedPetBook].upg_desc1;



                isfirst = false;
            }

            isOn = false;
            
            // Same pet_index ownership test as in Start, using the key parsed from the child's
            // name.
            if(DRDataStorageMgr.instance.GetMemberItemInfo()!=null && DRDataStorageMgr.instance.GetMemberItemInfo().m_PetItems!=null)
            {
                foreach (Common.Packet.CS_ITEM_INFO petItem in DRDataStorageMgr.instance.GetMemberItemInfo().m_PetItems)
                {
                    
                    if (PetTable.ContainsKey(petItem.m_iItemIndex) &&
                        PetTable[petItem.m_iItemIndex].pet_index == PetTable[int.Parse(Btn_Pet_Book_Panel.transform.GetChild(i).name)].pet_index)
                    {
                        isOn = true;
                        break;
                    }
                }
            }
            
            if (isOn)
            {
                Btn_Pet_Book_Panel.transform.GetChild(i).FindChild("Btn_Pet_Book_lock").gameObject.SetActive(false);
            }
            else
            {
                Btn_Pet_Book_Panel.transform.GetChild(i).FindChild("Btn_Pet_Book_lock").gameObject.SetActive(true);
            }
        }


        #endregion

        // Runs after the refresh, so the press targets the newly chosen SelectedPetBook.
        StartCoroutine(OpenPetBookUIDelay());
    }
    // 펫도감 여는 딜레이
    IEnumerator OpenPetBookUIDelay()
    {
        yield return new WaitForSeconds(0.2f);
        // Sends a press followed by a release to the selected entry, so its OnPress handler runs
        // as if the entry had been tapped; the entry is found by its key name.
        UICamera.Notify(Btn_Pet_Book_Panel.transform.FindChild(SelectedPetBook.ToString()).gameObject, "OnPress", true);
        UICamera.Notify(Btn_Pet_Book_Panel.transform.FindChild(SelectedPetBook.ToString()).gameObject, "OnPress", false);
    }

    /// <summary>
    /// Expects i_BookID to be a PetTable key with a matching child; it selects that entry, clears
    /// every other marker and refills the details.
    /// </summary>
    public void ClickPetBookList(int i_BookID)
    {
        SelectedPetBook = i_BookID;

        // Clears all markers first, so exactly one entry shows as selected after the call.
        for (int i = 0; i < Btn_Pet_Book_Panel.transform.childCount; i++)
         {

             Btn_Pet_Book_Panel.transform.GetChild(i).FindChild("Btn_Pet_Book_Select").gameObject.SetActive(false);
         }

        switch (PetTable[SelectedPetBook].grade)
        {
            case DRPetData.DRGrade.DRGRADE_S: Btn_Pet_Book_Rank.spriteName = "Img_class_s"; break;
            case DRPetData.DRGrade.DRGRADE_D: Btn_Pet_Book_Rank.spriteName = "Img_class_d"; break;
            case DRPetData.DRGrade.DRGRADE_C: Btn_Pet_Book_Rank.spriteName = "Img_class_c"; break;
            case DRPetData.DRGrade.DRGRADE_B: Btn_Pet_Book_Rank.spriteName = "Img_class_b"; break;
            case DRPetData.DRGrade.DRGRADE_A: Btn_Pet_Book_Rank.spriteName = "Img_class_a"; break;
        }
        
        Cha_Name_Label_01.text     = "LV.1 " + PetTable[SelectedPetBook].name;
        Cha_Ability_Label_01.text  = PetTable[SelectedPetBook].pet_desc;
        Cha_Ability_Label_02.text  = PetTable[SelectedPetBook].upg_desc1;




        // The child is found by its name, which Start set to the table key.
        Btn_Pet_Book_Panel.transform.FindChild(SelectedPetBook.ToString()).FindChild("Btn_Pet_Book_Select").gameObject.SetActive(true);

       
    }
}
