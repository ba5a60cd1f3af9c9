// Stand-in for the Unity engine (UnityEngine): GameObject with name, tag, active state, a transform
// hierarchy, components and messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1,
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_ActiveSelf = true;
		internal bool m_InScene;
		internal bool m_DontDestroy;
		string m_Tag = "Untagged";
		int m_Layer;
		bool m_IsStatic;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, true)
		{
		}

		public GameObject(string name, params Type[] components) : this(name, true)
		{
			foreach (Type t in components)
			{
				AddComponent(t);
			}
		}

		// An object outside the scene (a prefab or placeholder asset) gets no lifecycle calls.
		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			m_InScene = inScene;
			if (inScene)
			{
				EngineCore.ms_Objects.Add(this);
			}
		}

		public GameObject gameObject => this;
		public Transform transform => m_Transform;
		/// <summary>
		/// Any string is accepted as a tag in this stub, and null becomes "Untagged"; Unity rejects
		/// a tag that is not defined in its tag list.
		/// </summary>
		public string tag { get => m_Tag; set => m_Tag = value ?? "Untagged"; }
		/// <summary>
		/// Any int is stored as the layer here, while Unity only allows layers 0 to 31 and logs an
		/// error for others.
		/// </summary>
		public int layer { get => m_Layer; set => m_Layer = value; }
		public bool isStatic { get => m_IsStatic; set => m_IsStatic = value; }
		public bool activeSelf => m_ActiveSelf;

		public bool activeInHierarchy
		{
			get
			{
				if (!m_ActiveSelf)
				{
					return false;
				}
				Transform parent = m_Transform.m_Parent;
				return ReferenceEquals(parent, null) || parent.m_GameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value)
			{
				return;
			}
			bool was = activeInHierarchy;
			m_ActiveSelf = value;
			EngineCore.HierarchyChanged(this, was);
		}

		public Animation animation => GetComponent<Animation>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Collider collider => GetComponent<Collider>();
		public Renderer renderer => GetComponent<Renderer>();
		public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		// Runs Awake and OnEnable at once when the object is active in the scene.
		public Component AddComponent(Type componentType)
		{
			Component c = AddComponentQuiet(componentType);
			if (m_InScene && activeInHierarchy)
			{
				EngineCore.EnableComponent(c);
			}
			return c;
		}

		internal Component AddComponentQuiet(Type componentType)
		{
			if (componentType == typeof(Transform))
			{
				return m_Transform;
			}
			Component c;
			try
			{
				c = (Component)Activator.CreateInstance(componentType, true);
			}
			catch (System.Reflection.TargetInvocationException e)
			{
				// A throwing constructor is logged, as the engine does; the component still exists.
				Debug.LogError(e.InnerException.ToString());
				c = (Component)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(componentType);
				if (c is Behaviour b)
				{
					b.m_Enabled = true;
				}
			}
			c.m_GameObject = this;
			m_Components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (m_InScene && mb != null)
			{
				EngineCore.ms_Behaviours.Add(mb);
			}
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_Components)
			{
				if (c is T t)
				{
					return t;
				}
			}
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
			{
				if (type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in m_Components)
			{
				if (c is T t)
				{
					list.Add(t);
				}
			}
			return list.ToArray();
		}

		// Self first, then the children depth first; inactive objects are skipped.
		public T GetComponentInChildren<T>()
		{
			if (!activeInHierarchy)
			{
				return default(T);
			}
			T found = GetComponent<T>();
			if (found != null)
			{
				return found;
			}
			foreach (Transform child in m_Transform.m_Children)
			{
				found = child.m_GameObject.GetComponentInChildren<T>();
				if (found != null)
				{
					return found;
				}
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			CollectInChildren(list, includeInactive);
			return list.ToArray();
		}

		void CollectInChildren<T>(List<T> list, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy)
			{
				return;
			}
			list.AddRange(GetComponents<T>());
			foreach (Transform child in m_Transform.m_Children)
			{
				child.m_GameObject.CollectInChildren(list, includeInactive);
			}
		}

		public void SendMessage(string methodName) => Messages.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, SendMessageOptions options) => Messages.Send(this, methodName, null, false, options);
		public void SendMessage(string methodName, object value) => Messages.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => Messages.Send(this, methodName, value, true, options);
		public void BroadcastMessage(string methodName, object value) => Messages.Broadcast(this, methodName, value, true, SendMessageOptions.RequireReceiver);

		// An active object by name, or by a path such as "Parent/Child".
		public static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				return null;
			}
			string path = name.TrimStart('/');
			int slash = path.IndexOf('/');
			string first = slash < 0 ? path : path.Substring(0, slash);
			foreach (GameObject go in EngineCore.ms_Objects)
			{
				if (go.m_Destroyed || go.name != first || !go.activeInHierarchy)
				{
					continue;
				}
				if (name.StartsWith("/") && !ReferenceEquals(go.m_Transform.m_Parent, null))
				{
					continue;
				}
				if (slash < 0)
				{
					return go;
				}
				Transform t = go.m_Transform.Find(path.Substring(slash + 1));
				if (t != null && t.gameObject.activeInHierarchy)
				{
					return t.gameObject;
				}
			}
			return null;
		}

		/// <summary>
		/// A tag that is not defined simply gives null in this stub, unlike Unity, which throws for
		/// an undefined tag.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in EngineCore.ms_Objects)
			{
				if (!go.m_Destroyed && go.m_Tag == tag && go.activeInHierarchy)
				{
					return go;
				}
			}
			return null;
		}
	}
}
