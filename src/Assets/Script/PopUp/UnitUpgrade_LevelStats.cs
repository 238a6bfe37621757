/*
 * Fills a unit upgrade panel: a level drawn as one or two digit sprites, HP, oxygen and
 * mining-speed labels, and skill descriptions whose layout switches between character and pet
 * mode.
 */
using UnityEngine;

public class UnitUpgrade_LevelStats : MonoBehaviour {

	public UISprite LevelSprite_Number1;
	public UISprite LevelSprite_Number10;
	
	public UILabel HpValueLabel;
	public UILabel OxyValueLabel;
	public UILabel MiningSpeedValueLabel;
	
	public UILabel SkillDesc1;
	public UILabel SkillDesc2;
	
	public GameObject Charinfo;
	public GameObject Petinfo;
	
	public void SettingLevel( int Level)
	{
		// A level below 10 uses only LevelSprite_Number10 for its single digit. Otherwise, 37
		// gives Number10 the 3 and Number1 the 7. A level of 100 or more gives a two-digit tens
		// value, such as 12 for 123.
		if(Level < 10)
		{
			LevelSprite_Number1.gameObject.SetActive(false);
			LevelSprite_Number10.gameObject.SetActive(true);
			
			LevelSprite_Number10.spriteName = string.Format("Img_ranking_score_{0}",Level);
		}
		else
		{
			LevelSprite_Number1.gameObject.SetActive(true);
			LevelSprite_Number10.gameObject.SetActive(true);
		
			int mets_sprite_num = Level/10;
			int mets_sprite_unit = Level%10;
					
			LevelSprite_Number10.spriteName = string.Format("Img_ranking_score_{0}",mets_sprite_num);
			LevelSprite_Number1.spriteName = string.Format("Img_ranking_score_{0}",mets_sprite_unit);
		}
	}
	
	/// <summary>
	/// SetChangePetInfo writes these fixed local positions, replacing whatever positions the labels
	/// had in the scene.
	/// </summary>
	Vector3 originSkillDesc1Pos = new Vector3(0.0f, -100.0f, 0.0f);
	Vector3 originSkillDesc2Pos = new Vector3(0.0f, -140.0f, 0.0f);
	
	Vector3 petSkillDesc1Pos = new Vector3(0.0f, 0.0f, 0.0f);
	Vector3 petSkillDesc2Pos = new Vector3(0.0f, -50.0f, 0.0f);
	
	public void SetChangePetInfo(bool isChange)
	{
		if(isChange)
		{
			Charinfo.SetActive(false);
			Petinfo.SetActive(true);
			
			SkillDesc1.transform.localPosition = petSkillDesc1Pos;
			
			// SkillDesc2 is hidden in pet mode but still moved, so it stays at the pet position
			// until character mode restores it.
			SkillDesc2.gameObject.SetActive(false);
			SkillDesc2.transform.localPosition = petSkillDesc2Pos;
		}
		else
		{
			Charinfo.SetActive(true);
			Petinfo.SetActive(false);
			
			SkillDesc2.gameObject.SetActive(true);
			
			SkillDesc1.transform.localPosition = originSkillDesc1Pos;
			SkillDesc2.transform.localPosition = originSkillDesc2Pos;
		}
	}
	
	public void SettingHP(int value)
	{
		HpValueLabel.text = value.ToString();
	}
	public void SettingOxy(float value)
	{
		OxyValueLabel.text = value.ToString();
	}
	public void SettingMiningSpeed(float value)
	{
		// Always shows two decimals, so 1.5 appears as 1.50.
		MiningSpeedValueLabel.text = string.Format("{0:F2}",value);
	}
	public void SettingSkillDesc(string desc1, string desc2)
	{
		SkillDesc1.text = desc1;
		SkillDesc2.text = desc2;
	}
}
