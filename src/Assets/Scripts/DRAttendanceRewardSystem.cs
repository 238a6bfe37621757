/*
 * Passes calls through to an AttendanceRewardControll set in the inspector; CheckOpen first loads
 * the stored attendance count from DRDataStorageMgr into it.
 */
using UnityEngine;
using System.Security.Cryptography;

public class DRAttendanceRewardSystem : MonoBehaviour
{
	public AttendanceRewardControll AttendanceRewardControllStript;
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void CheckOpen()
	{
		// The stored count is set before the controller's CheckOpen so that check sees the current
		// value.
		AttendanceRewardControllStript.SettingDailyCount (DRDataStorageMgr.instance.GetAttendanceCount ());
		AttendanceRewardControllStript.CheckOpen ();
	}

	public void Open()
	{
		AttendanceRewardControllStript.Open ();
	}

	public void Close()
	{
		AttendanceRewardControllStript.Close ();
	}

	public void DailyCountSetting(int count)
	{
		AttendanceRewardControllStript.SettingDailyCount (count);
	}

	public void ResetPetRewardInfo()
	{
		AttendanceRewardControllStript.ResetPetRewardInfo ();
	}
}
