// Stand-in for the Unity engine: Resources, asset bundles and the asset types (text, textures, materials, shaders, clips).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly string[] textExtensions = { ".txt", ".xml", ".bytes", ".json", ".csv", ".html", ".htm", ".yaml", ".fnt" };
		static readonly string[] audioExtensions = { ".wav", ".mp3", ".ogg", ".aif", ".aiff" };
		static readonly string[] imageExtensions = { ".png", ".jpg", ".jpeg", ".tga", ".psd", ".bmp" };

		public static Object Load(string path) { return Load(path, null); }

		// reads src/Assets/Resources/<path>.*; a path with no file answers a blank placeholder of the asked type
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (Host.PrefabAbsent(path)) return null;
			GameObject prefab = Host.LoadPrefab(path);
			if (prefab != null && (systemTypeInstance == null || systemTypeInstance == typeof(GameObject) || systemTypeInstance == typeof(Object))) return prefab;
			string file = Find(path);
			if (file != null)
			{
				string ext = Path.GetExtension(file).ToLowerInvariant();
				if (Array.IndexOf(textExtensions, ext) >= 0 && (systemTypeInstance == null || systemTypeInstance.IsAssignableFrom(typeof(TextAsset))))
					return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileNameWithoutExtension(file) };
				if (systemTypeInstance == null)
				{
					if (Array.IndexOf(audioExtensions, ext) >= 0) systemTypeInstance = typeof(AudioClip);
					else if (Array.IndexOf(imageExtensions, ext) >= 0) systemTypeInstance = typeof(Texture2D);
				}
			}
			return Placeholder(systemTypeInstance ?? GuessType(path), path);
		}

		/// <summary>
		/// The operation is already done and nothing is unloaded, where Unity frees unused assets
		/// in the background and finishes later.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { done = true }; }

		static string Find(string path)
		{
			string full = Path.Combine(Application.ProjectRoot, "src", "Assets", "Resources", path.Replace('\\', '/'));
			string dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir)) return null;
			string name = Path.GetFileName(full);
			foreach (string f in Directory.GetFiles(dir, name + ".*"))
				if (Path.GetFileNameWithoutExtension(f) == name && !f.EndsWith(".meta") && !f.EndsWith(".cs")) return f;
			return null;
		}

		// with no file and no type asked, a table path is data, a voice or sound path is a clip; anything else a prefab
		static Type GuessType(string path)
		{
			string p = path.ToLowerInvariant();
			if (p.StartsWith("table/")) return typeof(TextAsset);
			return p.StartsWith("voice/") || p.StartsWith("sound/") || p.StartsWith("sounds/") ? typeof(AudioClip) : typeof(GameObject);
		}

		internal static Object Placeholder(Type type, string path)
		{
			string name = Path.GetFileName(path.Replace('\\', '/'));
			if (type == typeof(TextAsset)) return null;
			if (type == typeof(GameObject) || type == typeof(Object)) return new GameObject(name, true);
			if (typeof(Component).IsAssignableFrom(type))
			{
				if (type.IsAbstract) return null;
				GameObject prefab = new GameObject(name, true);
				return type == typeof(Transform) ? prefab.transform : prefab.AddComponent(type);
			}
			if (!typeof(Object).IsAssignableFrom(type) || type.IsAbstract) return null;
			Object asset = (Object)Activator.CreateInstance(type, true);
			asset.m_name = name;
			return asset;
		}
	}

	public class TextAsset : Object
	{
		readonly byte[] m_bytes;
		public TextAsset() : this(new byte[0]) { }
		internal TextAsset(byte[] bytes) { m_bytes = bytes; }

		public byte[] bytes { get { return m_bytes; } }
		public string text { get { return WWW.Decode(m_bytes); } }
		public override string ToString() { return text; }
	}

	public class AssetBundle : Object
	{
		// every asset asked of a bundle is a blank one of the asked type: the bundles are art
		public Object Load(string name) { return Resources.Placeholder(typeof(GameObject), name); }
		public Object Load(string name, Type type) { return Resources.Placeholder(type, name); }
		public void Unload(bool unloadAllLoadedObjects) { destroyed = true; }
	}

	public class Texture : Object
	{
		[SerializeField] internal int m_width, m_height;
		public virtual int width { get { return m_width; } set { m_width = value; } }
		public virtual int height { get { return m_height; } set { m_height = value; } }
	}

	public class Texture2D : Texture
	{
		[SerializeField] internal byte[] data;
		public Texture2D() : this(2, 2) { }
		public Texture2D(int width, int height) { m_width = width; m_height = height; }

		// keeps the bytes; a PNG's size is read from its header
		public bool LoadImage(byte[] data)
		{
			this.data = data;
			if (data != null && data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
			{
				m_width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
				m_height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			}
			// Any non-empty bytes count as success, and a JPEG keeps its old size; Unity decodes
			// the image, sizes the texture from it and returns false for data it cannot read.
			return data != null && data.Length > 0;
		}
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { m_width = width; m_height = height; }
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

		public static Shader Find(string name)
		{
			Shader s;
			// A name never seen before gives a new shader here, where Unity returns null for a
			// shader it cannot find.
			if (!shaders.TryGetValue(name, out s)) shaders[name] = s = new Shader { name = name };
			return s;
		}

		/// <summary>
		/// This is always true here, where Unity answers by what the graphics hardware can run.
		/// </summary>
		public bool isSupported { get { return true; } }
	}

	public class Material : Object
	{
		[SerializeField] internal Shader m_shader;
		[SerializeField] internal Dictionary<string, object> properties = new Dictionary<string, object>();

		public Material() { }
		public Material(Shader shader) { m_shader = shader; }
		public Material(Material source) { m_shader = source.m_shader; properties = new Dictionary<string, object>(source.properties); m_name = source.m_name; }

		public Shader shader { get { return m_shader; } set { m_shader = value; } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Color color { get { object v; return properties.TryGetValue("_Color", out v) ? (Color)v : Color.white; } set { properties["_Color"] = value; } }

		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }

		/// <summary>
		/// This is true only for properties set on this material, where Unity checks the properties
		/// its shader declares.
		/// </summary>
		public bool HasProperty(string propertyName) { return properties.ContainsKey(propertyName); }
		public void SetTextureOffset(string propertyName, Vector2 offset) { properties[propertyName + "_Offset"] = offset; }
		public Vector2 GetTextureOffset(string propertyName) { object v; return properties.TryGetValue(propertyName + "_Offset", out v) ? (Vector2)v : Vector2.zero; }
		public void SetFloat(string propertyName, float value) { properties[propertyName] = value; }
		public float GetFloat(string propertyName) { object v; return properties.TryGetValue(propertyName, out v) ? (float)v : 0f; }
		public void SetTexture(string propertyName, Texture texture) { properties[propertyName] = texture; }
		public Texture GetTexture(string propertyName) { object v; return properties.TryGetValue(propertyName, out v) ? (Texture)v : null; }
	}

	public class AudioClip : Object
	{
		/// <summary>
		/// Every clip is one second long here, where Unity gives the clip's real duration.
		/// </summary>
		public float length { get { return 1f; } }
	}

	public static class Graphics
	{
		// nothing is drawn here
		public static void Blit(Texture source, RenderTexture dest, Material mat) { }
	}
}
