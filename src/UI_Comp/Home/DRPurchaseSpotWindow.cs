/*
 * Decides whether to show a purchase spot window, fills it from the chosen DRSpotBillingData row
 * and sends the player on afterwards. CheckMainAppearSpotWindow picks a row and then calls either
 * Open or, if no row qualifies, AfterSpotWindow. ClickBuy and Close both end in AfterSpotWindow,
 * which opens the bank once when the check was made with i_isBank. ClickBuy reads currentSpotData,
 * so it needs a prior check that found a row.
 */
using UnityEngine;
using System;

public class DRPurchaseSpotWindow : MonoBehaviour
{
    public DRSpotWindoControll SpotWindoControll;
    public GameObject Black_BG_Sprite;
    public string CrossBannerUrl;

    DRSpotBillingData currentSpotData;
    /// <summary>
    /// Marks that the bank should open when the spot flow ends; AfterSpotWindow clears it.
    /// </summary>
    bool isBankOpen = false;

    /// <summary>
    /// 스팟 창을 띄울지 검사한다.
    /// i_ShowupType: 노출 위치 구분(type_showup), i_ListMin ~ i_ListMax: 노출 목록(Showup_List) 범위
    /// 띄울 창이 없으면 바로 다음 진행(뱅크 열기)을 한다.
    /// </summary>
    public void CheckMainAppearSpotWindow(bool i_isBank, int i_ShowupType, int i_ListMin, int i_ListMax)
    {
        isBankOpen = i_isBank;
        currentSpotData = null;

        // Takes the first row in the table's enumeration order that passes every filter. Each row
        // gets its own random roll, so a failed roll moves on to the next row.
        foreach (DRSpotBillingData data in DRGameMgr.instance.SpotBillingTable.Values)
        {
            if (data.type_showup != i_ShowupType)
                continue;
            if (data.Showup_List < i_ListMin || data.Showup_List > i_ListMax)
                continue;
            if (DRDataStorageMgr.instance.HasCheckSpotGroupIndex(data.group_index))
                continue;
            if (data.type_code == 2 && !DRDataStorageMgr.instance.GetIsDoingBanner())
                continue;
            if (!IsSpotTime(data))
                continue;
            // Random.Range(0, 100) on ints returns 0..99, so show_per 30 passes 30 of 100 rolls,
            // 100 always passes and 0 never does.
            if (UnityEngine.Random.Range(0, 100) >= data.show_per)
                continue;

            currentSpotData = data;
            break;
        }

        if (currentSpotData == null)
        {
            AfterSpotWindow();
            return;
        }

        Open();
    }

    bool IsSpotTime(DRSpotBillingData data)
    {
        DateTime now = DateTime.Now.Add(DRDataStorageMgr.instance.GetTimeGap());
        DateTime day;

        // A Start_day or End_day that fails to parse, such as an empty string, sets no limit on
        // that side.
        if (DateTime.TryParse(data.Start_day, out day) && now < day)
            return false;
        if (DateTime.TryParse(data.End_day, out day) && now > day)
            return false;

        return true;
    }

    void Open()
    {
        this.gameObject.SetActive(true);
        Black_BG_Sprite.SetActive(true);

        SpotWindoControll.PopUpObject = this;
        SpotWindoControll.ResettingSpotWindow(currentSpotData.type_code);

        SetItem(SpotWindoControll.FirstItemImg, SpotWindoControll.FirstItemTitleBgImg, SpotWindoControll.FirstItemNameLabel, SpotWindoControll.FirstItemNumberLabel, currentSpotData.iconRSC1, currentSpotData.iconRSC1_name, currentSpotData.iconRSC1_count);
        SetItem(SpotWindoControll.SecondItemImg, SpotWindoControll.SecondItemTitleBgImg, SpotWindoControll.SecondItemNameLabel, SpotWindoControll.SecondItemNumberLabel, currentSpotData.iconRSC2, currentSpotData.iconRSC2_name, currentSpotData.iconRSC2_count);
        SetItem(SpotWindoControll.ThirdItemImg, SpotWindoControll.ThirdItemTitleBgImg, SpotWindoControll.ThirdItemNameLabel, SpotWindoControll.ThirdItemNumberLabel, currentSpotData.iconRSC3, currentSpotData.iconRSC3_name, currentSpotData.iconRSC3_count);

        if (DRGameMgr.instance.billingTableData.ContainsKey(currentSpotData.billing_index))
        {
            // The price shows thousands separators, so 6000 becomes 6,000元. A missing billing
            // index leaves the label as it was.
            SpotWindoControll.ProductPriceLabel.text = string.Format("{0:n0}", DRGameMgr.instance.billingTableData[currentSpotData.billing_index].cash_price1) + "元";
        }

        // 본 스팟 창은 다시 띄우지 않는다
        DRDataStorageMgr.instance.AddSpotBillingExcludeList(currentSpotData.group_index);
        DRNetworkMgr.instance.SEND_PACKET_CG_BILLING_SPOT_VIEW_COMPLETE_SYN(currentSpotData.index);
    }

    void SetItem(UISprite ItemImg, UISprite TitleBGImg, UILabel TitleLabel, UILabel ItemCountLable, string ImgSpriteName, string ItemName, string Count)
    {
        // An empty or "-" name hides the slot's image and count; the title background and label
        // are left untouched.
        bool isItem = ItemName != string.Empty && ItemName != "-";

        ItemImg.gameObject.SetActive(isItem);
        ItemCountLable.gameObject.SetActive(isItem);

        if (isItem)
            SpotWindoControll.SettingItem(ItemImg, TitleBGImg, TitleLabel, ItemCountLable, ImgSpriteName, ItemName, Count);
    }

    /// <summary>
    /// 구매 버튼: 크로스 배너는 배너 클릭을 알리고(ACK에서 URL을 연다), 나머지는 뱅크의 드릴스톤 창으로 간다.
    /// 뱅크에서 열린 창이면 닫을 때 뱅크가 열린다.
    /// </summary>
    public void ClickBuy()
    {
        bool isBanner = currentSpotData.type_code == 2;
        // Both values are read before Close, because Close runs AfterSpotWindow, which clears
        // isBankOpen and opens the bank.
        bool isBank = isBankOpen;

        Close();

        if (isBanner)
        {
            DRNetworkMgr.instance.SEND_PACKET_CG_SYSTEM_CROSS_BANNER_CLICK_SYN();
        }
        else if (!isBank)
        {
            // A non-banner buy goes to the bank's stone window only when the flow did not start at
            // the bank; when it did, Close has already opened the bank.
            DRMainUIStateMgr.instance.BLD_Bank.GetComponent<DRClickBank>().SpotWindowAfterStone();
        }
    }

    public void Close()
    {
        Black_BG_Sprite.SetActive(false);
        this.gameObject.SetActive(false);

        AfterSpotWindow();
    }

    void AfterSpotWindow()
    {
        if (isBankOpen)
        {
            // Cleared before CheckOpenBank so that a second Close, or a later check without
            // i_isBank, does not open the bank again.
            isBankOpen = false;
            DRMainUIStateMgr.instance.BLD_Bank.GetComponent<DRClickBank>().CheckOpenBank();
        }
    }
}
