using UnityEngine;
using System.Collections;

// 펫 기능 : 다이너마이트. 펫이 있는 곳을 중심으로 반지름 안의 돌을 부순다 (아이템 다이너마이트와 같은 폭발)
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
        DRItemMgr.instance.SetExplosion(startRow, startColumn, radius, bGettingMineral);
        return DRItemMgr.instance.coDynamiteExecute();
    }
}
