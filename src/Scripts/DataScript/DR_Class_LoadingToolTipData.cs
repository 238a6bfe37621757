/*
 * Plain record pairing a tooltip index with its text; Clear resets both.
 */
using System;

public class DRLoadingToolTipData
{
	public int Index;
	public string desc;
	public DRLoadingToolTipData()
	{
	}

	public void Clear()
	{
		Index = 0;
		desc = string.Empty;
	}

}
