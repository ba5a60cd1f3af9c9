// Stand-in for the Unity engine (UnityEngine): the base Object with the engine's null semantics,
// Instantiate, Destroy and the scene-wide finders.
using System;

namespace UnityEngine
{
	public class Object
	{
		string m_Name = "";
		internal bool m_Destroyed;

		public string name { get => GetName(); set => SetName(value); }
		internal virtual string GetName() => m_Name;
		internal virtual void SetName(string value) => m_Name = value ?? "";

		// A destroyed object compares equal to null, as in the engine.
		internal static bool IsNull(Object o) => ReferenceEquals(o, null) || o.m_Destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = IsNull(a);
			bool bNull = IsNull(b);
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o) => !IsNull(o);

		public override bool Equals(object other)
		{
			if (other == null)
			{
				return IsNull(this);
			}
			Object o = other as Object;
			return !ReferenceEquals(o, null) && this == o;
		}

		public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

		public override string ToString()
		{
			if (m_Destroyed)
			{
				return "null";
			}
			return name + " (" + GetType().FullName + ")";
		}

		public static Object Instantiate(Object original) => Cloner.Instantiate(original, null, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Instantiate(original, position, rotation);

		// Destroy takes effect at the end of the frame, as in the engine.
		public static void Destroy(Object obj) => EngineCore.QueueDestroy(obj, 0f);
		public static void Destroy(Object obj, float t) => EngineCore.QueueDestroy(obj, t);
		public static void DestroyImmediate(Object obj) => EngineCore.DestroyNow(obj);
		public static void DestroyObject(Object obj) => EngineCore.QueueDestroy(obj, 0f);

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			Component c = target as Component;
			if (!ReferenceEquals(c, null))
			{
				go = c.gameObject;
			}
			if (!IsNull(go))
			{
				go.transform.root.gameObject.m_DontDestroy = true;
			}
		}

		// The first component of the type on an active object, or null.
		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in EngineCore.ms_Objects.ToArray())
			{
				if (go.m_Destroyed || !go.activeInHierarchy)
				{
					continue;
				}
				if (type.IsInstanceOfType(go))
				{
					return go;
				}
				Component c = go.GetComponent(type);
				if (c != null)
				{
					return c;
				}
			}
			return null;
		}
	}
}
