using UnityEngine;

public class Noti_Answer_DrillSend : MonoBehaviour
{
    // 시추 파견 요청 대답 고지
    public UILabel KakaoName;

    // true면 선물받기, false면 선물받기 비활성화
    public GameObject GetPoint;
    public GameObject NotGetPoint;

    /// <summary>
    /// A count of zero or less shows NotGetPoint and a positive count shows GetPoint. Only one of
    /// them stays active.
    /// </summary>
    public void CheckgiftCount(int count)
    {
        if (count <= 0)
        {
            NotGetPoint.SetActive(true);
            GetPoint.SetActive(false);
        }
        else
        {
            NotGetPoint.SetActive(false);
            GetPoint.SetActive(true);
        }
    }

}
