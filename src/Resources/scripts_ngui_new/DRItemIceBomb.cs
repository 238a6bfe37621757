/*
 * Pet skill that plays the ice bomb sound and effect at the pet and freezes every enemy, then,
 * after value seconds of scaled time, sets them all back to normal.
 */
using UnityEngine;
using System.Collections;

// 펫 기능 : 얼음폭탄. value 초 동안 모든 적을 얼린다
public class DRItemIceBomb : DRItem {

    public override IEnumerator Execute(int value)
    {
        DRSoundMgr.instance.PlaySFX(DRSoundMgr.instance.SFX_ItemIceBomb, true, true);

        DREffectMgr.instance.PlayIceBomb(DRGameMgr.instance.GetPet().GetTransform());

        DREnemyMgr.instance.SetAllEnemyState(DREnemy.DRENEMY_STATE.DRENEMY_STATE_FROZEN);

        yield return new WaitForSeconds(value);

        DREnemyMgr.instance.SetAllEnemyState(DREnemy.DRENEMY_STATE.DRENEMY_STATE_NORMAL);
    }
}
