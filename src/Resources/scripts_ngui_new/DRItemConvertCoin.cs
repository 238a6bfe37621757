/*
 * Pet skill coroutine that sweeps a growing disc around the cell set by SetConvertCoinInfo and
 * turns each active ore mineral into its table price in gold, with an effect and sound at its
 * position. SetConvertCoinInfo must run before Execute. Each pass widens the radius by one and
 * then waits 0.2 seconds, so radius 3 takes four passes, and every pass rescans the whole disc
 * rather than only its rim.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// 펫 기능 : 코인 변환. 펫 주변 반지름 안의 광석을 그 값만큼의 골드로 바꾼다
public class DRItemConvertCoin : DRItem {

    private int startRow = 0;
    private int startColumn = 0;
    private int radius = 0;

    public void SetConvertCoinInfo(int row, int column, int rad)
    {
        startRow = row;
        startColumn = column;
        radius = rad;
    }

    public override IEnumerator Execute(int value)
    {
        Dictionary<int, DRMineralData> mineralData = (Dictionary<int, DRMineralData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.MineralTable);

        for (int rad = 0; rad < radius + 1; rad++)
        {
            for (int x = startRow - rad; x <= startRow + rad; x++)
            {
                // Gives the half-width of the disc at row x: with radius 2 and x one row away,
                // sqrt(3) truncates to 1, so three columns are scanned.
                int ydist = (int)Mathf.Sqrt(rad * rad - (startRow - x) * (startRow - x));

                for (int y = startColumn - ydist; y <= startColumn + ydist; y++)
                {
                    // Splits the absolute row x by 250: x=503 gives mapIndex 2 and row 3. A
                    // negative x gives mapIndex 0 and a negative remainder, which is raised to row
                    // 0 below.
                    int mapIndex = x / 250;
                    int row = x % 250;
                    // A column outside 0..13 is clamped to the nearest edge column.
                    int column = Mathf.Clamp(y, 0, 13);

                    if (row < 0)
                        row = 0;

                    DRMineral obj = DRMineralMgr.instance.GetMineralObject(mapIndex, row, column);
                    if (obj == null || !obj.gameObject.activeSelf || obj.index == 0)
                        continue;

                    if (mineralData[obj.index].Type != DRMineralData.DRMineral_Type.DRMT_ORE)
                        continue;

                    int price = mineralData[obj.index].price;
                    DRGameMgr.instance.AddGolds(price, false);
                    DRDataStorageMgr.instance.AddGold(price);

                    Vector3 pos = new Vector3(column + 0.5f, 5, -x);
                    DREffectMgr.instance.PlayGettingMineral(pos, mineralData[obj.index].getting_sound);

                    DRMineralMgr.instance.UnlinkMineralGameObj(mapIndex, row, column);
                }
            }

            yield return new WaitForSeconds(0.2f);
        }
    }
}
