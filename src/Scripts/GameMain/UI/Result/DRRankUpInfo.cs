/*
 * Holds references to the rank-up result widgets: the player's info, three rival entries, and
 * labels for rank, beat and gift point values. It has no behavior of its own.
 */
using UnityEngine;

public class DRRankUpInfo : UnityEngine.MonoBehaviour
{
    public RankUpMyInfo myInfo;
    public RivalUserInfo userInfo1;
    public RivalUserInfo userInfo2;
    public RivalUserInfo userInfo3;
    public UILabel RankUpValue1;
    public UILabel RankUpValue2;
    public UILabel BeatValue;
    public UILabel GiftPointValue;

    private void Start()
    {
    }

    private void Update()
    {
    }
}
