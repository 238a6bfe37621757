/*
 * Pet skill that runs ActiveMineral over a disc around the pet's current cell, starting from that
 * cell and widening by one every 0.1 seconds up to radius value.
 */
using UnityEngine;
using System.Collections;

// 펫 기능 : 빛 뿌리기. 펫 주변 반지름 value 안의 광물을 비춰서 모은다
public class DRItemSplashLight : DRItem {

    public override IEnumerator Execute(int value)
    {
        int startRow = DRGameMgr.instance.GetPet().GetCurrentRow();
        int startColumn = DRGameMgr.instance.GetPet().GetCurrentColumn();

        DRSoundMgr.instance.PlaySFX(DRSoundMgr.instance.SFX_ItemRader, true, true);
        DREffectMgr.instance.PlaySonar(DRGameMgr.instance.GetPet().GetTransform());

        for (int rad = 0; rad < value + 1; rad++)
        {
            for (int x = startRow - rad; x <= startRow + rad; x++)
            {
                int ydist = (int)Mathf.Sqrt(rad * rad - (startRow - x) * (startRow - x));

                for (int y = startColumn - ydist; y <= startColumn + ydist; y++)
                {
                    // Unlike the coin conversion, this passes x and y to ActiveMineral without any
                    // clamping or splitting by map.
                    DRMineralMgr.instance.ActiveMineral(x, y, false, true, true, true, false);
                }
            }

            yield return new WaitForSeconds(0.1f);
        }
    }
}
