// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, Transform and the attributes scripts carry.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSave = 4, NotEditable = 8, HideAndDontSave = 13 }

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		/// <summary>
		/// The menu name is ignored in this stub; in Unity it sets where the script appears in the
		/// editor's Add Component menu.
		/// </summary>
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; m_Type2 = requiredComponent3; }
	}

	public class Object
	{
		internal string m_name = "";
		internal bool destroyed;

		public string name
		{
			get { return this is Component c ? c.gameObject.m_name : m_name; }
			set { if (this is Component c) c.gameObject.m_name = value; else m_name = value; }
		}

		public HideFlags hideFlags { get; set; }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public override bool Equals(object other) { return base.Equals(other); }
		public override int GetHashCode() { return base.GetHashCode(); }

		internal static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

		public static implicit operator bool(Object exists) { return !IsNull(exists); }

		public static bool operator ==(Object x, Object y)
		{
			bool xn = IsNull(x), yn = IsNull(y);
			if (xn || yn) return xn && yn;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { Host.QueueDestroy(obj, t); }

		public static Object Instantiate(Object original) { return Host.Clone(original); }

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Host.Live())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Host.Live())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (type.IsInstanceOfType(c) && !c.destroyed) found.Add(c);
			return found.ToArray();
		}

		public static void DontDestroyOnLoad(Object target)
		{
			if (target is Component c) target = c.gameObject;
			if (target is GameObject g) g.transform.root.gameObject.keep = true;
		}
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;

		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.transform; } }

		public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }

		public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return m_gameObject.GetComponentsInChildren<T>(); }

		public void SendMessage(string methodName) { m_gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { m_gameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { m_gameObject.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName) { m_gameObject.BroadcastMessage(methodName); }
		public void BroadcastMessage(string methodName, object parameter) { m_gameObject.BroadcastMessage(methodName, parameter); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { m_gameObject.BroadcastMessage(methodName, parameter, options); }

		public Animation animation { get { return m_gameObject.animation; } }
		public AudioSource audio { get { return m_gameObject.audio; } }
		public Collider collider { get { return m_gameObject.collider; } }
		public Renderer renderer { get { return m_gameObject.renderer; } }
		public Camera camera { get { return m_gameObject.camera; } }
		public ParticleSystem particleSystem { get { return m_gameObject.particleSystem; } }
		public ParticleEmitter particleEmitter { get { return m_gameObject.particleEmitter; } }
	}

	public class Behaviour : Component
	{
		[SerializeField] internal bool m_enabled = true;

		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value) return;
				m_enabled = value;
				if (this is MonoBehaviour mb) Host.EnabledChanged(mb);
			}
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool m_active = true;
		internal bool keep;      // DontDestroyOnLoad
		internal bool isAsset;   // a prefab placeholder: not in the scene
		string m_tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, Host.BuildingAsset) { }

		public GameObject(string name, params Type[] components) : this(name, Host.BuildingAsset)
		{
			foreach (Type t in components) AddComponent(t);
		}

		internal GameObject(string name, bool asset)
		{
			m_name = name;
			isAsset = asset;
			Transform t = new Transform();
			t.m_gameObject = this;
			this.components.Add(t);
			if (!asset) Host.Register(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }

		/// <summary>
		/// This stub accepts any string as a tag, while Unity throws when the tag is not defined in
		/// the project's tag settings.
		/// </summary>
		public string tag { get { return m_tag; } set { m_tag = value; } }
		public int layer { get; set; }

		public bool activeSelf { get { return m_active; } }

		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || isAsset) return false;
				for (Transform t = transform; (object)t != null; t = t.m_parent)
					if (!t.m_gameObject.m_active) return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (m_active == value) return;
			bool was = activeInHierarchy;
			m_active = value;
			Host.ActivationChanged(this, was);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType) { return Host.AddComponent(this, componentType); }

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T r && !c.destroyed) return r;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in components)
				if (c is T r && !c.destroyed) found.Add(r);
			return found.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			if (!activeInHierarchy) return default(T);
			T r = GetComponent<T>();
			if (r != null) return r;
			foreach (Transform child in transform.m_children)
			{
				r = child.m_gameObject.GetComponentInChildren<T>();
				if (r != null) return r;
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			CollectInChildren(found, includeInactive);
			return found.ToArray();
		}

		void CollectInChildren<T>(List<T> found, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) return;
			found.AddRange(GetComponents<T>());
			foreach (Transform child in transform.m_children)
				child.m_gameObject.CollectInChildren(found, includeInactive);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Host.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			if (!Broadcast(methodName, parameter) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		bool Broadcast(string methodName, object parameter)
		{
			if (!activeInHierarchy) return false;
			bool received = Host.Send(this, methodName, parameter);
			foreach (Transform child in transform.m_children.ToArray())
				received |= child.m_gameObject.Broadcast(methodName, parameter);
			return received;
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		public static GameObject Find(string name)
		{
			string[] parts = name.Split('/');
			bool rooted = name.StartsWith("/");
			int first = rooted ? 1 : 0;
			foreach (GameObject go in Host.Live())
			{
				if (!go.activeInHierarchy) continue;
				Transform t = go.transform;
				int i = parts.Length - 1;
				while (i >= first && (object)t != null && t.m_gameObject.m_name == parts[i]) { t = t.m_parent; i--; }
				if (i < first && (!rooted || (object)t == null)) return go;
			}
			return null;
		}

		/// <summary>
		/// A tag that is not defined just yields null in this stub; Unity throws an exception for
		/// an undefined tag.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Host.Live())
				if (go.activeInHierarchy && go.m_tag == tag) return go;
			return null;
		}

	}

	public class Transform : Component, IEnumerable
	{
		[SerializeField] internal Vector3 m_localPosition;
		[SerializeField] internal Quaternion m_localRotation = Quaternion.identity;
		[SerializeField] internal Vector3 m_localScale = Vector3.one;
		internal Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform>();

		public Transform parent
		{
			get { return m_parent; }
			set
			{
				if (ReferenceEquals(m_parent, value)) return;
				Vector3 pos = position;
				Quaternion rot = rotation;
				Vector3 scale = lossyScale;
				SetParentKeepLocal(value);
				position = pos;
				rotation = rot;
				Vector3 ps = (object)m_parent == null ? Vector3.one : m_parent.lossyScale;
				m_localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
		}

		static float Div(float a, float b) { return b == 0f ? a : a / b; }

		internal void SetParentKeepLocal(Transform value)
		{
			bool was = m_gameObject.activeInHierarchy;
			if ((object)m_parent != null) m_parent.m_children.Remove(this);
			m_parent = value;
			if ((object)value != null) value.m_children.Add(this);
			Host.ActivationChanged(m_gameObject, was);
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while ((object)t.m_parent != null) t = t.m_parent;
				return t;
			}
		}

		public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
		public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value; } }
		public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }
		public Vector3 localEulerAngles { get { return m_localRotation.eulerAngles; } set { m_localRotation = Quaternion.Euler(value); } }

		/// <summary>
		/// This stub multiplies the local scales component by component up the parent chain and
		/// ignores rotation. Unity derives lossyScale from the world matrix, so the two differ when
		/// a rotated child sits under a parent with non-uniform scale.
		/// </summary>
		public Vector3 lossyScale
		{
			get
			{
				Vector3 s = m_localScale;
				for (Transform p = m_parent; (object)p != null; p = p.m_parent) s = Vector3.Scale(s, p.m_localScale);
				return s;
			}
		}

		public Vector3 position
		{
			get { return (object)m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
			set { m_localPosition = (object)m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return (object)m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
			set { m_localRotation = (object)m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		/// <summary>
		/// This stub scales by the summed lossyScale, then rotates by the world rotation. Unity
		/// applies the full local-to-world matrix, so results differ when a parent with non-uniform
		/// scale has a rotated descendant.
		/// </summary>
		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(rotation) * (p - position);
			Vector3 s = lossyScale;
			return new Vector3(Div(l.x, s.x), Div(l.y, s.y), Div(l.z, s.z));
		}

		public int childCount { get { return m_children.Count; } }
		public int GetChildCount() { return m_children.Count; }
		public Transform GetChild(int index) { return m_children[index]; }

		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.m_children)
					if (c.m_gameObject.m_name == part) { next = c; break; }
				if ((object)next == null) return null;
				t = next;
			}
			return t;
		}

		public Transform FindChild(string name) { return Find(name); }

		public IEnumerator GetEnumerator() { return m_children.ToArray().GetEnumerator(); }
	}
}
