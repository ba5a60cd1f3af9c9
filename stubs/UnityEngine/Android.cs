// Stand-in for the Unity engine (UnityEngine): the Android bridge (AndroidJavaClass and
// AndroidJavaObject). Every call goes to the host's handler, EngineHost.androidPlugin, where the
// stand-in for the Android side of the plugins answers it.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		// The Java class, or "Class.field" for an object read from a static field.
		internal readonly string m_Name;

		internal AndroidJavaObject(string name) => m_Name = name;

		// An object-typed static field gives a proxy object; other fields answer default(T).
		public FieldType GetStatic<FieldType>(string fieldName)
		{
			if (typeof(FieldType) == typeof(AndroidJavaObject))
			{
				return (FieldType)(object)new AndroidJavaObject(m_Name + "." + fieldName);
			}
			return default(FieldType);
		}

		public void Call(string methodName, params object[] args)
		{
			Func<string, object[], object> handler = EngineHost.androidPlugin;
			if (handler != null)
			{
				handler(methodName, args ?? new object[0]);
			}
		}

		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			Func<string, object[], object> handler = EngineHost.androidPlugin;
			object result = handler == null ? null : handler(methodName, args ?? new object[0]);
			return result is ReturnType r ? r : default(ReturnType);
		}

		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
