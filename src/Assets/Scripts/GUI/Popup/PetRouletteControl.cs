/*
 * Runs the pet summon roulette presentation. Open activates the panel and starts two coroutines in
 * the same frame. RouletteSound swaps the background music for roulette tracks. RouletteProccess
 * reads the current grade, reward type and pet from storage, waits six seconds, then plays voice
 * and effect sound, reveals one of three reward panels and attaches the pet's UI model under
 * PetModelPos. Close hides the camera and reward panels and resumes background music if the stored
 * setting allows it.
 */
using System.Collections;
using UnityEngine;

public class PetRouletteControl : MonoBehaviour
{
	public UISprite PetGrade2DSprite;
	public GameObject TargetObject;
	
	public GameObject PetModelPos;
	public GameObject PetRewardNotiObj;
	public GameObject PetRouletteCamera;
	
	public PetRoulletteRewardControl PetRewardNewObj;
	public PetRoulletteRewardControl PetRewardGold;
	public PetRoulletteRewardControl PetRewardUpgrade;
	
	public UITexture		PetRouletteBGTexture;
	
	// Use this for initialization
	void Start ()
	{
		// The background texture is loaded through the patch manager only in the editor; on other
		// platforms the texture already on the UITexture stays.
		if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
		{
			PetRouletteBGTexture.mainTexture = DRPatchMgr.instance.GetTextureObject("Pet_Background_01");
		}
	}
	
    public void Open()
    {
        TargetObject.SetActive(true);
        // The two coroutines run side by side, so RouletteSound's two-second music change overlaps
        // RouletteProccess's six-second wait.
        StartCoroutine("RouletteSound");
		StartCoroutine("RouletteProccess");
    }
	
	public void Close()
	{
		PetRouletteCamera.SetActive(false);
		// RouletteSound faded the background music out on Open, so it is restarted here, but only
		// when the stored BGM state is on.
		if( DRDataStorageMgr.instance.BGM_State() )
		{
			DRGameMgr.instance.BGMSound.audio.Play();		
		}
		
		// Hides all three reward panels so the next roll starts with none showing.
		ReSetting();
		TargetObject.SetActive(false);
	}
	
    // 뽑기 결과 pet 과 모든 스타일 리셋
    public void ReSetting()
    {
        PetRewardNewObj.gameObject.SetActive(false);
        PetRewardGold.gameObject.SetActive(false);
        PetRewardUpgrade.gameObject.SetActive(false);
    }
	
	void Change2DGradeSprite( StoragePetData.SummonGrade grade)
	{
		// Reads the grade from storage again and maps D, C and B to egg sprites; any other grade,
		// such as A, leaves the sprite unchanged.
		switch( DRDataStorageMgr.instance.storagePetData.GetCurrentRouletteGrade())
		{
		case StoragePetData.SummonGrade.D: PetGrade2DSprite.spriteName = "egg01"; break;
		case StoragePetData.SummonGrade.B: PetGrade2DSprite.spriteName = "egg03"; break;
		case StoragePetData.SummonGrade.C: PetGrade2DSprite.spriteName = "egg02"; break;
		}
	}
	
	IEnumerator RouletteProccess()
    {
        PetRouletteCamera.SetActive(true);
		
		StoragePetData.SummonGrade grade = DRDataStorageMgr.instance.storagePetData.GetCurrentRouletteGrade();		
		Change2DGradeSprite( grade );
		
		StoragePetData.SummonRewardType currentRewardType = DRDataStorageMgr.instance.storagePetData.GetCurrentRewardType();
		DRPetData currentPetdata = DRDataStorageMgr.instance.storagePetData.GetCurrentRoulettePet();
		
		// Wait Rotate End
		// 펫 설명 이동에 대한 대기
		if( PetModelPos.transform.childCount > 0 )
		{
			// Removes the model left from a previous roll. Destroy is deferred until the end of
			// the frame, so childCount does not shrink while this index loop runs.
			int iCnt = 0;
			while( iCnt < PetModelPos.transform.childCount )
			{
				Destroy( PetModelPos.transform.GetChild(iCnt).gameObject );
				iCnt = iCnt + 1;
			}
		}
        // The voice, effect sound, reward panel and model all appear only after this six-second
        // delay.
        yield return new WaitForSeconds(6.0f);
		
		// Upgrade rewards use the upgrade voice; New and every other reward type use the get
		// voice.
		if( currentRewardType != StoragePetData.SummonRewardType.Upgrade )
		{
			DRMainVoiceMgr.instance.PlayVoice(currentPetdata.Audio_link, DRMainVoiceMgr.eStatusVoice.Get);
		}
		else 
		{
			DRMainVoiceMgr.instance.PlayVoice(currentPetdata.Audio_link, DRMainVoiceMgr.eStatusVoice.Upgrade);			
		}
		
		PlaySFX(currentPetdata.index, grade);

		// 보상 타입에 따라..
		if( currentRewardType == StoragePetData.SummonRewardType.New)
		{				
			PetRewardNewObj.gameObject.SetActive(true);
			PetRewardNewObj.PetLabelSetting(currentPetdata);
			PetRewardNewObj.PetGradeSprtieSetting(currentPetdata.grade);			
		}
		else if( currentRewardType == StoragePetData.SummonRewardType.Upgrade)
		{
			PetRewardUpgrade.gameObject.SetActive(true);
			PetRewardUpgrade.PetLabelSetting(currentPetdata);
			PetRewardUpgrade.PetGradeSprtieSetting(currentPetdata.grade);
		}
		else
		{
			// Gold reward is upg_goldprice times the value of common script entry 10132, divided
			// by 100 with integer division. For example, a price of 500 and a value of 30 gives
			// 150. If the entry is missing, the multiplier stays 0 and the label shows 0.
			int PetMaxLevelReturnValue = 0;
			if (DRMainUIStateMgr.instance.CommonScripTable.ContainsKey(10132))
			{
				PetMaxLevelReturnValue = DRMainUIStateMgr.instance.CommonScripTable[10132].value_1;
			}
			
			PetRewardGold.gameObject.SetActive(true);
			PetRewardGold.SetGoldLabel( (currentPetdata.upg_goldprice * PetMaxLevelReturnValue) / 100 );			
			PetRewardGold.PetLabelSetting(currentPetdata);
			PetRewardGold.PetGradeSprtieSetting(currentPetdata.grade);
		}
		
		// 보상 펫을 Ahthor 형태로 지정.
		string loadFileName = string.Format( "UI_{0}", currentPetdata.pet_model_prefab );
		
		// 만들어진 타입을 아래와 같이 하고 해당 형태에 맞게 배치.
		GameObject Roullete_Pet = DRPatchMgr.instance.GetUIPETObject( loadFileName );
		// If no model is returned, the coroutine ends here, and the reward panel stays shown
		// without a model.
		if( Roullete_Pet == null )
			yield break;

		// After parenting, local scale, position and rotation are reset so the model sits at
		// PetModelPos's origin rather than keeping its loaded transform.
		Roullete_Pet.transform.parent = PetModelPos.transform;
		Roullete_Pet.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		Roullete_Pet.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		Roullete_Pet.transform.localRotation = new Quaternion(0.0f, 0.0f, 0.0f, 0.0f);
		
		// Expects the model to have a first child. Each renderer under that child gets its shader
		// looked up again by the same name through Shader.Find.
		for( int i = 0 ; i < Roullete_Pet.transform.GetChild(0).childCount ; i++ )
		{
			if( Roullete_Pet.transform.GetChild(0).GetChild(i).renderer != null )
				Roullete_Pet.transform.GetChild(0).GetChild(i).renderer.material.shader = Shader.Find( Roullete_Pet.transform.GetChild(0).GetChild(i).renderer.material.shader.name );			
		}
		
		// The create animation is played on the DRPetAnimationSystem of the model's first child,
		// so that child must carry the component.
		DRPetAnimationSystem animSystem = Roullete_Pet.transform.GetChild(0).GetComponent<DRPetAnimationSystem>();
		animSystem.PlayAnimation( DRPetAnimationSystem.DRPET_ANIM_STATE.DRPET_ANIM_STATE_CREATE, false, false, 0);
    }
	
	// 음향 처리
	IEnumerator RouletteSound()
    {
        // Starts the pet process track and fades the background music over three seconds. After
        // two seconds it fades the process track over one second and starts the computer process
        // track.
        DRMainSFXMgr.instance.PlayMainSFX(DRMainSFXMgr.instance.dr_bgm_pet_process, true);
        DRMainSFXMgr.instance.FadeOutSound(DRGameMgr.instance.BGMSound.audio, 3.0f, false);
        yield return new WaitForSeconds(2.0f);
        DRMainSFXMgr.instance.FadeOutSound(DRMainSFXMgr.instance.dr_bgm_pet_process,1.0f, true);
		DRMainSFXMgr.instance.PlayMainSFX(DRMainSFXMgr.instance.dr_bgm_pet_computer_process, true);
    }

    void PlaySFX( int petIndex, StoragePetData.SummonGrade grade)
	{
		// The effect depends on the pet table grade for petIndex and the roulette grade. D always
		// plays the plain get sound and S always plays the cool sound. For C, B and A, the cool
		// sound plays only when the roulette grade has the same letter, so a B pet from a B
		// roulette is cool and from a C roulette is plain.
		switch( DRGameMgr.instance.petTableData[petIndex].grade)
		{
		// D는 무조건 일반 획득
		case DRPetData.DRGrade.DRGRADE_D:
			DRMainSFXMgr.instance.PlayMainSFX(DRMainSFXMgr.instance.dr_sfx_ui_pet_get, true); 
			break;
		case DRPetData.DRGrade.DRGRADE_C:
			if(grade == StoragePetData.SummonGrade.C)
			{
				DRMainSFXMgr.instance.PlayMainSFX(DRMainSFXMgr.instance.dr_sfx_ui_pet_get_cool, true);
			}
			else
			{
				DRMainSFXMgr.instance.PlayMainSFX(DRMainSFXMgr.instance.dr_sfx_ui_pet_get, true);
			}
			break;
		case DRPetData.DRGrade.DRGRADE_B:
			if(grade == StoragePetData.SummonGrade.B)
			{
				DRMainSFXMgr.instance.PlayMainSFX(DRMainSFXMgr.instance.dr_sfx_ui_pet_get_cool, true);
			}
			else
			{
				DRMainSFXMgr.instance.PlayMainSFX(DRMainSFXMgr.instance.dr_sfx_ui_pet_get, true);
			}
			break;
		case DRPetData.DRGrade.DRGRADE_A:
			if(grade == StoragePetData.SummonGrade.A)
			{
				DRMainSFXMgr.instance.PlayMainSFX(DRMainSFXMgr.instance.dr_sfx_ui_pet_get_cool, true);
			}
			else
			{
				DRMainSFXMgr.instance.PlayMainSFX(DRMainSFXMgr.instance.dr_sfx_ui_pet_get, true);
			}
			break;	
		case DRPetData.DRGrade.DRGRADE_S:
				DRMainSFXMgr.instance.PlayMainSFX(DRMainSFXMgr.instance.dr_sfx_ui_pet_get_cool, true);
			break;
		}		
	}		
}
