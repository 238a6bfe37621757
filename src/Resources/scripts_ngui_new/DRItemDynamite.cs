using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Rotorz.Tile;

// 펫 기능 : 다이너마이트. 펫이 있는 곳을 중심으로 반지름 안의 돌을 부순다
public class DRItemDynamite : DRItem {

    private int startRow = 0;
    private int startColumn = 0;
    private int radius = 0;
    private bool bGettingMineral = true;

    public void SetExplosion(int row, int column, int rad, bool bGetMineral)
    {
        startRow = row;
        startColumn = column;
        radius = rad;
        bGettingMineral = bGetMineral;
    }

    public override IEnumerator Execute(int value)
    {
        DRSoundMgr.instance.PlaySFX(DRSoundMgr.instance.SFX_ItemDynamite, true, true);

        Vector3 vEffectPos = new Vector3(startColumn + 0.5f, 5.0f, -startRow);
        DREffectMgr.instance.PlayDynimate(vEffectPos);

        Dictionary<int, DRTileData> StoneTableData = (Dictionary<int, DRTileData>)DRGameTableMgr.instance.GetTable(DRGameTableMgr.TableDefine.StoneAreaTable);

        for (int rad = 0; rad < radius + 1; rad++)
        {
            for (int x = startRow - rad; x <= startRow + rad; x++)
            {
                int ydist = (int)Mathf.Sqrt(rad * rad - (startRow - x) * (startRow - x));

                for (int y = startColumn - ydist; y <= startColumn + ydist; y++)
                {
                    int mapIndex = x / 250;
                    int row = x % 250;
                    int column = y;

                    if (row < 0)
                        row = 0;

                    column = Mathf.Clamp(column, 0, 13);

                    TileSystem rts = DRGameMgr.instance.GetRTS(mapIndex);

                    TileData td = rts.GetTile(row, column);

                    if (td != null)
                    {
                        if (td.HasGameObject == true && td.gameObject.activeSelf == true)
                        {
                            DRStone stone = td.gameObject.transform.GetChild(0).GetComponent<DRStone>();

                            if (StoneTableData[stone.Index].Type != DRTileData.DRTILE_TYPE.DRTILE_BARRICADE &&
                                StoneTableData[stone.Index].Type != DRTileData.DRTILE_TYPE.DRTILE_TRAP &&
                                StoneTableData[stone.Index].Type != DRTileData.DRTILE_TYPE.DRTILE_FEVER)
                            {
                                DRDataStorageMgr.instance.AddScore(StoneTableData[stone.Index].get_score);
                                DRDataStorageMgr.instance.AddStone(stone.Index);

                                td.gameObject.SetActive(false);
                            }
                        }

                        if (bGettingMineral == true)
                            DRMineralMgr.instance.ActiveMineral(x, y, false, true, true, true, false);
                    }
                    else
                    {
                        if (DRGameMgr.instance.IsFever() == true && bGettingMineral == true)
                            DRMineralMgr.instance.ActiveMineral(x, y, false, true, true, true, false);
                    }
                }
            }

            yield return new WaitForSeconds(0.2f);
        }
    }
}
