// Stand-in for the TalkingData game analytics SDK (TalkingDataGA): logs each call instead of reporting it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TalkingDataGA
{
	public static void OnStart (string appID, string channelId)
	{
		Debug.Log("TalkingDataGA.OnStart " + appID + " " + channelId);
	}

	public static void OnEnd ()
	{
		Debug.Log("TalkingDataGA.OnEnd");
	}

	public static void OnEvent (string actionId, Dictionary<string, object> parameters)
	{
		Debug.Log("TalkingDataGA.OnEvent " + actionId + " " + string.Join(",", parameters.Select(p => p.Key + "=" + p.Value)));
	}
}
