/*
 * Drives the on-screen left and right controller visuals from calls made by the game manager. A
 * press enlarges that side's button and restarts its BTN_FX child only on the first press after an
 * idle state. The Push sprites are switched on every call, so only the pressed side shows.
 * ClickNone restores both scales, hides both Push sprites and re-arms the first-press handling,
 * and IsNone reports that idle state.
 */
using UnityEngine;

/// <summary>
/// DRControllerMgr
/// - 조이스틱 컨트롤러를 나타냅니다.
/// </summary>
public class DRControllerMgr : MonoBehaviour {

    public GameObject ControllerLeftObj;
    public GameObject ControllerRightObj;
    public GameObject Push_Left_Sprite;
    public GameObject Push_Right_Sprite;
    public Vector3 ButtonScale = new Vector3(1.1f, 1.1f, 1.0f);
    public GameObject Button_steam;
    public GameObject Button_steam_Right;
    public GameObject ItemSlot;

    private Vector3 Scale_Default = new Vector3(1.0f, 1.0f, 1.0f);
    //클릭상태
    private bool isNone = true;
    /// <summary>
    /// Records the last side pressed; it stays at ERROR until the first press.
    /// </summary>
    private ClickState clickState = ClickState.ERROR;
    //클릭 상태
    enum ClickState {
        ERROR = -1,
        UP    = 0,
        LEFT  = 1, 
        RIGHT = 2, 
        DOWN  = 3
    }

    // static singleton property
    static DRControllerMgr s_Instance = null;
    /// <summary>
    /// Returns the cached instance, else one found in the scene, else a new GameObject with this
    /// component added.
    /// </summary>
    public static DRControllerMgr instance {
        get {
            if(s_Instance == null) {
                s_Instance = FindObjectOfType(typeof(DRControllerMgr)) as DRControllerMgr;
            }
            if(s_Instance == null) {
                GameObject container = new GameObject("DRControllerMgr");
                s_Instance = container.AddComponent(typeof(DRControllerMgr)) as DRControllerMgr;
            }
            return s_Instance;
        }
    }

    // Use this for initialization
	void Start () {
        // The instance is set in Start, so before Start the getter reaches this object through the
        // scene search.
        s_Instance = this;
	}

    void OnDestroy(){
        s_Instance = null;
    }
	
    //Event function
    /// <summary>
    /// 왼쪽버튼 클릭 함수
    /// -. DRGameMgr.cs 에서 실행됨.
    /// </summary>
    public void ClickLeft() {
        if(isNone) {
            ControllerLeftObj.transform.localScale = ButtonScale;

            // Turning the effect off and then on in the same call gives it a fresh activation even
            // when it was already active.
            ControllerLeftObj.transform.FindChild("Controller_Left_Sprite").
                FindChild("BTN_FX").gameObject.SetActive(false);
            ControllerLeftObj.transform.FindChild("Controller_Left_Sprite").
                FindChild("BTN_FX").gameObject.SetActive(true);
            clickState = ClickState.LEFT;
            isNone = false;

        }
        // Runs on every call, even while the button is held, so the left Push sprite stays shown
        // and the right one hidden.
        Push_Left_Sprite.SetActive(true);
        Push_Right_Sprite.SetActive(false);
    }
    /// <summary>
    /// 오른쪽버튼 클릭 함수
    /// -. DRGameMgr.cs 에서 실행됨.
    /// </summary>
    public void ClickRight() {
        if(isNone) {
            ControllerRightObj.transform.localScale = ButtonScale;
            ControllerRightObj.transform.FindChild("Controller_Right_Sprite").
                FindChild("BTN_FX").gameObject.SetActive(false);
            ControllerRightObj.transform.FindChild("Controller_Right_Sprite").
                FindChild("BTN_FX").gameObject.SetActive(true);
            clickState = ClickState.RIGHT;
            isNone = false;
        }

        Push_Left_Sprite.SetActive(false);
        Push_Right_Sprite.SetActive(true);
    }
    /// <summary>
    /// 아무 행동 없을 때 함수
    /// -. DRGameMgr.cs 에서 실행됨.
    /// </summary>
    public void ClickNone() {
        isNone = true;
        // Resets both sides, since either may carry the ButtonScale from the last press.
        ControllerLeftObj.transform.localScale = Scale_Default;
        ControllerRightObj.transform.localScale = Scale_Default;

        Push_Left_Sprite.SetActive(false);
        Push_Right_Sprite.SetActive(false);
    }
    /// <summary>
    /// 아무 행동 없을 때
    /// -. DRGameMgr.cs 에서 실행됨.
    /// </summary>
    public bool IsNone()
    {
        return isNone;
    }

}
