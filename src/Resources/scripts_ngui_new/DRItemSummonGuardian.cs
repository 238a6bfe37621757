/*
 * Pet skill that turns on god mode and shows an effect on the player for value seconds. It does
 * nothing if god mode is already on or the player is dead, so uses never stack.
 */
using UnityEngine;
using System.Collections;

// 펫 기능 : 수호자 소환. value 초 동안 플레이어를 무적으로 지킨다
public class DRItemSummonGuardian : DRItem {

    public override IEnumerator Execute(int value)
    {
        if (DRGameMgr.instance.IsGod() == true || DRGameMgr.instance.IsDead() == true)
            yield break;

        DRGameMgr.instance.God(true);

        Transform effect = DREffectMgr.instance.PlayImmortalEffect(DRGameMgr.instance.GetPlayer().GetTransform());

        yield return new WaitForSeconds(value);

        DREffectMgr.instance.StopImmortalEffect(effect);

        DRGameMgr.instance.God(false);
    }
}
