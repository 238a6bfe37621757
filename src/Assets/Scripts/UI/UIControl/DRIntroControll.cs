/*
 * Runs the intro scroll. Start attaches the patched scroll object under the grid and rewinds the
 * scrollbar. Update advances the scrollbar automatically unless the player holds the mouse or a
 * touch. The skip button loads the next scene once.
 */
using UnityEngine;

public class DRIntroControll : MonoBehaviour {

	#region 변수

	public enum ScrollType
	{
		None = 0,
		Auto,
		Manual
	}

	public ScrollType currentScrollType = ScrollType.Auto;

	public UIScrollBar scrollBar;

	public GameObject scrollObject;

	public GameObject skipButton;

	public GameObject LoadingBar;

	public GameObject gridObj;

	/// <summary>
	/// In scrollbar units per second, so a full pass from 0 to 1 takes about 167 seconds.
	/// </summary>
	const float scrollSpeed = 0.006f;
	Vector3 pos = Vector3.zero;

	private BoxCollider collider;

	public bool isNewPlayer;

	public GameObject DragPanel;

	#endregion
	// Use this for initialization
	void Start () {
		scrollObject = DRPatchMgr.instance.GetOthersObject("DRIntroScollObject");

		// Scale, rotation and position are reset after parenting so the object fits the grid's
		// local space.
		scrollObject.transform.parent = gridObj.transform;
		scrollObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		scrollObject.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
		scrollObject.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		DRPluginMgr.instance.firstTimeExperience ("intro");

		if(scrollObject != null)
		{
			collider = scrollObject.GetComponent<BoxCollider>();
		}
		if (scrollBar != null) {
			scrollBar.scrollValue = 0;
		}

	}
	
	// Update is called once per frame
	void Update () {

		// The input check below runs after the scroll step, so a press or release changes
		// scrolling from the next frame on.
		if(currentScrollType == ScrollType.Auto)
		{
			scrollBar.scrollValue += Time.deltaTime * scrollSpeed;
			if (scrollBar.scrollValue >= 1.0f) {
				scrollBar.scrollValue = 1.0f;
			}
		}
		// Desktop editors and the Windows player use the left mouse button. Every other platform
		// uses the first touch, where Ended, Canceled or no touch at all returns to Auto.
		if (Application.platform == RuntimePlatform.WindowsEditor
			|| Application.platform == RuntimePlatform.WindowsPlayer
			|| Application.platform == RuntimePlatform.OSXEditor
			) {
			if (Input.GetMouseButton (0)) {
				currentScrollType = ScrollType.Manual;
			} else {
				currentScrollType = ScrollType.Auto;
			}
		} else {
			if (Input.touchCount > 0) {
				if (Input.GetTouch (0).phase == TouchPhase.Began || Input.GetTouch (0).phase == TouchPhase.Moved || Input.GetTouch (0).phase == TouchPhase.Stationary) {

					Debug.Log("asdasd");
					currentScrollType = ScrollType.Manual;
				} else {
					currentScrollType = ScrollType.Auto;
				}
			}else{
				currentScrollType = ScrollType.Auto;
			}
		}
	}

	private bool isOnceClickButton;
	public void SkipButtonClick()
	{
		// The flag makes repeated clicks start only one scene load.
		if (isOnceClickButton == false) {
			isOnceClickButton = true;
			Debug.Log ("SkipButtonClick");

			LoadingBar.SetActive (true);
			if(DRDataStorageMgr.instance.IsPlayTutorial() == true)
				Application.LoadLevelAsync("Main_Secne");
			else
				Application.LoadLevelAsync("tutorial");
		}
	}
}
