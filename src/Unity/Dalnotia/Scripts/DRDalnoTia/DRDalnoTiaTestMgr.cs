/*
 * Links the fever-map minerals placed on this object's tile grid to DRMineralMgr, and hides one
 * special mineral while the event draw is unavailable.
 */
using UnityEngine;

using Common.Packet;
using Rotorz.Tile;

public class DRFeverMineralInfo : MonoBehaviour
{
    public int mapIndex;

    /// <summary>
    /// Visits every row and column, skipping empty cells and tiles without a game object. A tile's
    /// mineral must be its first child.
    /// </summary>
    public void Process()
    {
        TileSystem feverTileSystem = gameObject.GetComponent<TileSystem>();

        for(int r=0; r<feverTileSystem.rows; r++)
        {
            for (int c = 0; c < feverTileSystem.columns; c++)
            {
                TileData feverTileData = feverTileSystem.GetTile(r, c);

                if(feverTileData == null)
                {
                    continue;
                }

                if (feverTileData.HasGameObject)
                {
                    DRMineral feverMineralInfo = feverTileData.gameObject.transform.GetChild(0).GetComponent<DRMineral>();
					
                    if (feverMineralInfo != null)
                    {
                        // Mineral index 1401 is hidden and left unlinked while PossibleEventGachya
                        // returns false; every other mineral is linked with its map, row and
                        // column.
                        if (feverMineralInfo.index == 1401 && !DRDataStorageMgr.instance.PossibleEventGachya())
                        {
                            feverMineralInfo.gameObject.SetActive(false);
                        }
                        else
                        {
                            feverMineralInfo.SetTileLink(mapIndex, r, c);
                            DRMineralMgr.instance.LinkFeverMineralGameObj(mapIndex, r, c, feverMineralInfo);
                        }
                    }
                }
            }
        }
    }
}
