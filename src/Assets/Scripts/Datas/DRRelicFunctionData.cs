/*
 * Data row for a relic function: a function type, three values and three ability descriptions.
 * Clear resets it to an Error type with zeros and empty strings. Setup copies every field from
 * another row and returns true.
 */
using UnityEngine;

public class DRRelicFunctionData {
	//유물기능데이터시트
	public int Index;
	public string Name;
	public DRDefine.RelicFuncType Ext;
	public float FuncValue1;
	public float FuncValue2;
	public float FuncValue3;
	public string AbilityDesc1;
	public string AbilityDesc2;
	public string AbilityDesc3;

	public DRRelicFunctionData()
	{
		
	}
	
	public void Clear()
	{
			Index			= 0;
			Name			= string.Empty;
			Ext				= DRDefine.RelicFuncType.Error;
			FuncValue1 		= 0.0f;
			FuncValue2 		= 0.0f;
			FuncValue3 		= 0.0f;
			AbilityDesc1 	= string.Empty;
			AbilityDesc2 	= string.Empty;
			AbilityDesc3 	= string.Empty;

	}
	
	/// <summary>
	/// func must not be null; the return value is true in every case, so it carries no result.
	/// </summary>
	public bool Setup( DRRelicFunctionData func )
	{
		Index = func.Index;
		Name = func.Name;
		Ext = func.Ext;
		FuncValue1 = func.FuncValue1;
		FuncValue2 = func.FuncValue2;
		FuncValue3 = func.FuncValue3;
		AbilityDesc1 = func.AbilityDesc1;
		AbilityDesc2 = func.AbilityDesc2;
		AbilityDesc3 = func.AbilityDesc3;
		return true;
	}

}
