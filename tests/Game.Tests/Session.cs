using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// The engine, the scene table and the server stand-in are one process-wide whole: the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// What the start program and a person do, for the tests: a fresh engine with the start's scene table, the server
// stand-in in process on a free loopback port with every address the game names pointed at it, and the touches.
public static class Session
{
	static readonly string[] Hosts = { "203.0.113.121:57311", "203.0.113.10", "patch.example", "patch-a.example", "patch-b.example",
		"cdn-a.example", "cdn-b.example", "cdn-c.example", "cdn-d.example" };
	static GameServer server;
	public static int Port;
	static bool registered;

	// a fresh engine and fresh saved data, as a first start on a new device
	public static void Start()
	{
		if (server == null)
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			Port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			server = new GameServer();
			server.Start(Port);
			foreach (string host in Hosts)
				WWW.HostMap[host] = "127.0.0.1:" + Port;
			Environment.SetEnvironmentVariable("DR_PLAYERPREFS", Path.Combine(Path.GetTempPath(), "dr_tests_" + Environment.ProcessId + ".prefs"));
		}
		Host.Reset();
		PlayerPrefs.DeleteAll();
		DRGameMgr.isNotice = true;	// a static of the game: a new start has the notices to show again
		DRDataStorageMgr.instance.ClearAll();
		DRNetworkMgr.instance.RemoveQueue();
		if (!registered)
		{
			Scenes.Register();
			registered = true;
		}
	}

	// the start: title loaded, run until its buttons show
	public static void Title()
	{
		Start();
		Application.LoadLevel("title");
		Host.RunFrames(1);
		Assert.True(Host.RunUntil(() => Active("Btn_Kakao_Login"), 3000), "the title shows its login button");
	}

	// a member who has played the tutorial logs in and reaches the lobby
	public static void Lobby()
	{
		Title();
		PlayerPrefs.SetInt("Tutorial", 1);
		Send("DRTtile", "ClickKakaoLogin");
		Assert.True(Host.RunUntil(() => Application.loadedLevelName == "Main_Secne", 3000), "the login reaches the lobby");
		Host.RunFrames(30);
	}

	public static bool Active(string name)
	{
		return GameObject.Find(name) != null;
	}

	// a touch, as the start's `send OBJECT METHOD [ARG]` does it
	public static void Send(string target, string method, string arg = null)
	{
		Assert.StartsWith("sent", Program.Send(arg == null ? new[] { "send", target, method } : new[] { "send", target, method, arg }));
	}

	public static T Find<T>() where T : UnityEngine.Object
	{
		return (T)UnityEngine.Object.FindObjectOfType(typeof(T));
	}
}
