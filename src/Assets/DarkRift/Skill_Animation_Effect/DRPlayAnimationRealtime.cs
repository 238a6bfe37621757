using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DRPlayAnimationRealtime : MonoBehaviour
{

	private Dictionary<string, AnimationState> mapAniState;
	private AnimationState StopAnimationState;

	private void OnDestroy()
	{
		if( null != mapAniState )
		{
			mapAniState.Clear();
			mapAniState = null;
		}
	}

	/// <summary>
	/// Must run before PlayAnimation or StopAnimation, which return early without the map. A
	/// repeated state name keeps the later state.
	/// </summary>
	public void InitAnim()
	{
		mapAniState = new Dictionary<string, AnimationState>();
		mapAniState.Clear();

		// Mapping Data
		foreach( AnimationState state in animation)
		{
			if( mapAniState.ContainsKey(state.name) )
			{
				mapAniState.Remove( state.name );
			}

			mapAniState.Add( state.name, state );
		}
	}

	public void PlayAnimation( string i_ElementName )
	{
		// Logs and returns if the name is not mapped or the clip does not exist.
		if( null == mapAniState ) return;

		if( !mapAniState.ContainsKey( i_ElementName ) )
		{
			DRGameMgr.instance.ShowDebugLog( string.Format("DRPlayAnimationRelatime's ElementName is Wrong ... = [{0}]",i_ElementName) );
			return;
		}
		if( null == animation.GetClip( i_ElementName ) )
		{
			DRGameMgr.instance.ShowDebugLog( string.Format("[{0}] Animation Clip Not Exist!!",i_ElementName) );
			return;
		}
	
		if( !gameObject.activeSelf )
		{
			gameObject.SetActive( true );
		}
	}

	public void StopAnimation( string i_ElementName )
	{
		if( null == mapAniState ) return;

		if( !mapAniState.ContainsKey( i_ElementName ) )
		{
			DRGameMgr.instance.ShowDebugLog( string.Format("DRPlayAnimationRelatime's ElementName is Wrong ... = [{0}]",i_ElementName) );
			return;
		}
		if( null == animation.GetClip( i_ElementName ) )
		{
			DRGameMgr.instance.ShowDebugLog( string.Format("[{0}] Animation Clip Not Exist!!",i_ElementName) );
			return;
		}
		StartCoroutine(CheckStopAnimation(mapAniState[i_ElementName]));
	}
	
	void Update () 
	{
	}
	
	private IEnumerator PlayOnceAnimation( AnimationState state)
	{
		// Time is advanced by realtimeSinceStartup deltas, so progress does not depend on
		// Time.timeScale.
		float lastRealTime = Time.realtimeSinceStartup;
		yield return null;
			
		while (true)
		{
			// Set the weight before enable the animation state.
			state.weight = 1f;

			// Manully enable the animation state.
			state.enabled = true;
			// Manully update the animation state.
			state.time += Time.realtimeSinceStartup - lastRealTime;

			// If time is greater than the animation clip length then break the loop
			if( state.time >= state.length )
			{
				// Set the time closely to the animation length;
				state.time = state.length;
				yield break;
			}
		
			// A stop is signalled through StopAnimationState. A match snaps the state to its end.
			if( StopAnimationState == state)
			{
				state.time = state.length;
				yield break;
			}	
		}
	}
	
	private IEnumerator PlayLoopAnimation( AnimationState state)
	{		
		float lastRealTime = Time.realtimeSinceStartup;
		yield return null;
		
		while( true )
		{
			// Set the weight before enable the animation state.
			state.weight = 1f;

			// Manully enable the animation state.
			state.enabled = true;
			// Manully update the animation state.
			state.time += Time.realtimeSinceStartup - lastRealTime;

			// If time is greater than the animation clip length then restart the timing
			if( state.time >= state.length )
			{
				// Set the time closely to the animation length;
				state.time = state.length;
				// Restarts the delta base at each loop end so the next pass measures from now.
				lastRealTime = Time.realtimeSinceStartup;
			}
		
			if( StopAnimationState == state)
			{
				state.time = state.length;
				yield break;
			}
		}
	}

	private IEnumerator CheckStopAnimation( AnimationState state )
	{		
		// Waits frame by frame until no stop is pending, then claims StopAnimationState for this
		// state.
		while( true )
		{
			yield return null;
			if( StopAnimationState == null )
			{
				StopAnimationState = state;
				yield break;
			}
		}
	}
}
