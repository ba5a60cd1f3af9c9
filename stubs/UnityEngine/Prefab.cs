// Stand-in for the Unity engine (UnityEngine): the prefab loader for Resources' "<path>.prefab.json",
// the plain form of a prefab: {"name","tag","active","layer","position","scale",
// "components":[{"type","enabled","fields":{...}}],"children":[...]}. Field values: numbers,
// strings, bools, enums by name or number, [x,y,z(,w)] vectors and colours, {"ref":"Child/Sub"}
// (an object of the prefab), {"resource":"Path"} (Resources.Load), objects for plain classes,
// arrays for arrays and lists.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	internal static class PrefabLoader
	{
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<string, Type> ms_Types = new Dictionary<string, Type>();
		static bool ms_ReferencesLoaded;

		sealed class Context
		{
			public string m_Path;
			public GameObject m_Root;
		}

		// Builds the prefab as an asset outside the scene: no lifecycle runs until it is instantiated.
		internal static GameObject Build(string path, string json)
		{
			JsonDocumentOptions options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };
			using (JsonDocument doc = JsonDocument.Parse(json, options))
			{
				Context ctx = new Context { m_Path = path };
				List<KeyValuePair<Component, JsonElement>> pending = new List<KeyValuePair<Component, JsonElement>>();
				ctx.m_Root = BuildObject(doc.RootElement, null, path.Substring(path.LastIndexOf('/') + 1), pending, ctx);
				foreach (KeyValuePair<Component, JsonElement> p in pending)
				{
					foreach (JsonProperty field in p.Value.EnumerateObject())
					{
						SetMember(p.Key, field.Name, field.Value, ctx);
					}
				}
				return ctx.m_Root;
			}
		}

		static GameObject BuildObject(JsonElement e, Transform parent, string defaultName, List<KeyValuePair<Component, JsonElement>> pending, Context ctx)
		{
			GameObject go = new GameObject(e.TryGetProperty("name", out JsonElement n) ? n.GetString() : defaultName, false);
			if (e.TryGetProperty("tag", out JsonElement tag))
			{
				go.tag = tag.GetString();
			}
			if (e.TryGetProperty("layer", out JsonElement layer))
			{
				go.layer = layer.GetInt32();
			}
			if (e.TryGetProperty("active", out JsonElement active))
			{
				go.m_ActiveSelf = active.GetBoolean();
			}
			if (e.TryGetProperty("position", out JsonElement pos))
			{
				go.transform.localPosition = (Vector3)Convert(pos, typeof(Vector3), ctx);
			}
			if (e.TryGetProperty("scale", out JsonElement scale))
			{
				go.transform.localScale = (Vector3)Convert(scale, typeof(Vector3), ctx);
			}
			if (!ReferenceEquals(parent, null))
			{
				go.m_Transform.m_Parent = parent;
				parent.m_Children.Add(go.m_Transform);
			}
			if (e.TryGetProperty("components", out JsonElement components))
			{
				foreach (JsonElement c in components.EnumerateArray())
				{
					string typeName = c.GetProperty("type").GetString();
					Type type = ResolveType(typeName);
					if (type == null)
					{
						Debug.LogError("Prefab " + ctx.m_Path + ": no component type " + typeName);
						continue;
					}
					Component component = go.AddComponentQuiet(type);
					if (c.TryGetProperty("enabled", out JsonElement enabled) && component is Behaviour b)
					{
						b.m_Enabled = enabled.GetBoolean();
					}
					if (c.TryGetProperty("fields", out JsonElement fields))
					{
						pending.Add(new KeyValuePair<Component, JsonElement>(component, fields));
					}
				}
			}
			if (e.TryGetProperty("children", out JsonElement children))
			{
				foreach (JsonElement child in children.EnumerateArray())
				{
					BuildObject(child, go.m_Transform, "GameObject", pending, ctx);
				}
			}
			return go;
		}

		// A field by name (private and inherited ones too), else a settable property.
		static void SetMember(object target, string name, JsonElement value, Context ctx)
		{
			try
			{
				for (Type t = target.GetType(); t != null; t = t.BaseType)
				{
					FieldInfo f = t.GetField(name, Members);
					if (f != null && !f.IsStatic)
					{
						f.SetValue(target, Convert(value, f.FieldType, ctx));
						return;
					}
					PropertyInfo p = t.GetProperty(name, Members);
					if (p != null && p.CanWrite && p.GetIndexParameters().Length == 0)
					{
						p.SetValue(target, Convert(value, p.PropertyType, ctx));
						return;
					}
				}
				Debug.LogError("Prefab " + ctx.m_Path + ": " + target.GetType().Name + " has no field " + name);
			}
			catch (Exception e)
			{
				Debug.LogError("Prefab " + ctx.m_Path + ": cannot set " + target.GetType().Name + "." + name + ": " + (e.InnerException ?? e).Message);
			}
		}

		static object Convert(JsonElement v, Type t, Context ctx)
		{
			if (v.ValueKind == JsonValueKind.Null)
			{
				return t.IsValueType ? Activator.CreateInstance(t) : null;
			}
			if (t == typeof(string))
			{
				return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
			}
			if (t == typeof(bool))
			{
				return v.GetBoolean();
			}
			if (t.IsEnum)
			{
				return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString()) : Enum.ToObject(t, v.GetInt64());
			}
			if (t.IsPrimitive)
			{
				return System.Convert.ChangeType(v.GetDecimal(), t, CultureInfo.InvariantCulture);
			}
			if (t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Vector4) || t == typeof(Quaternion) || t == typeof(Color) || t == typeof(Rect))
			{
				float[] f = new float[4];
				int count = 0;
				foreach (JsonElement item in v.EnumerateArray())
				{
					f[count++] = item.GetSingle();
				}
				if (t == typeof(Vector2)) return new Vector2(f[0], f[1]);
				if (t == typeof(Vector3)) return new Vector3(f[0], f[1], f[2]);
				if (t == typeof(Vector4)) return new Vector4(f[0], f[1], f[2], f[3]);
				if (t == typeof(Quaternion)) return new Quaternion(f[0], f[1], f[2], f[3]);
				if (t == typeof(Rect)) return new Rect(f[0], f[1], f[2], f[3]);
				return new Color(f[0], f[1], f[2], count > 3 ? f[3] : 1f);
			}
			if (typeof(Object).IsAssignableFrom(t))
			{
				if (v.TryGetProperty("resource", out JsonElement res))
				{
					return Resources.Load(res.GetString(), t == typeof(Object) ? null : t);
				}
				string path = v.GetProperty("ref").GetString();
				Transform target = path == "" || path == "." ? ctx.m_Root.m_Transform : ctx.m_Root.m_Transform.Find(path);
				if (target == null)
				{
					throw new ArgumentException("no object " + path + " in the prefab");
				}
				if (t == typeof(GameObject) || t == typeof(Object))
				{
					return target.gameObject;
				}
				return target.gameObject.GetComponent(t) ?? throw new ArgumentException("no " + t.Name + " on " + path);
			}
			if (t.IsArray)
			{
				Type element = t.GetElementType();
				Array array = Array.CreateInstance(element, v.GetArrayLength());
				int i = 0;
				foreach (JsonElement item in v.EnumerateArray())
				{
					array.SetValue(Convert(item, element, ctx), i++);
				}
				return array;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(t);
				foreach (JsonElement item in v.EnumerateArray())
				{
					list.Add(Convert(item, t.GetGenericArguments()[0], ctx));
				}
				return list;
			}
			object instance = Cloner.NewInstance(t);
			foreach (JsonProperty field in v.EnumerateObject())
			{
				SetMember(instance, field.Name, field.Value, ctx);
			}
			return instance;
		}

		// A component class by full or plain name in the game's, NGUI's or the engine's assembly.
		static Type ResolveType(string name)
		{
			if (ms_Types.TryGetValue(name, out Type found))
			{
				return found;
			}
			found = Search(name);
			if (found == null && !ms_ReferencesLoaded)
			{
				ms_ReferencesLoaded = true;
				foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
				{
					if (UsesEngine(asm))
					{
						foreach (AssemblyName reference in asm.GetReferencedAssemblies())
						{
							try
							{
								Assembly.Load(reference);
							}
							catch (Exception)
							{
							}
						}
					}
				}
				found = Search(name);
			}
			if (found != null)
			{
				ms_Types[name] = found;
			}
			return found;
		}

		static bool UsesEngine(Assembly asm)
		{
			if (asm == typeof(Object).Assembly)
			{
				return true;
			}
			foreach (AssemblyName reference in asm.GetReferencedAssemblies())
			{
				if (reference.Name == "UnityEngine")
				{
					return true;
				}
			}
			return false;
		}

		static Type Search(string name)
		{
			Type best = null;
			foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (!UsesEngine(asm))
				{
					continue;
				}
				Type[] types;
				try
				{
					types = asm.GetTypes();
				}
				catch (ReflectionTypeLoadException e)
				{
					types = e.Types;
				}
				foreach (Type t in types)
				{
					if (t == null || !typeof(Component).IsAssignableFrom(t) || t.IsAbstract)
					{
						continue;
					}
					if (t.FullName == name || (t.Name == name && t.Namespace == null && !t.IsNested))
					{
						return t;
					}
					if (t.Name == name && best == null)
					{
						best = t;
					}
				}
			}
			return best;
		}
	}
}
