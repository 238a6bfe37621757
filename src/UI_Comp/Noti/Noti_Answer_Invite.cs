using UnityEngine;

/// <summary>
/// Holds no logic, only the name label for this notice.
/// </summary>
public class Noti_Answer_Invite : MonoBehaviour
{
    // 초대장 발급 고지
    public UILabel KakaoName;
}
