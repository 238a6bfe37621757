// Stand-in for the Unity engine: the Android bridge, a plain stand-in for the device; the billing call answers unpaid.
using System;

namespace UnityEngine
{
	public static class AndroidJNI
	{
		public static int AttachCurrentThread() { return 0; }
	}

	public class AndroidJavaObject : IDisposable
	{
		// what the device's billing answers a "pay" call with, through shopMessgae; only a test's own code may change it
		public static string PayAnswer = "Failure";

		public AndroidJavaObject(string className, params object[] args) { }

		// calls answer nothing; "ExitGame" closes the app (its exit dialog answered yes), as Application.Quit does;
		// "pay" reports its answer back at the next frame, as the Java side does with UnitySendMessage
		public void Call(string methodName, params object[] args)
		{
			if (methodName == "ExitGame") Application.Quit();
			if (methodName != "pay") return;
			string answer = PayAnswer;
			Host.NextFrame(() =>
			{
				foreach (GameObject go in Host.Live())
					if (!go.destroyed && go.activeInHierarchy)
						go.SendMessage("shopMessgae", answer, SendMessageOptions.DontRequireReceiver);
			});
		}

		public T Call<T>(string methodName, params object[] args) { return Default<T>(); }

		public T GetStatic<T>(string fieldName) { return Default<T>(); }

		static T Default<T>()
		{
			if (typeof(T) == typeof(string)) return (T)(object)"";
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject("java.lang.Object");
			return default(T);
		}

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
