/*
 * Drives fever mode: it holds the fever tile maps and their mineral maps, toggles the fever screen
 * and background effects, swaps the normal side panels for the fever UI and fills the fever time
 * gauge. Start caches each map's TileSystem and calls Process on each mineral map's
 * DRFeverMineralInfo, and the RTS getters read those caches. Most methods return at once in the
 * "tutorial" scene, where the caches are never built. ActiveFeverMapIndex is only stored and
 * returned here.
 */
using UnityEngine;
using Rotorz.Tile;
public class DRFeverMgr : MonoBehaviour
{

	public GameObject[] feverMaps;
	public GameObject[] feverMineralMaps;
	TileSystem[] feverMapRTSs;
	TileSystem[] feverMineralMapRTSs;

	public GameObject feverScreenEffect;
	public GameObject feverBGEffect;
	public GameObject LeftTopPanel;
	public GameObject LeftPanel;
	public GameObject LeftPanel_TagPlay;
	public GameObject ItemSlot;
	public GameObject Item_Sprite;

	public GameObject FeverUI;
	public GameObject FeverTitleSprite;
	public UISprite FeverTimeGauge;
	
	
	/// <summary>
	/// Set by callers through SetActiveFeverMapIndex; nothing here checks it against the length of
	/// feverMaps.
	/// </summary>
	int ActiveFeverMapIndex = 0;
	public float LeftRightMoveMultiply = 1;
	
	private static DRFeverMgr s_Instance = null;
	public static DRFeverMgr instance
	{
		get
		{
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(DRFeverMgr)) as DRFeverMgr;
			}
			if(s_Instance == null)
			{
				GameObject obj = new GameObject("DRFeverMgr");
				s_Instance = obj.AddComponent(typeof(DRFeverMgr)) as DRFeverMgr;
			}

			return s_Instance;
		}
	}
	
	void OnDestroy()
	{
		s_Instance = null;
	}
	
	// Use this for initialization
	void Start ()
	{
		s_Instance = this;

		if(Application.loadedLevelName=="tutorial")
			return;
		
		// Null entries are skipped without advancing i, so the cache is packed: with feverMaps =
		// {A, null, B}, feverMapRTSs becomes {A's, B's, null}, and index 1 here no longer matches
		// index 1 of feverMaps.
		feverMapRTSs = new TileSystem[feverMaps.Length];
		int i = 0;
		foreach(GameObject feverMap in feverMaps)
		{
			if(feverMap!=null)
			{
				feverMapRTSs[i] = feverMap.GetComponent<TileSystem>();
				i++;
			}
		}

		
		feverMineralMapRTSs = new TileSystem[feverMineralMaps.Length];
		i = 0;
		foreach(GameObject feverMineralMap in feverMineralMaps)
		{
			if(feverMineralMap!=null)
			{
				// Same packing as above; every non-null mineral map must also carry a
				// DRFeverMineralInfo, whose Process runs once here.
				feverMineralMapRTSs[i] = feverMineralMap.GetComponent<TileSystem>();
				DRFeverMineralInfo info = feverMineralMap.GetComponent<DRFeverMineralInfo>();
				info.Process();
				i++;
			}
		}
	}

	/// <summary>
	/// Deactivates every non-null fever map and mineral map; nothing in this class turns them back
	/// on.
	/// </summary>
	public void AllFeverHide()
	{
		if(Application.loadedLevelName=="tutorial")
			return;

		foreach(GameObject feverMap in feverMaps)
		{
			if(feverMap!=null)
			{
				feverMap.SetActive(false);
			}
		}

		
		foreach(GameObject feverMineralMap in feverMineralMaps)
		{
			if(feverMineralMap!=null)
			{
				feverMineralMap.SetActive(false);
			}
		}

	}
	

	public void SetActiveFeverMapIndex(int index)
	{
		if(Application.loadedLevelName=="tutorial")
			return;

		ActiveFeverMapIndex = index;
	}
	public int GetActiveFeverMapIndex()
	{
		return ActiveFeverMapIndex;
	}

	public  int GetFeverMapCount()
	{
		if(Application.loadedLevelName=="tutorial")
			return 0;
		
		return feverMaps.Length;
	}

	public GameObject GetFerverMap(int index)
	{
		if(Application.loadedLevelName=="tutorial")
			return null;
		
		return feverMaps[index];
	}

	/// <summary>
	/// Reads the cache built in Start, so it is only filled after Start has run outside the
	/// tutorial scene.
	/// </summary>
	public TileSystem GetFeverMapRTS(int index)
	{
		return feverMapRTSs[index];
	}
	public GameObject GetFeverMineralMap(int index)
	{
		if(Application.loadedLevelName=="tutorial")
			return null;

		return feverMineralMaps[index];
	}

	public TileSystem GetFeverMineralMapRTS(int index)
	{
		return feverMineralMapRTSs[index];
	}

	public void FeverEffects(bool bOn)
	{
		if(Application.loadedLevelName=="tutorial")
			return;

		
		if(feverScreenEffect!=null)
		{
			feverScreenEffect.SetActive(bOn);
		}

		if(feverBGEffect!=null)
		{
			feverBGEffect.SetActive(bOn);
		}
	}


	/// <summary>
	/// On shows FeverUI and hides the left panels, item slot and item sprite; off restores them,
	/// but the item sprite only returns when DRGameMgr.instance.isBase is false.
	/// </summary>
	public void FeverUIMode(bool bOn)
	{
		if(Application.loadedLevelName=="tutorial")
			return;
		
		if(bOn)
		{
			FeverUI.SetActive(true);
			LeftTopPanel.SetActive(false);
			LeftPanel.SetActive(false);
			LeftPanel_TagPlay.SetActive(false);
			ItemSlot.SetActive(false);
			Item_Sprite.SetActive(false);
		}else{
			FeverUI.SetActive(false);
			LeftTopPanel.SetActive(true);
			LeftPanel_TagPlay.SetActive(true);
			LeftPanel.SetActive(true);
			ItemSlot.SetActive(true);
			Debug.Log("DRGameMgr.instance.isBase ========="+DRGameMgr.instance.isBase);
			if(DRGameMgr.instance.isBase == false)
				Item_Sprite.SetActive(true);
			else
				Item_Sprite.SetActive(false);
		}
	}

	public void FeverUITitle(bool bOn)
	{
		if(Application.loadedLevelName=="tutorial")
			return;
		
		if(bOn)
		{
			FeverTitleSprite.SetActive(true);
		}else{
			FeverTitleSprite.SetActive(false);
		}
	}

	/// <summary>
	/// A missing gauge is skipped, and amount is written to fillAmount as given, with no clamping
	/// here.
	/// </summary>
	public void SetTimeGauge(float amount)
	{
		if(Application.loadedLevelName=="tutorial")
			return;
		
		if(FeverTimeGauge==null)
			return;
		
		FeverTimeGauge.fillAmount = amount;
	}
}
