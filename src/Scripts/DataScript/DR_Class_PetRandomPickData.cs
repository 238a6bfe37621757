/// <summary>
/// Plain record of index, name and price; Clear resets them, and Setup copies them from another
/// instance and always returns true.
/// </summary>
public class DRPetRandomPickData
{
	public int index;
	public string name;
	public int ds_price;

	public DRPetRandomPickData()
	{
	}

	public void Clear()
	{
		index = 0;
		name = string.Empty;
		ds_price = 0;
	
	}


	public bool Setup( DRPetRandomPickData petInfo)
	{
		//데이타 셋업
		this.index = petInfo.index;
		this.name = petInfo.name;
		this.ds_price = petInfo.ds_price;

		return true;
	}
}
