/*
 * Plays, stops and fades the main-screen pet and UI sounds held in its AudioSource fields, reached
 * through a lazily found or created singleton. Start turns off play-on-awake for every source and
 * makes only the pet process music loop.
 */
using UnityEngine;
using System.Collections;

public class DRMainSFXMgr : MonoBehaviour {

	public AudioSource dr_bgm_pet_process;
	public AudioSource dr_bgm_pet_computer_process;
	
	public AudioSource dr_sfx_ui_pet_get;
	public AudioSource dr_sfx_ui_pet_get_cool;
	
	public AudioSource dr_sfx_ui_open;
	public AudioSource dr_sfx_ui_close;
	
	public AudioSource dr_sfx_ui_relic_get;
	public AudioSource dr_sfx_ui_relic_fail;
	
	private static DRMainSFXMgr s_Instance = null;
	
	public static DRMainSFXMgr instance
	{
		get
		{
			if(s_Instance == null)
				s_Instance = FindObjectOfType(typeof(DRMainSFXMgr)) as DRMainSFXMgr;
			
			if(s_Instance == null)
			{
				GameObject obj = new GameObject("DRMainSFXMgr");
				s_Instance = obj.AddComponent(typeof(DRMainSFXMgr)) as DRMainSFXMgr;
			}
			
			return s_Instance;
		}
	}
	
	// Use this for initialization
	void Start () {
		//애니 오디오 설정, loop==false가 있어도 처리
		dr_bgm_pet_process.loop = true;
		dr_bgm_pet_process.playOnAwake = false;

		dr_bgm_pet_computer_process.loop = false;
		dr_bgm_pet_computer_process.playOnAwake = false;

		dr_sfx_ui_pet_get.loop = false;
		dr_sfx_ui_pet_get.playOnAwake = false;

		dr_sfx_ui_pet_get_cool.loop = false;
		dr_sfx_ui_pet_get_cool.playOnAwake = false;

		dr_sfx_ui_open.loop = false;
		dr_sfx_ui_close.loop = false;

		dr_sfx_ui_open.playOnAwake = false;
		dr_sfx_ui_close.playOnAwake = false;

		dr_sfx_ui_relic_get.loop = false;
		dr_sfx_ui_relic_get.playOnAwake = false;

		dr_sfx_ui_relic_fail.loop = false;
		dr_sfx_ui_relic_fail.playOnAwake = false;
	}

	void OnDestroy ()
	{
		s_Instance = null;
	}
	
	/// <summary>
	/// isPlay true restarts the clip from the beginning even while it is playing, and false stops
	/// it. Nothing happens for a missing source or when the NGUI sound volume is zero or below.
	/// </summary>
	public void PlayMainSFX(AudioSource i_audio, bool isPlay = true)
	{
		if(!i_audio)
			return;

		if(NGUITools.soundVolume <= 0f)
			return;

		if(i_audio.isPlaying)
		{
			if(isPlay)
			{
				i_audio.Stop();
				i_audio.Play();
			}
			else
			{
				i_audio.Stop();
			}
		}else{
			if(isPlay)
				i_audio.Play();
			else
				i_audio.Stop();
		}
	}


	/// <summary>
	/// Fades only a source that is playing; a zero NGUI volume blocks the fade only when isSFX is
	/// true, so music can still fade.
	/// </summary>
	public void FadeOutSound(AudioSource i_audio, float i_time, bool isSFX = true)
	{
		if(!i_audio)
			return;
		if(!i_audio.isPlaying)
			return;
		if(NGUITools.soundVolume <= 0f && isSFX)
			return;
		
		StartCoroutine(FadeOutDelay(i_audio, i_time));
	}
	
	/// <summary>
	/// Volume falls linearly from its starting value: with i_time 2 and 0.5 s elapsed it is 0.75 of
	/// the start. When time runs out the source is stopped and its volume restored, so the next
	/// play is at full level. An i_time of zero or less does nothing.
	/// </summary>
	private IEnumerator FadeOutDelay(AudioSource i_audio, float i_time)
	{
		float DelayTime = Time.time;
		float soundVolume = i_audio.volume;
		
		while (i_time > 0)
		{
			yield return new WaitForSeconds(0.01f);
			
			if (Time.time - DelayTime > i_time)
			{
				i_audio.volume = 0;
				i_audio.Stop();
				i_audio.volume = soundVolume;
				break;
			}
			
			i_audio.volume = soundVolume * ((i_time - (Time.time - DelayTime)) / i_time);
		}
	}
}
