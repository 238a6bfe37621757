/*
 * Holds Inspector-assigned references for one relic entry's image, upgrade number, lock state and
 * grade.
 */
using UnityEngine;

public class DRRelicSelectItemInfo : MonoBehaviour
{

    public UISprite Relic_Sprite;
    public GameObject Relic_Upgrade;
    public UISprite Relic_UpgradeNumberSprite;

    public GameObject Relic_State_LockBase;
    public UISprite Relic_State_LockSprite;

    public UISprite Relic_Grade;

}
