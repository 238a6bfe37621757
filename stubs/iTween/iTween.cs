// Stand-in for iTween: tweens a GameObject's position over time (MoveTo), then sends the oncomplete message.
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
	}

	public enum LoopType
	{
		none,
	}

	static List<iTween> tweens = new List<iTween>();

	Hashtable args;
	Vector3 from;
	Vector3 to;
	float time = 1f;
	float runningTime = 0f;

	public static Hashtable Hash (params object[] args)
	{
		Hashtable hashTable = new Hashtable(args.Length / 2);

		for (int i = 0; i < args.Length - 1; i += 2)
		{
			hashTable.Add(args[i], args[i + 1]);
		}
		return hashTable;
	}

	// Moves the target's world position to "position" or to the given "x", "y", "z" (the others kept) in "time" seconds.
	public static void MoveTo (GameObject target, Hashtable args)
	{
		Hashtable clean = new Hashtable();
		foreach (DictionaryEntry item in args) clean[item.Key.ToString().ToLower()] = item.Value;

		iTween tween = target.AddComponent<iTween>();
		tween.args = clean;
	}

	public static void Pause ()
	{
		foreach (iTween tween in tweens.ToArray()) tween.enabled = false;
	}

	public static void Resume ()
	{
		foreach (iTween tween in tweens.ToArray()) tween.enabled = true;
	}

	void Awake ()
	{
		tweens.Add(this);
	}

	void OnDestroy ()
	{
		tweens.Remove(this);
	}

	void Start ()
	{
		from = transform.position;
		to = from;

		if (args.Contains("position")) to = (Vector3)args["position"];
		if (args.Contains("x")) to.x = Convert.ToSingle(args["x"]);
		if (args.Contains("y")) to.y = Convert.ToSingle(args["y"]);
		if (args.Contains("z")) to.z = Convert.ToSingle(args["z"]);
		if (args.Contains("time")) time = Convert.ToSingle(args["time"]);
	}

	void Update ()
	{
		runningTime += Time.deltaTime;
		// Motion is always linear here, and arguments such as "easetype" and "delay" are ignored,
		// where iTween eases with easeOutExpo by default.
		float percentage = (time > 0f) ? Mathf.Clamp01(runningTime / time) : 1f;

		transform.position = Vector3.Lerp(from, to, percentage);

		if (percentage >= 1f)
		{
			if (args.Contains("oncomplete"))
			{
				GameObject completeTarget = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
				completeTarget.SendMessage((string)args["oncomplete"], args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
			}
			Destroy(this);
		}
	}
}
