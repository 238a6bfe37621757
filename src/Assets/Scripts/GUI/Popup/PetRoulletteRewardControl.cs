/*
 * Fills one roulette reward panel: the pet's level, name and upgrade description, an optional gold
 * amount, and a grade sprite chosen from the pet grade.
 */
using UnityEngine;

public class PetRoulletteRewardControl : MonoBehaviour
{
    public UISprite PetGradeSprite;
    public UILabel	PetLevelNameLabel;
	public UILabel	PetSkillDescLabel;
	public UILabel	RewardGoldLabbel;
	
    public void PetLabelSetting(DRPetData data)
    {
        // A level 3 pet named X shows as "Lv.3 X".
        PetLevelNameLabel.text	= string.Format( "Lv.{0} {1}", data.level, data.name );
        PetSkillDescLabel.text	= data.upg_desc1;
    }

    public void SetGoldLabel(int gold)
    {
        // The gold label is optional; panels without one assigned skip this silently, so only the
        // gold reward panel needs it.
        if (RewardGoldLabbel != null)
        {
            RewardGoldLabbel.text = gold.ToString();
        }
    }
	
	public void PetGradeSprtieSetting( DRPetData.DRGrade grade )
	{
		// Only the five grades D to S set a sprite; any other value leaves the previous sprite in
		// place.
		switch(grade)
        {
            case DRPetData.DRGrade.DRGRADE_D:
                PetGradeSprite.spriteName = "Img_class_d";
                break;
            case DRPetData.DRGrade.DRGRADE_C:
                PetGradeSprite.spriteName = "Img_class_c";
                break;
            case DRPetData.DRGrade.DRGRADE_B:
                PetGradeSprite.spriteName = "Img_class_b";
                break;
            case DRPetData.DRGrade.DRGRADE_A:
                PetGradeSprite.spriteName = "Img_class_a";
                break;
            case DRPetData.DRGrade.DRGRADE_S:
                PetGradeSprite.spriteName = "Img_class_s";
                break;
        }
    }
}
