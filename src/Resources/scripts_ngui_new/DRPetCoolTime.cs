/*
 * Cooldown gauge for the pet skill: the sprite's fill drains from 1 to 0 over time seconds,
 * checked in 0.1-second steps.
 */
using UnityEngine;
using System.Collections;

// 펫 기능 재사용 대기시간 표시
public class DRPetCoolTime : MonoBehaviour {

    public UISprite CoolTimeSprite;

    public void StartCoolTime(float time)
    {
        // Unity can stop a coroutine by name only if it was started by name, so a restart replaces
        // a gauge that is still running.
        StopCoroutine("CoolTime");
        StartCoroutine("CoolTime", time);
    }

    IEnumerator CoolTime(float time)
    {
        float fTime = 0.0f;

        CoolTimeSprite.fillAmount = 1;

        while (true)
        {
            CoolTimeSprite.fillAmount = 1 - (fTime / time);

            float CurTime = Time.time;
            yield return new WaitForSeconds(0.1f);

            // Steps during fever, pause or death add no time, so time=5 needs about fifty counted
            // steps before the fill reaches 0.
            if (DRGameMgr.instance.IsFever() || DRGameMgr.instance.IsGamePause() || DRGameMgr.instance.IsDead())
            {
                continue;
            }

            fTime += (Time.time - CurTime);

            if (fTime > time)
            {
                CoolTimeSprite.fillAmount = 0;
                break;
            }
        }
    }
}
