/// <summary>
/// Groups string constants for gold, bank, use and using buttons and the gold or drill-stone choice
/// buttons, so they are written in one place.
/// </summary>
public class DRMainUIInfo
{
	public const string GoldMark = "UI_button_gold";
	public const string BankMark = "UI_Bank_Button";
	public const string UsingButton = "UI_button_using";
	public const string UseButton = "UI_button_use";
	public const string ChooseGoldButton = "UI_Bank_Button_Gold";
	public const string ChooseDrillStoneButton = "UI_Bank_Button_Drillstone";
}
