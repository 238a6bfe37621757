using UnityEngine;

public class Noti_Answer_Boast : MonoBehaviour
{
    // 아군 요청 대답 고지
    public UILabel UserName;

    // true면 선물받기, false면 선물받기 비활성화
    public GameObject GetPoint;
    public GameObject NotGetPoint;

    //카운트에 따라서 활성화 비활성화 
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
