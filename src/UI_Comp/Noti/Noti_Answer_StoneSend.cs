/*
 * Holds the name and drill stone count labels for one gift notice.
 */
using UnityEngine;

public class Noti_Answer_StoneSend : MonoBehaviour
{
    // 드릴스톤 선물 고지
    public UILabel KakaoName;
    public UILabel DrillStoneCountValue;


    void Start()
    {

    }

    void Update()
    {

    }

}
