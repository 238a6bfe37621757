using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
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
	static Dictionary<FieldInfo, object> initial;

	// a fresh engine, a fresh game, fresh saved data and a fresh server, as a first start on a new device
	// (sameServer: the server of the last start goes on, as for a second device)
	public static void Start(bool sameServer = false)
	{
		// A new server unless the caller asks to keep the last one and one exists.
		if (!sameServer || server == null)
		{
			server?.Stop();
			// Port 0 lets the system pick a free port. The probe is closed so the server can bind
			// that port.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			Port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			server = new GameServer();
			server.Start(Port);
		}
		foreach (string host in Hosts)
			WWW.HostMap[host] = "127.0.0.1:" + Port;
		// The prefs file is named by process id, so separate test processes never share saved
		// data.
		Environment.SetEnvironmentVariable("DR_PLAYERPREFS", Path.Combine(Path.GetTempPath(), "dr_tests_" + Environment.ProcessId + ".prefs"));
		Host.Reset();
		PlayerPrefs.DeleteAll();
		FreshStatics();
		// Scenes are registered once per process. A second registration is never made.
		if (!registered)
		{
			Scenes.Register();
			registered = true;
		}
	}

	// the game's static state as a new process has it: each static field back to the value it had at the first
	// start, collections emptied, and the plain-class singletons (DRDataStorageMgr) made anew
	static void FreshStatics()
	{
		// The snapshot is taken once, at the first start, so it holds the values from before any
		// test ran.
		if (initial == null)
		{
			initial = new Dictionary<FieldInfo, object>();
			foreach (Type type in typeof(DRGameMgr).Assembly.GetTypes())
			{
				if (type.IsGenericTypeDefinition || type.Name.StartsWith("<"))
					continue;
				// Static constructors run first, so the snapshot holds their values.
				RuntimeHelpers.RunClassConstructor(type.TypeHandle);
				foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!field.IsLiteral && !field.IsInitOnly)
						initial[field] = field.GetValue(null);
			}
		}
		foreach (KeyValuePair<FieldInfo, object> pair in initial)
		{
			object value = pair.Value;
			// A field holding an instance of its own declaring type is a singleton, so it gets a
			// new instance (true allows a non-public constructor). Unity objects are excluded.
			if (value != null && value.GetType() == pair.Key.DeclaringType && !(value is UnityEngine.Object))
				value = Activator.CreateInstance(value.GetType(), true);
			else if (value is ICollection)
				value.GetType().GetMethod("Clear", Type.EmptyTypes)?.Invoke(value, null);
			// Collections are emptied in place, so the field is set back to the same, now empty,
			// object.
			pair.Key.SetValue(null, value);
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
		// Set before the login, so the member goes to the lobby and not to the tutorial.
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
		// The reply starts with "sent" only when the touch reached its target.
		Assert.StartsWith("sent", Program.Send(arg == null ? new[] { "send", target, method } : new[] { "send", target, method, arg }));
	}

	public static T Find<T>() where T : UnityEngine.Object
	{
		return (T)UnityEngine.Object.FindObjectOfType(typeof(T));
	}
}
