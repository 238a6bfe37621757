// Stand-in for Rotorz Tile System's TileSystem: a grid of rows x columns tiles, each holding the data of the tile painted there.
using UnityEngine;

namespace Rotorz.Tile
{
	public class TileSystem : MonoBehaviour
	{
		public int rows;
		public int columns;

		TileData[,] tiles;

		// The tile at row, column; null where no tile is painted or outside the grid.
		public TileData GetTile (int row, int column)
		{
			if (tiles == null || row < 0 || row >= rows || column < 0 || column >= columns) return null;
			return tiles[row, column];
		}

		public void SetTile (int row, int column, TileData tile)
		{
			if (tiles == null) tiles = new TileData[rows, columns];
			tiles[row, column] = tile;
		}
	}
}
