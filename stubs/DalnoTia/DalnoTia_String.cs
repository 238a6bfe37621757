// Stand-in for the DalnoTia plug-in's DalnoTia_String: the PlayerPrefs keys under which the plug-in keeps the signed-in user.
public static class DalnoTia_String
{
	public const string userIdx = "DalnoTia_userIdx";
	public const string accessToken = "DalnoTia_accessToken";
}
