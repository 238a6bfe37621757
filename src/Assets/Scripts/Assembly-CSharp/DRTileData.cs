/*
 * Data row for a tile stone with hit points, type, three generic values and a score; Clear resets
 * it to a ground tile.
 */
using UnityEngine;

public class DRTileData {
		public enum DRTILE_TYPE
		{
				DRTILE_GROUND = 0,
				DRTILE_TRAP,		
				DRTILE_BARRICADE,
				DRTILE_COUNTSKIN,
				DRTILE_FEVER,
				DRTILE_AVATARGROUND,
				/// <summary>
				/// Alias with value 0, equal to DRTILE_GROUND, so a cleared row also counts as
				/// normal.
				/// </summary>
				DRTILE_NORMAL = DRTILE_GROUND,
		}

		public int Index;
		public string StoneName;
		public int HP;
		public DRTILE_TYPE Type;
		public float value1;
		public float value2;
		public float value3;
		public int get_score;
	
		public DRTileData()
		{

		}
	
		public void Clear()
		{
				Index = 0;
				StoneName = string.Empty;
				HP = 0;
				Type = DRTILE_TYPE.DRTILE_GROUND;
				value1 = 0.0f;
				value2 = 0.0f;
				value3 = 0.0f;
				get_score = 0;
		}
}
