// Stand-in for the Unity engine (UnityEngine): Instantiate. A hierarchy is cloned with its
// components' serialized fields; references into the cloned hierarchy are remapped to the clone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloner
	{
		const int MaxDepth = 8;
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Assembly ms_Engine = typeof(Object).Assembly;

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (Object.IsNull(original))
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject source = original as GameObject;
			if (original is Component component)
			{
				source = component.m_GameObject;
			}
			if (ReferenceEquals(source, null))
			{
				// Objects outside a hierarchy get a shallow MemberwiseClone here, so their
				// reference-type fields stay shared with the original; Unity copies such an object
				// through serialization instead.
				Object copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component> sources = new List<Component>();
			GameObject root = CloneTree(source, null, map, sources);
			root.name = source.name + "(Clone)";
			foreach (Component c in sources)
			{
				CopyComponent(c, (Component)map[c], map);
			}
			if (position.HasValue)
			{
				root.m_Transform.localPosition = position.Value;
				root.m_Transform.localRotation = rotation.Value;
			}
			if (root.activeInHierarchy)
			{
				EngineCore.Activate(root);
			}
			return (Object)map[ReferenceEquals(source, original) ? source : original];
		}

		// Builds the objects and empty components of the clone in the scene, without lifecycle calls.
		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map, List<Component> sources)
		{
			GameObject dst = new GameObject(src.name, true);
			dst.tag = src.tag;
			dst.layer = src.layer;
			dst.isStatic = src.isStatic;
			dst.m_ActiveSelf = src.m_ActiveSelf;
			Transform t = dst.m_Transform;
			t.localPosition = src.m_Transform.localPosition;
			t.localRotation = src.m_Transform.localRotation;
			t.localScale = src.m_Transform.localScale;
			if (!ReferenceEquals(parent, null))
			{
				t.m_Parent = parent;
				parent.m_Children.Add(t);
			}
			map[src] = dst;
			map[src.m_Transform] = t;
			foreach (Component c in src.m_Components)
			{
				if (!(c is Transform))
				{
					map[c] = dst.AddComponentQuiet(c.GetType());
					sources.Add(c);
				}
			}
			foreach (Transform child in src.m_Transform.m_Children)
			{
				CloneTree(child.m_GameObject, t, map, sources);
			}
			return dst;
		}

		static void CopyComponent(Component src, Component dst, Dictionary<object, object> map)
		{
			if (src is Behaviour b)
			{
				((Behaviour)dst).m_Enabled = b.m_Enabled;
			}
			bool engine = src.GetType().Assembly == ms_Engine;
			for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				CopyDeclaredFields(t, src, dst, map, engine, 0);
			}
		}

		// Engine types copy all their fields; the game's and NGUI's copy what Unity serializes.
		static void CopyDeclaredFields(Type t, object src, object dst, Dictionary<object, object> map, bool engine, int depth)
		{
			foreach (FieldInfo f in t.GetFields(Fields))
			{
				if (f.IsInitOnly || f.IsLiteral || (!engine && !IsSerialized(f)))
				{
					continue;
				}
				f.SetValue(dst, CloneValue(f.GetValue(src), map, engine, depth));
			}
		}

		internal static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false))
			{
				return false;
			}
			if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false))
			{
				return false;
			}
			return IsSerializableType(f.FieldType);
		}

		static bool IsSerializableType(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.Assembly == ms_Engine)
			{
				return true;
			}
			if (t.IsArray)
			{
				return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && IsSerializableType(t.GetElementType());
			}
			if (t.IsGenericType)
			{
				return t.GetGenericTypeDefinition() == typeof(List<>) && IsSerializableType(t.GetGenericArguments()[0]);
			}
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || (t.Namespace ?? "").StartsWith("System"))
			{
				return false;
			}
			return t.IsDefined(typeof(SerializableAttribute), false);
		}

		// A new instance with its field initializers run, or a blank one when it has no
		// parameterless constructor.
		internal static object NewInstance(Type t)
		{
			if (t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
			{
				return Activator.CreateInstance(t, true);
			}
			return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
		}

		static object CloneValue(object value, Dictionary<object, object> map, bool engine, int depth)
		{
			// A null plain-class field or element stays null here, whereas Unity's serializer
			// never keeps null for an instance of a serializable class and gives a
			// default-constructed one.
			if (value == null)
			{
				return null;
			}
			if (value is Object)
			{
				return map.TryGetValue(value, out object mapped) ? mapped : value;
			}
			Type t = value.GetType();
			if (t.IsValueType || value is string)
			{
				return value;
			}
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					copy.SetValue(CloneValue(array.GetValue(i), map, engine, depth), i);
				}
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)value)
				{
					copy.Add(CloneValue(item, map, engine, depth));
				}
				return copy;
			}
			if (depth >= MaxDepth)
			{
				return null;
			}
			object instance = NewInstance(t);
			bool engineType = engine || t.Assembly == ms_Engine;
			for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
			{
				CopyDeclaredFields(bt, value, instance, map, engineType, depth + 1);
			}
			return instance;
		}
	}
}
