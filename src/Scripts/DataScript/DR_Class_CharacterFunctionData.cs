/*
 * Plain record for one character function row with three float values; Clear zeroes the numbers
 * and empties both strings.
 */
using System;

public class DRCharacterFunctionData
{
	public int Index;
	public string funcName;
	public int func_type;

	public float func_value_1;
	public float func_value_2;
	public float func_value_3;

	public string func_desc;

	public DRCharacterFunctionData()
	{
	}

	public void Clear()
	{
		Index = 0;
		funcName = string.Empty;
		func_type = 0;

		func_value_1 = 0;
		func_value_2 = 0;
		func_value_3 = 0;

		func_desc = string.Empty;
	}
}
