/*
 * Erases tiles from the Rotorz tile maps over time, using coroutines started by four public
 * methods. A global row is split into a map chunk of 250 rows, fetched from DRGameMgr as a
 * TileSystem, and a row inside it. Erasing deactivates the tile's GameObject after its stone type
 * is checked in the caller's stoneTable. Two patterns spread outward from a centre cell one step
 * every 0.2 seconds and can damage a player standing on an erased cell. The others clear a single
 * row or dig a three-column strip downward.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Rotorz.Tile;

public class DRTileEraseMgr : MonoBehaviour
{
    public enum DRTILE_ERASER_DIR
    {
        DRTILE_ERASER_UNKNWON = 0,
        DRTILE_ERASER_VERTICAL = 1,
        DRTILE_ERASER_HORIZONTAL = 2
    }

    public Texture2D softBrokenTile;
    public Texture2D hardBrokenTile;

    private static DRTileEraseMgr s_Instance = null;
    public static DRTileEraseMgr instance { get { if (s_Instance == null) { s_Instance = FindObjectOfType(typeof(DRTileEraseMgr)) as DRTileEraseMgr; } if (s_Instance == null) { GameObject obj = new GameObject("DRTileEraseMgr"); s_Instance = obj.AddComponent(typeof(DRTileEraseMgr)) as DRTileEraseMgr; } return s_Instance; } }

    // Use this for initialization
    void Start()
    {
        s_Instance = this;
    }

    void OnDestroy()
    {
        softBrokenTile = null;
        hardBrokenTile = null;
        s_Instance = null;
    }

    /// <summary>
    /// Clears one row outward from column: first column-1 and column+1, then column-2 and column+2,
    /// for destroyCount/2 steps. With destroyCount 5 that is 2 steps, and the centre cell itself is
    /// never touched. Only normal tiles are erased.
    /// </summary>
    private IEnumerator coHorizontalEraseCenterTile(int row, int column, int destroyCount, float damage, Dictionary<int, DRTileData> stoneTable)
    {
        int playerRow;
        int playerColumn;

        int termCount = 1;
        int nextColumn = column;
        for (int i = 0; i < destroyCount / 2; i++)
        {
            bool bDamage = false;
            playerRow = DRGameMgr.instance.GetPlayer().GetCurrentRow();
            playerColumn = DRGameMgr.instance.GetPlayer().GetCurrentColumn();

            nextColumn = column;
            nextColumn -= termCount;
            // Splits the global row into a chunk and a row inside it: row 530 gives chunk 2, row
            // 30.
            int mapIndex = row / 250;
            int maprow = row % 250;

            TileSystem rts = DRGameMgr.instance.GetRTS(mapIndex);
            TileData td = rts.GetTile(maprow, nextColumn);

            // Left-side cells are erased only at columns above 0, and right-side cells only below
            // 13.
            if (nextColumn > 0 && td != null && td.HasGameObject)
            {
                // The stone component sits on the tile's first child. Its Index must be a key in
                // stoneTable, or the lookup throws.
                DRStone tileGameData = td.gameObject.transform.GetChild(0).GetComponent<DRStone>();
                if (stoneTable[tileGameData.Index].Type == DRTileData.DRTILE_TYPE.DRTILE_NORMAL)
                {
                    td.gameObject.SetActive(false);
                    if (playerRow == maprow && nextColumn == playerColumn)
                    {
                        bDamage = true;
                    }
                }
            }

            nextColumn = column;
            nextColumn += termCount;
            td = rts.GetTile(maprow, nextColumn);

            if (nextColumn < 13 && td != null && td.HasGameObject)
            {
                DRStone tileGameData = td.gameObject.transform.GetChild(0).GetComponent<DRStone>();
                if (stoneTable[tileGameData.Index].Type == DRTileData.DRTILE_TYPE.DRTILE_NORMAL)
                {
                    td.gameObject.SetActive(false);
                    if (playerRow == maprow && nextColumn == playerColumn)
                    {
                        bDamage = true;
                    }
                }
            }            

            // Damage is applied at most once per step, and only when an erased cell matched the
            // player's position and no shield is left.
            if ((damage > 0f) && (bDamage) && (DRGameMgr.instance.GetPlayer().GetShieldCount() <= 0))
            {
                // The reduction is written back into damage, so it compounds over later hits. At a
                // ratio of 0.3, 10 becomes 7 and then 4.9, so the int cast deals 7 and then 4.
                damage -= DRGameMgr.instance.GetDamageReduceRatio() * damage;
                DRPlayVoiceMgr.instance.PlayVoice(DRGameMgr.instance.characterTableData[DRGameMgr.instance.GetCurrentPlayCharacterIndex()].Audio_link, DRPlayVoiceMgr.eStatusVoice.MoleDamage, false);
				DRPlayVoiceMgr.instance.PlayVoice( DRGameMgr.instance.petTableData[DRGameMgr.instance.GetEquipPet().index].Audio_link, DRPlayVoiceMgr.eStatusVoice.MoleDamage,true);
                DRDamageEffect.instance.OnDamageEffect();
                DRGameMgr.instance.GetPlayer().DecrHP((int)damage, false);
                DRGameMgr.instance.InstanceGod();
            }            

            termCount++;

            yield return new WaitForSeconds(0.2f);
        }
    }

    /// <summary>
    /// Follows the same outward pattern as the horizontal version, but along the column, erasing
    /// row-term and row+term. Only normal tiles are erased, and damage follows the same shield and
    /// reduction rule.
    /// </summary>
    private IEnumerator coVerticalEraseCenterTile(int row, int column, int destroyCount, float damage, Dictionary<int, DRTileData> stoneTable)
    {
        int playerRow;
        int playerColumn;

        int termCount = 1;
        int nextRow = row;
        for (int i = 0; i < destroyCount / 2; i++)
        {
            bool bDamage = false;
            playerRow = DRGameMgr.instance.GetPlayer().GetCurrentRow();
            playerColumn = DRGameMgr.instance.GetPlayer().GetCurrentColumn();

            //vertical(row)
            nextRow = row;
            nextRow -= termCount;
            // Each side recomputes its chunk, so a pair can span two chunks. From row 250 at term
            // 1, the sides are chunk 0 row 249 and chunk 1 row 1. If a chunk is missing, only that
            // side is skipped.
            int mapIndex = nextRow / 250;
            int maprow = nextRow % 250;

            TileSystem rts = DRGameMgr.instance.GetRTS(mapIndex);
            TileData td = (rts != null) ? rts.GetTile(maprow, column) : null;
            if (td != null && td.HasGameObject)
            {
                DRStone tileGameData = td.gameObject.transform.GetChild(0).GetComponent<DRStone>();
                if (stoneTable[tileGameData.Index].Type == DRTileData.DRTILE_TYPE.DRTILE_NORMAL)
                {
                    td.gameObject.SetActive(false);
                    if (playerRow == maprow && column == playerColumn)
                    {
                        bDamage = true;
                    }
                }
            }

            nextRow = row;
            nextRow += termCount;
            mapIndex = nextRow / 250;
            maprow = nextRow % 250;

            rts = DRGameMgr.instance.GetRTS(mapIndex);
            td = (rts != null) ? rts.GetTile(maprow, column) : null;

            if (td != null && td.HasGameObject)
            {
                DRStone tileGameData = td.gameObject.transform.GetChild(0).GetComponent<DRStone>();
                if (stoneTable[tileGameData.Index].Type == DRTileData.DRTILE_TYPE.DRTILE_NORMAL)
                {
                    td.gameObject.SetActive(false);
                    if (playerRow == maprow && column == playerColumn)
                    {
                        bDamage = true;
                    }
                }
            }            

            if ((damage > 0f) && (bDamage) && (DRGameMgr.instance.GetPlayer().GetShieldCount() <= 0))
            {
                damage -= DRGameMgr.instance.GetDamageReduceRatio() * damage;
				DRPlayVoiceMgr.instance.PlayVoice(DRGameMgr.instance.characterTableData[DRGameMgr.instance.GetCurrentPlayCharacterIndex()].Audio_link, DRPlayVoiceMgr.eStatusVoice.MoleDamage, false);
				DRPlayVoiceMgr.instance.PlayVoice( DRGameMgr.instance.petTableData[DRGameMgr.instance.GetEquipPet().index].Audio_link, DRPlayVoiceMgr.eStatusVoice.MoleDamage,true);
                DRDamageEffect.instance.OnDamageEffect();
                DRGameMgr.instance.GetPlayer().DecrHP((int)damage, false);
                DRGameMgr.instance.InstanceGod();
            }
           
            termCount++;

            yield return new WaitForSeconds(0.2f);

        }

    }

    /// <summary>
    /// Digs downward from row for destroyCount rows, one row per interval, clearing column-1,
    /// column and column+1. Normal and count-skin tiles are erased, and each erased tile restarts
    /// the mining sound.
    /// </summary>
    private IEnumerator coEraseTile(int row, int column, int destroyCount, Dictionary<int, DRTileData> stoneTable, float interval)
    {
        for (int i = 0; i < destroyCount; i++)
        {
			int drow = row + i;
			int mapIndex = drow / 250;
			int maprow = drow % 250;
			
			TileSystem rts = DRGameMgr.instance.GetRTS(mapIndex);
			
			// A missing chunk ends the whole dig, not just the current row.
			if(rts == null)
				yield break;
			
			TileData td = rts.GetTile(maprow, column);
			
			if (td != null && td.HasGameObject)
			{
				DRStone tileGameData = td.gameObject.transform.GetChild(0).GetComponent<DRStone>();
                if ((stoneTable[tileGameData.Index].Type == DRTileData.DRTILE_TYPE.DRTILE_NORMAL) || (stoneTable[tileGameData.Index].Type == DRTileData.DRTILE_TYPE.DRTILE_COUNTSKIN))
				{
                    DRSoundMgr.instance.PlayMiningSound();
					td.gameObject.SetActive(false);
				}
			}
			// ActiveMineral is called for each cell of the strip, whether or not a tile was erased
			// there.
			DRMineralMgr.instance.ActiveMineral(row + i, column, false, true, true, true, false);
			
			td = rts.GetTile(maprow, column - 1);
			
			if (td != null && td.HasGameObject)
			{
				DRStone tileGameData = td.gameObject.transform.GetChild(0).GetComponent<DRStone>();
                if ((stoneTable[tileGameData.Index].Type == DRTileData.DRTILE_TYPE.DRTILE_NORMAL) || (stoneTable[tileGameData.Index].Type == DRTileData.DRTILE_TYPE.DRTILE_COUNTSKIN))
				{
                    DRSoundMgr.instance.PlayMiningSound();
					td.gameObject.SetActive(false);
				}
			}
			DRMineralMgr.instance.ActiveMineral(row + i, column - 1, false, true, true, true, false);
			
			td = rts.GetTile(maprow, column + 1);
			
			if (td != null && td.HasGameObject)
			{
				DRStone tileGameData = td.gameObject.transform.GetChild(0).GetComponent<DRStone>();
                if ((stoneTable[tileGameData.Index].Type == DRTileData.DRTILE_TYPE.DRTILE_NORMAL) || (stoneTable[tileGameData.Index].Type == DRTileData.DRTILE_TYPE.DRTILE_COUNTSKIN))
				{
                    DRSoundMgr.instance.PlayMiningSound();
					td.gameObject.SetActive(false);
				}
			}
			DRMineralMgr.instance.ActiveMineral(row + i, column + 1, false, true, true, true, false);
			yield return new WaitForSeconds(interval);
        }
    }

    /// <summary>
    /// Clears one row of the given TileSystem, so row is a row within rts rather than a global row.
    /// The centre cell is deactivated whatever its type. Then the erase spreads outward one column
    /// each 0.2 seconds and removes every type except barricades.
    /// </summary>
    private IEnumerator coVerticalEraseTile(TileSystem rts, int row, int column, Dictionary<int, DRTileData> stoneTable)
    {
        TileData td = rts.GetTile(row, column);

        if (td != null && td.HasGameObject)
        {
            td.gameObject.SetActive(false);
        }

        int termCount = 1;
        int nextColumn = column;
        // Always runs 13 steps, whatever column is. Steps that fall outside columns 1 to 12 erase
        // nothing but still wait, so a run lasts about 2.6 seconds.
        for (int i = 0; i < 13; i++)
        {
            nextColumn = column;
            nextColumn -= termCount;
            if (nextColumn > 0)
            {
                td = rts.GetTile(row, nextColumn);
                if (td != null && td.HasGameObject)
                {
                    DRStone tileGameData = td.gameObject.transform.GetChild(0).GetComponent<DRStone>();
                    if (stoneTable[tileGameData.Index].Type != DRTileData.DRTILE_TYPE.DRTILE_BARRICADE)
                    {
                        td.gameObject.SetActive(false);
                    }
                }
            }

            nextColumn = column;
            nextColumn += termCount;
            if (nextColumn < 13)
            {
                td = rts.GetTile(row, nextColumn);

                if (td != null && td.HasGameObject)
                {
                    DRStone tileGameData = td.gameObject.transform.GetChild(0).GetComponent<DRStone>();
                    if (stoneTable[tileGameData.Index].Type != DRTileData.DRTILE_TYPE.DRTILE_BARRICADE)
                    {
                        td.gameObject.SetActive(false);
                    }
                }
            }

            termCount++;

            yield return new WaitForSeconds(0.2f);
        }
    }

    /// <summary>
    /// A null rts is ignored here. The other entry points pass their arguments to their coroutines
    /// unchecked.
    /// </summary>
    public void VerticalEraseTile(TileSystem rts, int row, int column, Dictionary<int, DRTileData> stoneTable)
    {
        if(rts == null)
            return;

        StartCoroutine(coVerticalEraseTile(rts, row, column, stoneTable));
    }

    public void EraseTile(int row, int column, int destroyCount, Dictionary<int, DRTileData> stoneTable, float interval)
    {
        StartCoroutine(coEraseTile(row, column, destroyCount, stoneTable, interval));
    }

    /// <summary>
    /// Each call starts its own coroutine, so overlapping calls erase at the same time.
    /// </summary>
    public void CenterVerticalEraseTile(int row, int column, int destroyCount, float damage, Dictionary<int, DRTileData> stoneTable)
    {
        StartCoroutine(coVerticalEraseCenterTile(row, column, destroyCount, damage, stoneTable));
    }

    public void CenterHorizontalEraseTile(int row, int column, int destroyCount, float damage, Dictionary<int, DRTileData> stoneTable)
    {
        StartCoroutine(coHorizontalEraseCenterTile(row, column, destroyCount, damage, stoneTable));
    }
}
