// Stand-in for the Unity engine: PlayerPrefs kept in a plain file (DR_PLAYERPREFS, else <temp>/dr_playerprefs.txt), one "key<TAB>type<TAB>value" line each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, KeyValuePair<string, string>> prefs;
		static string loadedFrom;

		static string FilePath
		{
			get
			{
				string env = Environment.GetEnvironmentVariable("DR_PLAYERPREFS");
				return !string.IsNullOrEmpty(env) ? env : Path.Combine(Path.GetTempPath(), "dr_playerprefs.txt");
			}
		}

		static Dictionary<string, KeyValuePair<string, string>> Prefs
		{
			get
			{
				if (prefs != null && loadedFrom == FilePath) return prefs;
				prefs = new Dictionary<string, KeyValuePair<string, string>>();
				loadedFrom = FilePath;
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
					{
						string[] parts = line.Split('\t');
						if (parts.Length == 3) prefs[Unescape(parts[0])] = new KeyValuePair<string, string>(parts[1], Unescape(parts[2]));
					}
				return prefs;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder(s.Length);
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}

		static void Set(string key, string type, string value)
		{
			Prefs[key] = new KeyValuePair<string, string>(type, value);
			// Each set writes the whole file straight away, where Unity keeps changes in memory
			// and writes them to disk only on Save or when the application quits.
			Save();
		}

		static bool TryGet(string key, string type, out string value)
		{
			KeyValuePair<string, string> v;
			value = null;
			if (!Prefs.TryGetValue(key, out v) || v.Key != type) return false;
			value = v.Value;
			return true;
		}

		public static void SetInt(string key, int value) { Set(key, "int", value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, "float", value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, "string", value ?? ""); }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			string v;
			return TryGet(key, "int", out v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue)
		{
			string v;
			return TryGet(key, "float", out v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			string v;
			return TryGet(key, "string", out v) ? v : defaultValue;
		}

		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }

		public static void DeleteKey(string key)
		{
			// A removed key is also written out at once, unlike Unity, which waits for Save or
			// quit.
			if (Prefs.Remove(key)) Save();
		}

		public static void DeleteAll()
		{
			Prefs.Clear();
			Save();
		}

		public static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, KeyValuePair<string, string>> p in Prefs)
				sb.Append(Escape(p.Key)).Append('\t').Append(p.Value.Key).Append('\t').Append(Escape(p.Value.Value)).Append('\n');
			string dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
			Directory.CreateDirectory(dir);
			File.WriteAllText(FilePath, sb.ToString(), new UTF8Encoding(false));
		}
	}
}
