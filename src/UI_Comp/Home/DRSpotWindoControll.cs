/*
 * Fills a purchase popup window. ResettingSpotWindow picks which panel variant is shown, and
 * SettingItem fills one of the three item slots with a sprite, a colored title band, a name and a
 * formatted count.
 */
using UnityEngine;

public class DRSpotWindoControll : MonoBehaviour
{
    /// <summary>
    /// Title band sprites; Gold and Helmet share the orange one.
    /// </summary>
    const string TitleBlueBGSpritename = "Img_deco_title_01";
    const string TitleOrangeBGSpritename = "Img_deco_title_02";
    const string TitleBrownBGSpritename = "Img_deco_title_03";
    const string ItemGoldName = "金币";
    const string ItemMableName = "珠子";
    const string ItemHelmetName = "头盔";
    const string ItemRelicName = "宝物罐";

    public UITexture PopUpImage;
    public UILabel Window_TitleLabel;//사용하지않습니다

    public UISprite FirstItemImg;
    public UISprite SecondItemImg;
    public UISprite ThirdItemImg;

    public UISprite FirstItemTitleBgImg;
    public UISprite SecondItemTitleBgImg;
    public UISprite ThirdItemTitleBgImg;

    public UILabel FirstItemNumberLabel;
    public UILabel SecondItemNumberLabel;
    public UILabel ThirdItemNumberLabel;

    public UILabel FirstItemNameLabel;
    public UILabel SecondItemNameLabel;
    public UILabel ThirdItemNameLabel;

    public UILabel ProductPriceLabel;

    public GameObject Default;
    public GameObject FirstBuyNotice;
    public GameObject Notice;
    public GameObject CrossBanner;

    public GameObject Tip_Label;

    public Texture2D[] img;

    public DRPurchaseSpotWindow PopUpObject;

    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// Default, FirstBuyNotice and Notice are hidden first. Type 1 then shows the popup image with
    /// the first-buy notice, 2 the image with the cross banner, 3 the notice, and any other value
    /// the default panel.
    /// </summary>
    public void ResettingSpotWindow(int type)
    {
        Default.SetActive(false);
        FirstBuyNotice.SetActive(false);
        Notice.SetActive(false);

        if (type == 1)
        {
            PopUpImage.gameObject.SetActive(true);
            FirstBuyNotice.SetActive(true);
        }
        else if (type == 2)
        {
            PopUpImage.gameObject.SetActive(true);
            CrossBanner.SetActive(true);
        }
       else if (type == 3) 
            Notice.SetActive(true);
        else 
            Default.SetActive(true);

    }

    /// <summary>
    /// ItemName must match Gold, Marble, Relic or Helmet exactly; any other name sets only the item
    /// sprite and leaves the title band, title and count untouched.
    /// </summary>
    public void SettingItem(UISprite ItemImg,UISprite TitleBGImg,UILabel TitleLabel,UILabel ItemCountLable,string ImgSpriteName,string ItemName,string Count)
    {
        ItemImg.spriteName = ImgSpriteName;
        if (ItemName == "Gold")
        {
            TitleBGImg.spriteName = TitleOrangeBGSpritename;
            TitleLabel.text = ItemGoldName;
            // Count must parse as an int, or int.Parse throws. Under an English culture, 12000
            // becomes 12,000 followed by the gold name.
            ItemCountLable.text = string.Format("{0:n0}", int.Parse(Count)) + ItemGoldName;
        }
        else if (ItemName == "Marble")
        {
            TitleBGImg.spriteName = TitleBlueBGSpritename;
            TitleLabel.text = ItemMableName;
            // Non-gold items append a counter suffix to the raw count text without parsing it.
            ItemCountLable.text = Count + "个";
        }
        else if (ItemName == "Relic")
        {
            TitleBGImg.spriteName = TitleBrownBGSpritename;
            TitleLabel.text = ItemRelicName;
            ItemCountLable.text = Count + "个";
        }
        else if (ItemName == "Helmet")
        {
            TitleBGImg.spriteName = TitleOrangeBGSpritename;
            TitleLabel.text = ItemHelmetName;
            ItemCountLable.text = Count + "个";
        }
    }
    
}
