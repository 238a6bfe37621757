// Stand-in for the DalnoTia plug-in's DalnoTia_LocalUser: the profile of the user signed in on the device.
public class DalnoTia_LocalUser
{
	static DalnoTia_LocalUser instance;

	public static DalnoTia_LocalUser Instance
	{
		get
		{
			if (instance == null) instance = new DalnoTia_LocalUser();
			return instance;
		}
	}

	public string nickName = string.Empty;
	public string profileImage = string.Empty;
}
