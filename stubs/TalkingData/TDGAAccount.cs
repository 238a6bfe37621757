// Stand-in for the TalkingData game analytics SDK's TDGAAccount (the player's account): logs each call instead of reporting it.
using UnityEngine;

public class TDGAAccount
{
	public void SetLevel (int level)
	{
		Debug.Log("TDGAAccount.SetLevel " + level);
	}
}
