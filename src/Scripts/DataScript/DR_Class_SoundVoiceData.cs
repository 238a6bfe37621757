/// <summary>
/// Plain record holding an index and eleven named voice strings. A new instance leaves those
/// strings null; Clear sets all eleven to empty and the index to zero.
/// </summary>
public class DRSoundVoiceData
{
	public int index;
	public string get_char;
	public string use;
	public string upgrade;
	public string level_up;
	public string get_hit_1;
	public string get_hit_2;
	public string hp_alarm;
	public string oxy_alarm;
	public string use_skill;
	public string die;
	public string idle;

	public DRSoundVoiceData()
	{}

	public void Clear()
	{
		index = 0;
		get_char = string.Empty;
		use = string.Empty;
		upgrade = string.Empty;
		level_up = string.Empty;
		get_hit_1 = string.Empty;
		get_hit_2 = string.Empty;
		hp_alarm = string.Empty;
		oxy_alarm = string.Empty;
		use_skill = string.Empty;
		die = string.Empty;
		idle = string.Empty;
	}
}
