// Stand-in for the Unity engine: MonoBehaviour, coroutines and the things a coroutine can wait for.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		internal bool done;
		public bool isDone { get { return done; } }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal IEnumerator routine;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitFor;
		internal float resumeTime;
		internal int yieldFrame;
		internal bool endOfFrameThisFrame;
		internal bool done;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool onEnabled;
		internal bool started;

		/// <summary>
		/// Starts false in this stub; in Unity it starts true.
		/// </summary>
		public bool useGUILayout { get; set; }

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine, null); }

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			object result;
			if (!Host.CallMethod(this, methodName, value, true, out result) || !(result is IEnumerator))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Host.StartCoroutine(this, (IEnumerator)result, methodName);
		}

		public void StopCoroutine(string methodName) { Host.StopCoroutines(this, c => c.methodName == methodName); }
		public void StopCoroutine(IEnumerator routine) { Host.StopCoroutines(this, c => ReferenceEquals(c.routine, routine)); }
		public void StopCoroutine(Coroutine routine) { Host.StopCoroutines(this, c => ReferenceEquals(c, routine)); }
		public void StopAllCoroutines() { Host.StopCoroutines(this, c => true); }

		public void Invoke(string methodName, float time) { Host.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Host.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Host.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { Host.CancelInvoke(this, methodName); }
	}
}
