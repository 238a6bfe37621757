/*
 * Fills the held-effect panel for a character or a pet. It looks up the unit's held-effect skill
 * data and shows its description and the level at which it unlocks. It shows the lock icon and
 * level label while the unit's level is below that minimum.
 */
using UnityEngine;

public class UnitHeldEffect : MonoBehaviour {
	private const string NoHaveHeldEffect = "无特殊效果";
	
	public GameObject UnLockIcon;
	public UILabel UnLockLevelLabel;
	
	public UILabel HeldEffectDescLabel;

	public void EffectUnlockChange(bool isUnLock)
	{
		if(isUnLock == true)
		{
			UnLockIcon.SetActive(false);
			UnLockLevelLabel.gameObject.SetActive(false);
		}
		else
		{
			UnLockIcon.SetActive(true);
			UnLockLevelLabel.gameObject.SetActive(true);
		}
	}
	
	public void SetDesc(string str)
	{
		HeldEffectDescLabel.text = str;
	}
	
	public void SetUnLockLevel(int level)
	{
		UnLockLevelLabel.text = "达到" + level.ToString() + "级自动开启";
	}
	
	public void SettHeldEffectSeting(DRCharacterData data)
	{	
		DRSkillFuncData temp = DRDataStorageMgr.instance.storageCharacterData.GetCurrentCharacterHeldEffectInfo(data);
		
		// A minimum level of 0, or missing skill data, shows the panel as unlocked with the fixed
		// no-special-effect text.
		if(data.held_minlv == 0 || temp == null)
		{
			EffectUnlockChange(true);
			HeldEffectDescLabel.text = NoHaveHeldEffect;
		}
		else
		{	
			SetDesc(temp.desc);
			SetUnLockLevel(data.held_minlv);
			
			// Example: held_minlv 10 and Level 7 show the lock and the level-10 unlock label;
			// Level 10 or higher hides both.
			if(data.Level < data.held_minlv)
			{
				EffectUnlockChange(false);
			}
			else
			{
				EffectUnlockChange(true);
			}
		}
	}
	
	public void SettHeldEffectSeting(DRPetData data)
	{	
		DRSkillFuncData temp = DRDataStorageMgr.instance.storagePetData.GetCurrentPetHeldEffectInfo(data);
		
		if(data.held_minlv == 0 || temp == null)
		{
			EffectUnlockChange(true);
			HeldEffectDescLabel.text = NoHaveHeldEffect;
		}
		else
		{	
			SetDesc(temp.desc);
			SetUnLockLevel(data.held_minlv);
			
			if(data.level < data.held_minlv)
			{
				EffectUnlockChange(false);
			}
			else
			{
				EffectUnlockChange(true);
			}
		}
	}

}
