/*
 * Shows one reward icon by choosing which of three UISprites to display from a numeric reward type
 * and giving that sprite the supplied sprite name. Each handled type activates exactly one sprite
 * and hides the other two, so after a matched call the three never show together.
 */
using UnityEngine;

public class RewardItemAtlas : MonoBehaviour {
    
    /// <summary>
    /// After SetRewardImg handles a type, exactly one of these three sprites is active; the hidden
    /// ones keep whatever sprite name they last received.
    /// </summary>
    public UISprite DefaultRewardType;
    public UISprite Booster_Relic;
    public UISprite Character;
            
    public void SetRewardImg(int rewardtype,string imgRSC)
    {
        // Types 0 and 3 use Booster_Relic, 5 uses Character, and 1, 2, 4, 6, 7, 8 and 11 use
        // DefaultRewardType. Any other value, such as 9, 10 or a negative number, matches no case,
        // so visibility and sprite names stay as the previous call left them.
        switch(rewardtype)
        {
            case 0:
                DefaultRewardType.gameObject.SetActive(false);
                Booster_Relic.gameObject.SetActive(true);
                Character.gameObject.SetActive(false);
                Booster_Relic.spriteName = imgRSC;
                break;
            
            case 1:
            case 2:
                DefaultRewardType.gameObject.SetActive(true);
                Booster_Relic.gameObject.SetActive(false);
                Character.gameObject.SetActive(false);
                DefaultRewardType.spriteName = imgRSC;
                break;
        
            case 3:
                DefaultRewardType.gameObject.SetActive(false);
                Booster_Relic.gameObject.SetActive(true);
                Character.gameObject.SetActive(false);
                Booster_Relic.spriteName = imgRSC;
                break;
                
            case 4:
                DefaultRewardType.gameObject.SetActive(true);
                Booster_Relic.gameObject.SetActive(false);
                Character.gameObject.SetActive(false);
                DefaultRewardType.spriteName = imgRSC;
                break;
                
            // The only type that shows the Character sprite.
            case 5:
                DefaultRewardType.gameObject.SetActive(false);
                Booster_Relic.gameObject.SetActive(false);
                Character.gameObject.SetActive(true);
                Character.spriteName = imgRSC;
                break;
                
            case 6:
                DefaultRewardType.gameObject.SetActive(true);
                Booster_Relic.gameObject.SetActive(false);
                Character.gameObject.SetActive(false);
                DefaultRewardType.spriteName = imgRSC;
                break;
                
            case 7:
                DefaultRewardType.gameObject.SetActive(true);
                Booster_Relic.gameObject.SetActive(false);
                Character.gameObject.SetActive(false);
                DefaultRewardType.spriteName = imgRSC;
                break;
                
            case 8:
                DefaultRewardType.gameObject.SetActive(true);
                Booster_Relic.gameObject.SetActive(false);
                Character.gameObject.SetActive(false);
                DefaultRewardType.spriteName = imgRSC;
                break;
            
            
            case 11:
                DefaultRewardType.gameObject.SetActive(true);
                Booster_Relic.gameObject.SetActive(false);
                Character.gameObject.SetActive(false);
                DefaultRewardType.spriteName = imgRSC;
                break;
        }
    }
}
