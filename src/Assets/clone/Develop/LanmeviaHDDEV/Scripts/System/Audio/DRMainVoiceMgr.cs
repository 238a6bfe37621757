/*
 * Plays per-entry menu voice lines through a single AudioSource. InitMainMenuVoice reads the
 * sound-voice table and loads four clips per entry from Resources into MainMenuVoice, keyed by the
 * entry's index. PlayVoice later picks one of those clips by id and eVoice. InitMainMenuVoice has
 * to run first, because MainMenuVoice stays null until then.
 */
using UnityEngine;
using System.Collections.Generic;

public class DRMainVoiceMgr : MonoBehaviour
{
	/// <summary>
	/// Get through LevelUp are also slots 0–3 of each clip array, and Max is the array length, so a
	/// new value must go before Max.
	/// </summary>
	public enum eStatusVoice
	{
		Error = -1,
		Get,
		Use,
		Upgrade,
		LevelUp,
		Max
	}
	
	private static DRMainVoiceMgr s_Instance = null;
	public static DRMainVoiceMgr instance
	{
		get 
		{
			if( s_Instance == null )
			{
				s_Instance = FindObjectOfType( typeof(DRMainVoiceMgr) ) as DRMainVoiceMgr;
			}
			if( s_Instance == null )
			{
				// A manager created here also gets an AudioSource, because InitMainMenuVoice takes
				// its voice source from this object's audio component.
				GameObject go = new GameObject("DRMainVoiceMgr");
				go.AddComponent( typeof(AudioSource) );
				s_Instance = go.AddComponent( typeof(DRMainVoiceMgr) ) as DRMainVoiceMgr;
			}

			return s_Instance;
		}
	}

	private AudioSource voiceSource;
	private Dictionary<int, DRSoundVoiceData> voiceTable;
	private Dictionary<int, AudioClip[]> MainMenuVoice;
	
	void OnDestroy()
	{
		voiceTable = null;
		if( MainMenuVoice != null )
		{
			MainMenuVoice = null;
			MainMenuVoice = null;
		}
		voiceSource = null;
	    s_Instance = null;
	}

	public void InitMainMenuVoice()
	{
		voiceTable = (Dictionary<int, DRSoundVoiceData>)DRGameTableMgr.instance.GetTable( DRGameTableMgr.TableDefine.SoundVoiceTable );
		voiceSource = audio;

		MainMenuVoice = new Dictionary<int, AudioClip[]>();
		string sPath = "Voice/";
		// Only the Korea region adds a subfolder; every other region loads straight from "Voice/".
		switch( DRGameTableMgr.instance.GetGlobalID() )
		{
			case DRGameTableMgr.GlobalDefine.Korea:		sPath += "Kr/";		break;
		}

		AudioClip[] Clips;

		foreach( DRSoundVoiceData Data in voiceTable.Values )
	    {
			Clips = new AudioClip[(int)eStatusVoice.Max];
			Clips[(int)eStatusVoice.Get] = (AudioClip)Resources.Load( sPath + Data.get_char );
			Clips[(int)eStatusVoice.Use] = (AudioClip)Resources.Load( sPath + Data.use );
			Clips[(int)eStatusVoice.Upgrade] = (AudioClip)Resources.Load( sPath + Data.upgrade );
			Clips[(int)eStatusVoice.LevelUp] = (AudioClip)Resources.Load( sPath + Data.level_up );

			// A repeated index in the table replaces the clips loaded earlier for it.
			if( MainMenuVoice.ContainsKey( Data.index ) )
			{
				MainMenuVoice.Remove( Data.index );
			}
			MainMenuVoice.Add( Data.index, Clips );
	    }
	}
	
	public void PlayVoice( int i_id, eStatusVoice i_eVoice )
	{		
		// Unknown ids and disabled sound effects return without touching whatever is currently
		// playing.
		if( false == MainMenuVoice.ContainsKey( i_id ) || false == DRDataStorageMgr.instance.SFX_State() )
		{
			return;
		}
		
		if( DRDataStorageMgr.instance.SFX_State() )
		{
			if( voiceSource.clip != null )
			{	
				voiceSource.Stop();
			}
			
			voiceSource.clip = MainMenuVoice[i_id][(int)i_eVoice];
			// A slot where Resources.Load found nothing stays null, so the source is left stopped
			// and silent.
			if( voiceSource.clip != null )
			{
				voiceSource.Play();
			}
		}
	}
}
