// Stand-in for the Unity engine (UnityEngine): the engine's inner loop, not part of Unity's API:
// the scene's registries, the script lifecycle (Awake, OnEnable, Start, Update, LateUpdate,
// OnDisable, OnDestroy), deferred destruction, level unloading and SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class EngineCore
	{
		internal static readonly List<GameObject> ms_Objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> ms_Behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> ms_Coroutines = new List<Coroutine>();
		static readonly List<Object> ms_PendingDestroy = new List<Object>();
		static readonly List<KeyValuePair<Object, float>> ms_TimedDestroy = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<(Type, string, int), MethodInfo> ms_Methods = new Dictionary<(Type, string, int), MethodInfo>();
		static bool ms_LevelPending;

		// A method of a script by name and parameter count, private and inherited ones included;
		// the most derived declaration wins.
		internal static MethodInfo FindMethod(Type type, string name, int parameterCount)
		{
			(Type, string, int) key = (type, name, parameterCount);
			if (ms_Methods.TryGetValue(key, out MethodInfo found))
			{
				return found;
			}
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(flags))
				{
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == parameterCount)
					{
						found = m;
						break;
					}
				}
			}
			ms_Methods[key] = found;
			return found;
		}

		// Calls a method and logs an exception it throws, as the engine does; returns its result.
		internal static object Invoke(MonoBehaviour target, MethodInfo method, object[] args)
		{
			try
			{
				return method.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.ToString());
			}
			catch (ArgumentException e)
			{
				Debug.LogError("Failed to call function " + method.Name + " of class " + target.GetType().Name + ": " + e.Message);
			}
			return null;
		}

		static void Call(MonoBehaviour mb, string name)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, 0);
			if (m != null)
			{
				Invoke(mb, m, null);
			}
		}

		internal static bool CanRun(MonoBehaviour mb) => !mb.m_Destroyed && mb.m_GameObject.m_InScene && mb.m_GameObject.activeInHierarchy;

		// Called when the component's object is active in the scene: Awake once, then OnEnable.
		internal static void EnableComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null)
			{
				c.OnEngineEnable();
				return;
			}
			if (!mb.m_Awoken)
			{
				mb.m_Awoken = true;
				Call(mb, "Awake");
			}
			if (mb.m_Enabled && !mb.m_Live && CanRun(mb))
			{
				mb.m_Live = true;
				Call(mb, "OnEnable");
			}
		}

		static void DisableBehaviour(MonoBehaviour mb)
		{
			if (mb.m_Live)
			{
				mb.m_Live = false;
				Call(mb, "OnDisable");
			}
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (!CanRun(mb))
			{
				return;
			}
			if (mb.m_Enabled)
			{
				EnableComponent(mb);
			}
			else
			{
				DisableBehaviour(mb);
			}
		}

		// Runs the lifecycle when the object's active-in-hierarchy state changed from `was`.
		internal static void HierarchyChanged(GameObject go, bool was)
		{
			if (!go.m_InScene || go.m_Destroyed || go.activeInHierarchy == was)
			{
				return;
			}
			if (was)
			{
				Deactivate(go);
			}
			else
			{
				Activate(go);
			}
		}

		internal static void Activate(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				if (go.m_Destroyed || !go.activeInHierarchy)
				{
					return;
				}
				if (!c.m_Destroyed)
				{
					EnableComponent(c);
				}
			}
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
			{
				if (child.m_GameObject.m_ActiveSelf && go.activeInHierarchy)
				{
					Activate(child.m_GameObject);
				}
			}
		}

		static void Deactivate(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				if (c is MonoBehaviour mb)
				{
					StopCoroutines(mb);
					DisableBehaviour(mb);
				}
			}
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
			{
				if (child.m_GameObject.m_ActiveSelf)
				{
					Deactivate(child.m_GameObject);
				}
			}
		}

		static void StopCoroutines(MonoBehaviour mb)
		{
			foreach (Coroutine co in ms_Coroutines.ToArray())
			{
				if (ReferenceEquals(co.m_Owner, mb))
				{
					co.Stop();
				}
			}
		}

		internal static void QueueDestroy(Object obj, float delay)
		{
			if (Object.IsNull(obj))
			{
				return;
			}
			if (delay > 0f)
			{
				ms_TimedDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
			}
			else
			{
				ms_PendingDestroy.Add(obj);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (Object.IsNull(obj))
			{
				return;
			}
			if (obj is GameObject go)
			{
				if (go.m_InScene && go.activeInHierarchy)
				{
					Deactivate(go);
				}
				DestroyTree(go);
				Transform parent = go.m_Transform.m_Parent;
				if (!ReferenceEquals(parent, null))
				{
					parent.m_Children.Remove(go.m_Transform);
					go.m_Transform.m_Parent = null;
				}
			}
			else if (obj is Transform)
			{
				Debug.LogError("Can't destroy Transform component of '" + obj.name + "'. Destroy the game object instead.");
			}
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb)
				{
					StopCoroutines(mb);
					DisableBehaviour(mb);
					if (mb.m_Awoken)
					{
						Call(mb, "OnDestroy");
					}
					ms_Behaviours.Remove(mb);
				}
				c.m_GameObject.m_Components.Remove(c);
				c.m_Destroyed = true;
			}
			else
			{
				obj.m_Destroyed = true;
			}
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				if (c is MonoBehaviour mb)
				{
					StopCoroutines(mb);
					if (mb.m_Awoken)
					{
						Call(mb, "OnDestroy");
					}
				}
			}
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
			{
				DestroyTree(child.m_GameObject);
			}
			foreach (Component c in go.m_Components)
			{
				c.m_Destroyed = true;
				if (c is MonoBehaviour mb)
				{
					ms_Behaviours.Remove(mb);
				}
			}
			go.m_Destroyed = true;
			ms_Objects.Remove(go);
		}

		internal static void RequestLevel(string levelName)
		{
			EngineHost.loadedLevel = levelName;
			ms_LevelPending = true;
		}

		// Deferred work: due timed destroys, queued destroys, then a requested level unload.
		static void Flush()
		{
			for (int i = ms_TimedDestroy.Count - 1; i >= 0; i--)
			{
				if (Time.time >= ms_TimedDestroy[i].Value)
				{
					ms_PendingDestroy.Add(ms_TimedDestroy[i].Key);
					ms_TimedDestroy.RemoveAt(i);
				}
			}
			while (ms_PendingDestroy.Count > 0)
			{
				Object[] batch = ms_PendingDestroy.ToArray();
				ms_PendingDestroy.Clear();
				foreach (Object obj in batch)
				{
					DestroyNow(obj);
				}
			}
			// A requested level only unloads here: unparented objects not marked to be kept are
			// destroyed, but no objects of the new level are created. Unity's LoadLevel loads the
			// named scene's objects.
			if (ms_LevelPending)
			{
				ms_LevelPending = false;
				foreach (GameObject go in ms_Objects.ToArray())
				{
					if (!go.m_Destroyed && ReferenceEquals(go.m_Transform.m_Parent, null) && !go.m_DontDestroy)
					{
						DestroyNow(go);
					}
				}
			}
		}

		internal static void RunFrame()
		{
			Time.ms_FrameCount++;
			// Each frame advances by a fixed step times timeScale in this stub, unlike Unity,
			// which measures the real time that passed between frames.
			Time.ms_DeltaTime = Time.Step * Time.ms_TimeScale;
			Time.ms_Time += Time.ms_DeltaTime;
			Flush();
			EngineHost.DeliverMessages();
			MonoBehaviour[] scripts = ms_Behaviours.ToArray();
			foreach (MonoBehaviour mb in scripts)
			{
				if (mb.m_Live && !mb.m_Started && CanRun(mb))
				{
					mb.m_Started = true;
					MethodInfo start = FindMethod(mb.GetType(), "Start", 0);
					if (start != null && Invoke(mb, start, null) is IEnumerator routine)
					{
						mb.StartRoutine(routine, "Start");
					}
				}
			}
			foreach (MonoBehaviour mb in scripts)
			{
				if (mb.m_Live && mb.m_Started && CanRun(mb))
				{
					Call(mb, "Update");
				}
			}
			foreach (Coroutine co in ms_Coroutines.ToArray())
			{
				if (co.m_Done || co.m_StepFrame == Time.ms_FrameCount)
				{
					continue;
				}
				if (!CanRun(co.m_Owner))
				{
					co.Stop();
				}
				else if (co.IsReady())
				{
					co.Step();
				}
			}
			foreach (MonoBehaviour mb in scripts)
			{
				if (mb.m_Live && mb.m_Started && CanRun(mb))
				{
					Call(mb, "LateUpdate");
				}
			}
			Flush();
		}

		// Destroys every object, kept ones too, and forgets all pending work.
		// Objects that OnDestroy creates are destroyed in a further pass.
		internal static void Clear()
		{
			for (int pass = 0; pass < 5 && ms_Objects.Count > 0; pass++)
			{
				foreach (GameObject go in ms_Objects.ToArray())
				{
					if (!go.m_Destroyed && ReferenceEquals(go.m_Transform.m_Parent, null))
					{
						DestroyNow(go);
					}
				}
			}
			foreach (GameObject go in ms_Objects)
			{
				go.m_Destroyed = true;
				foreach (Component c in go.m_Components)
				{
					c.m_Destroyed = true;
				}
			}
			ms_LevelPending = false;
			ms_Objects.Clear();
			ms_Behaviours.Clear();
			ms_Coroutines.Clear();
			ms_PendingDestroy.Clear();
			ms_TimedDestroy.Clear();
		}
	}

	// SendMessage and BroadcastMessage: by reflection, to every script of active objects.
	internal static class Messages
	{
		internal static void Send(GameObject go, string method, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = !Object.IsNull(go) && SendTo(go, method, value, hasValue);
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + method + " has no receiver!");
			}
		}

		internal static void Broadcast(GameObject go, string method, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = !Object.IsNull(go) && BroadcastTo(go, method, value, hasValue);
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("BroadcastMessage " + method + " has no receiver!");
			}
		}

		static bool BroadcastTo(GameObject go, string method, object value, bool hasValue)
		{
			bool received = SendTo(go, method, value, hasValue);
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
			{
				received |= BroadcastTo(child.m_GameObject, method, value, hasValue);
			}
			return received;
		}

		static bool SendTo(GameObject go, string method, object value, bool hasValue)
		{
			if (go.m_Destroyed || !go.m_InScene || !go.activeInHierarchy)
			{
				return false;
			}
			bool received = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				if (c is MonoBehaviour mb && !mb.m_Destroyed)
				{
					received |= Deliver(mb, method, value, hasValue);
				}
			}
			return received;
		}

		// With a value: a one-parameter method that takes it, else a parameterless one (the value
		// is dropped). Without a value a one-parameter method is not called: an error is logged.
		static bool Deliver(MonoBehaviour mb, string method, object value, bool hasValue)
		{
			Type type = mb.GetType();
			MethodInfo withArg = EngineCore.FindMethod(type, method, 1);
			MethodInfo target = null;
			object[] args = null;
			if (hasValue && withArg != null)
			{
				Type p = withArg.GetParameters()[0].ParameterType;
				if (value == null ? !p.IsValueType : p.IsInstanceOfType(value))
				{
					target = withArg;
					args = new object[] { value };
				}
			}
			if (target == null)
			{
				target = EngineCore.FindMethod(type, method, 0);
			}
			if (target == null)
			{
				if (withArg == null)
				{
					return false;
				}
				Debug.LogError("Failed to call function " + method + " of class " + type.Name + ": "
					+ (hasValue ? "the value does not match its parameter." : "calling it with no parameters but the function requires 1."));
				return true;
			}
			if (EngineCore.Invoke(mb, target, args) is IEnumerator routine)
			{
				mb.StartRoutine(routine, method);
			}
			return true;
		}
	}
}
