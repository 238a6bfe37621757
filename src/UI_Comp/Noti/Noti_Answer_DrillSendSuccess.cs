using UnityEngine;

/// <summary>
/// Holds no logic, only the name label for this notice.
/// </summary>
public class Noti_Answer_DrillSendSuccess : MonoBehaviour
{
    // 시추 파견 요청 성공 고지

    public UILabel KakaoName;


}
