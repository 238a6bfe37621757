using UnityEngine;

public class DRMineral : MonoBehaviour {

	public int index = 0;

	// 이 광물이 놓인 타일 (맵 번호, 줄, 칸)
	private int mapIndex = -1;
	private int row = -1;
	private int column = -1;

	// 펫이 찾아낸 유물 표시 여부
	private bool bChecked = false;

	/// <summary>
	/// Clears only the check mark; the index and tile link are kept.
	/// </summary>
	public void Init()
	{
		bChecked = false;
	}

	public void Check( bool bCheck )
	{
		bChecked = bCheck;
	}

	public bool IsChecked()
	{
		return bChecked;
	}

	public void SetTileLink( int i_mapIndex, int i_row, int i_column )
	{
		mapIndex = i_mapIndex;
		row = i_row;
		column = i_column;
	}

	/// <summary>
	/// Gives -1 for all three until SetTileLink is called.
	/// </summary>
	public void GetTileLink( out int o_mapIndex, out int o_row, out int o_column )
	{
		o_mapIndex = mapIndex;
		o_row = row;
		o_column = column;
	}
}
