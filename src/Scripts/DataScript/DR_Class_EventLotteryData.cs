/// <summary>
/// Plain record for one event lottery row that holds six numbered grade and rndValue pairs as
/// separate fields rather than arrays. The constructor sets nothing; Clear zeroes all sixteen
/// fields except name, which becomes an empty string.
/// </summary>
public class DREventLotteryData
{
	public int index;
	public int Event_index;
	public string name;
	public int ETicket_price;
	public int grade_1;
	public int rndValue_1;
	public int grade_2;
	public int rndValue_2;
	public int grade_3;
	public int rndValue_3;
	public int grade_4;
	public int rndValue_4;
	public int grade_5;
	public int rndValue_5;
	public int grade_6;
	public int rndValue_6;

	public DREventLotteryData()
	{
	}
	
	public void Clear()
	{
		index = 0;
		Event_index = 0;
		name = string.Empty;
		ETicket_price = 0;
		grade_1 = 0;
		rndValue_1 = 0;
		grade_2 = 0;
		rndValue_2 = 0;
		grade_3 = 0;
		rndValue_3 = 0;
		grade_4 = 0;
		rndValue_4 = 0;
		grade_5 = 0;
		rndValue_5 = 0;
		grade_6 = 0;
		rndValue_6 = 0;
	}
}
