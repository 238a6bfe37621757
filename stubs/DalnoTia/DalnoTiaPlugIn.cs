// Stand-in for the DalnoTia plug-in (sign-in and friends platform): the user named by the environment variable DALNOTIA_USER is signed in; with none set nobody is. A user's index is its name.
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class DalnoTiaPlugIn
{
	public delegate void AuthCallback (string accessToken, string userIdx);
	public delegate void LogInSuccessCallback (bool isJoin, bool isGuestLogin);
	public delegate void SuccessCallback ();
	public delegate void CouponPointCallback (int count);
	public delegate void ProfilesCallback (SimpleJSON.JSONNode result);
	public delegate void ErrorCallback (string status, string desc);

	static DalnoTiaPlugIn instance;

	// The plug-in of the user the setting names now: another user (or none) on the device is a fresh sign-in state.
	public static DalnoTiaPlugIn Instance
	{
		get
		{
			string named = Environment.GetEnvironmentVariable("DALNOTIA_USER");
			if (named == string.Empty) named = null;
			if (instance == null || instance.user != named) instance = new DalnoTiaPlugIn(named);
			return instance;
		}
	}

	readonly string user;
	bool signedIn;

	DalnoTiaPlugIn (string named)
	{
		user = named;
		signedIn = user != null;
	}

	// The platform's access token for the user: a digest of the user name.
	string AccessToken ()
	{
		byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes("DalnoTia:" + user));
		return Convert.ToHexString(hash).ToLowerInvariant();
	}

	// Answers the signed-in user's access token and index, or empty ones when nobody is signed in.
	public void DalnoTiaAuth (AuthCallback callback)
	{
		if (signedIn) callback(AccessToken(), user);
		else callback(string.Empty, string.Empty);
	}

	public bool GetAuth ()
	{
		return signedIn;
	}

	public void AuthComplete ()
	{
		Debug.Log("DalnoTia: auth complete (" + (signedIn ? user : "no user") + ")");
	}

	// Signs the user in: the local user and the stored index and token become the user's. A user whose index was not stored yet has just joined.
	public void LogIn (LogInSuccessCallback success, ErrorCallback error)
	{
		if (user == null)
		{
			error("-1", "no DalnoTia user signed in on this device");
			return;
		}

		bool isJoin = PlayerPrefs.GetString(DalnoTia_String.userIdx) != user;
		PlayerPrefs.SetString(DalnoTia_String.userIdx, user);
		PlayerPrefs.SetString(DalnoTia_String.accessToken, AccessToken());
		DalnoTia_LocalUser.Instance.nickName = user;
		DalnoTia_LocalUser.Instance.profileImage = string.Empty;
		signedIn = true;
		success(isJoin, false);
	}

	public void LogOut (SuccessCallback success, ErrorCallback error)
	{
		if (!signedIn)
		{
			error("-1", "not signed in");
			return;
		}
		signedIn = false;
		success();
	}

	// The user's coupon points: none are given on this device.
	public void GetCouponPoint (CouponPointCallback success, ErrorCallback error)
	{
		if (!signedIn) error("-1", "not signed in");
		else success(0);
	}

	public void SendPaymentInfo (string platform, int price, string currency, SuccessCallback success, ErrorCallback error)
	{
		if (!signedIn)
		{
			error("-1", "not signed in");
			return;
		}
		Debug.Log("DalnoTia: payment " + platform + " " + price + " " + currency);
		success();
	}

	// The profiles of the users asked for (a JSON array of user indexes, which the game takes from the game server's friend
	// list and rankings, the signed-in user among them): one each, its nickname the user's name, as LogIn gives the local user.
	static SimpleJSON.JSONNode Profiles (string userIdxs)
	{
		SimpleJSON.JSONArray asked = SimpleJSON.JSON.Parse(userIdxs).AsArray;
		SimpleJSON.JSONArray profiles = new SimpleJSON.JSONArray();
		for (int i = 0; i < asked.Count; i++)
		{
			SimpleJSON.JSONClass profile = new SimpleJSON.JSONClass();
			profile["app_user_idx"] = asked[i].Value;
			profile["nickname"] = asked[i].Value;
			profile["profileimg"] = string.Empty;
			profiles.Add(profile);
		}
		SimpleJSON.JSONClass result = new SimpleJSON.JSONClass();
		result["getProfiles"] = profiles;
		return result;
	}

	public void GetFriendUserProfiles (string userIdxs, ProfilesCallback success, ErrorCallback error)
	{
		if (!signedIn) error("-1", "not signed in");
		else success(Profiles(userIdxs));
	}

	public void GetRankUserProfiles (string userIdxs, ProfilesCallback success, ErrorCallback error)
	{
		if (!signedIn) error("-1", "not signed in");
		else success(Profiles(userIdxs));
	}

	public void OpenDalnoTia ()
	{
		Debug.Log("DalnoTia: open");
	}
}
