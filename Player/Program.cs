using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

// The start: does Unity's part. It registers the scene table, loads the first scene and runs frames,
// and reads the commands a person types: send OBJECT METHOD [ARG], frames N, screen, quit.
public static class Program
{
	public static int Main(string[] args)
	{
		Scenes.Register();
		Application.LoadLevel("title");
		Host.RunFrames(1);

		string line;
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
		{
			// The count of 4 keeps everything after the method name as one argument, spaces
			// included. Repeated spaces between words are dropped.
			string[] words = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;

			switch (words[0])
			{
				case "send":
					Console.WriteLine(Send(words));
					break;
				case "frames":
					int count;
					// A missing or unparsable count runs one frame.
					Host.RunFrames(words.Length > 1 && int.TryParse(words[1], out count) ? count : 1);
					break;
				case "screen":
					Console.Write(Screen());
					break;
				case "quit":
					return 0;
				default:
					Console.WriteLine("commands: send OBJECT METHOD [ARG] | frames N | screen | quit");
					break;
			}
		}
		return 0;
	}

	// What NGUI does on a touch: the button's function sent to its object, with the object itself as UIButtonMessage
	// passes it, or with the typed argument in the type the method takes (a press passes a bool, as UICamera does).
	// A touch misses an object whose collider is disabled, as NGUI's does; an object with no collider still takes it,
	// and a press's release (OnPress false) reaches the object that took the press, whatever its collider is now.
	public static string Send(string[] words)
	{
		if (words.Length < 3)
			return "usage: send OBJECT METHOD [ARG]";
		GameObject target = GameObject.Find(words[1]);
		if (target == null)
			return "no active object " + words[1];
		// The match ignores case, so "False" or "FALSE" also counts as the release.
		bool release = words.Length > 3 && words[2] == "OnPress" && words[3].ToLowerInvariant() == "false";
		if (!release && target.collider != null && !target.collider.enabled)
			return "no touch: the collider of " + words[1] + " is disabled";
		object argument;
		try
		{
			argument = words.Length > 3 ? Argument(target, words[2], words[3]) : target;
		}
		catch (Exception e) when (e is FormatException || e is OverflowException || e is ArgumentException || e is InvalidCastException)
		{
			return "bad argument " + words[3] + " for " + words[2] + ": " + e.Message;
		}
		target.SendMessage(words[2], argument);
		return "sent " + words[2] + " to " + words[1];
	}

	/// <summary>
	/// The type comes from the first method with this name and exactly one parameter, searched
	/// across the MonoBehaviours in component order. If none is found, the raw text is sent. An
	/// enum is matched ignoring case. A primitive is parsed with the invariant culture ("0.5", not
	/// "0,5"). A GameObject is looked up by name and is null when no active object has that name.
	/// </summary>
	static object Argument(GameObject target, string method, string text)
	{
		foreach (MonoBehaviour behaviour in target.GetComponents<MonoBehaviour>())
			foreach (MethodInfo info in behaviour.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				ParameterInfo[] parameters = info.GetParameters();
				if (info.Name != method || parameters.Length != 1)
					continue;
				Type type = parameters[0].ParameterType;
				if (type.IsEnum)
					return Enum.Parse(type, text, true);
				if (type.IsPrimitive)
					return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
				if (type == typeof(GameObject))
					return GameObject.Find(text);
				return text;
			}
		return text;
	}

	// The renderer's part: the active objects with their label texts and sprite names.
	public static string Screen()
	{
		StringBuilder text = new StringBuilder();
		text.AppendLine("[" + Application.loadedLevelName + "]");
		foreach (GameObject root in Host.RootObjects())
			Print(root.transform, 0, text);
		return text.ToString();
	}

	static void Print(Transform node, int depth, StringBuilder text)
	{
		// An inactive object hides its whole subtree, even children that are active themselves.
		if (!node.gameObject.activeSelf)
			return;
		text.Append(' ', depth * 2).Append(node.name);
		UILabel label = node.GetComponent<UILabel>();
		if (label != null && !string.IsNullOrEmpty(label.text))
			text.Append(" \"").Append(label.text.Replace("\n", "\\n")).Append('"');
		UISprite sprite = node.GetComponent<UISprite>();
		if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName))
			text.Append(" [").Append(sprite.spriteName).Append(']');
		Rotorz.Tile.TileSystem map = node.GetComponent<Rotorz.Tile.TileSystem>();
		if (map != null)
		{
			// For a tile map only its size is printed; its children are not listed.
			text.Append(" (tile map ").Append(map.rows).Append('x').Append(map.columns).AppendLine(")");
			return;
		}
		text.AppendLine();
		for (int i = 0; i < node.childCount; i++)
			Print(node.GetChild(i), depth + 1, text);
	}
}
