/*
 * Shows the speed-up banner for a level and plays the bottom speed-up effect on the player's
 * Bip001Node, reached through a scene-wide singleton.
 */
using UnityEngine;

/// <summary>
/// Work : 스피드업 이펙트
/// </summary>
public class DRUISpeedUp : MonoBehaviour {

	#region Variable
	public GameObject speedUpUI1;
	public GameObject speedUpUI2;
	public GameObject speedUpUI3;
	public GameObject speedUpUI4;
	public GameObject speedMaxUI;

	private static DRUISpeedUp s_Instance = null;
	/// <summary>
	/// Looks up an existing component first and creates a bare GameObject with one only if the
	/// scene has none; Start and OnDestroy then keep the field in step with the live object.
	/// </summary>
	public static DRUISpeedUp instance
	{
		get { 
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(DRUISpeedUp)) as DRUISpeedUp;
			}
			
			if(s_Instance == null)
			{
				GameObject go = new GameObject("DRUISpeedUp");
				s_Instance = go.AddComponent(typeof(DRUISpeedUp)) as DRUISpeedUp;
			}
			return DRUISpeedUp.s_Instance;
		}
	}
	#endregion
	
	#region Init
	void Start()
	{
		s_Instance = this;
	}
	

	void OnDestroy()
	{
		s_Instance = null;
	}
	
	#endregion

	#region Method

	/// <summary>
	/// 스피드업 UI 보여줌.
	/// </summary>
	/// <param name="speedUpLevel">Speed up level.</param>
	/// <param name="maxLevel">Max level.</param>
	public void SpeedUp (int speedUpLevel, int maxLevel) {
		// Level 0 changes nothing and leaves any current banner as it is.
		if (speedUpLevel == 0)
			return;

		speedUpUI1.SetActive(false);
		speedUpUI2.SetActive(false);
		speedUpUI3.SetActive(false);
		speedUpUI4.SetActive(false);
		speedMaxUI.SetActive(false);

		// Levels 1 to 4 use their own banner and 5 uses the max banner; any other level leaves all
		// five hidden while the effect below still plays.
		switch (speedUpLevel)
		{
			case 1 :
				speedUpUI1.SetActive(true);
				speedUpUI1.animation.Play();
				break;
			case 2 :
				speedUpUI2.SetActive(true);
				speedUpUI2.animation.Play();
				break;
			case 3 :
				speedUpUI3.SetActive(true);
				speedUpUI3.animation.Play();
				break;
			case 4 :
				speedUpUI4.SetActive(true);
				speedUpUI4.animation.Play();
				break;
			case 5 :
				speedMaxUI.SetActive(true);
				speedMaxUI.animation.Play();
				break;
		}

		DREffectMgr.instance.PlaySpeedUpEffectBottom(DRGameMgr.instance.GetPlayer().Bip001Node);
	}
	#endregion
}
