using UnityEngine;

/// <summary>
/// DRControllerInput
/// - 좌/우 입력 영역(InputLeft, InputRight)에 붙어 터치를 컨트롤러와 플레이어 이동으로 전달합니다.
/// </summary>
public class DRControllerInput : MonoBehaviour {

    public DRPlayer.DRMoveDir moveDir = DRPlayer.DRMoveDir.DRMOVE_LEFT;

    //Event function
    /// <summary>
    /// 누르면 그 방향으로 파고, 떼면 다시 아래로 판다.
    /// </summary>
    void OnPress(bool isPressed) {
        // Releases are dropped too while the touchpad is off, so the player keeps the side
        // direction until a release gets through.
        if(DRGameMgr.instance.IsEnableTouchpad() == false)
            return;

        if(isPressed) {
            if(moveDir == DRPlayer.DRMoveDir.DRMOVE_LEFT)
                DRControllerMgr.instance.ClickLeft();
            else
                DRControllerMgr.instance.ClickRight();

            DRGameMgr.instance.GetPlayer().SetAutoMoveDir(moveDir);
        } else {
            DRControllerMgr.instance.ClickNone();
            DRGameMgr.instance.GetPlayer().SetAutoMoveDir(DRPlayer.DRMoveDir.DRMOVE_DOWN);
        }
    }
}
