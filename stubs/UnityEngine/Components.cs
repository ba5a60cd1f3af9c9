// Stand-in for the Unity engine (UnityEngine): Component, Behaviour and Transform (the hierarchy,
// local and world position, rotation and scale).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject => m_GameObject;
		public Transform transform => m_GameObject.m_Transform;
		public string tag { get => m_GameObject.tag; set => m_GameObject.tag = value; }
		internal override string GetName() => ReferenceEquals(m_GameObject, null) ? base.GetName() : m_GameObject.name;

		internal override void SetName(string value)
		{
			if (ReferenceEquals(m_GameObject, null))
			{
				base.SetName(value);
			}
			else
			{
				m_GameObject.name = value;
			}
		}

		public Animation animation => m_GameObject.GetComponent<Animation>();
		public AudioSource audio => m_GameObject.GetComponent<AudioSource>();
		public Collider collider => m_GameObject.GetComponent<Collider>();
		public Renderer renderer => m_GameObject.GetComponent<Renderer>();
		public T GetComponent<T>() => m_GameObject.GetComponent<T>();
		public Component GetComponent(System.Type type) => m_GameObject.GetComponent(type);
		public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
		public T GetComponentInChildren<T>() => m_GameObject.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>() => m_GameObject.GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
		public void SendMessage(string methodName) => m_GameObject.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => m_GameObject.SendMessage(methodName, value);
		public void BroadcastMessage(string methodName, object value) => m_GameObject.BroadcastMessage(methodName, value);

		// Engine components (Animation) react to their object becoming active; scripts use EngineCore.
		internal virtual void OnEngineEnable()
		{
		}
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value)
				{
					return;
				}
				m_Enabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null)
				{
					EngineCore.EnabledChanged(mb);
				}
			}
		}
	}

	public class Transform : Component
	{
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();
		Vector3 m_LocalPosition = Vector3.zero;
		Quaternion m_LocalRotation = Quaternion.identity;
		Vector3 m_LocalScale = Vector3.one;

		internal Transform()
		{
		}

		public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
		public Quaternion localRotation { get => m_LocalRotation; set => m_LocalRotation = value; }
		public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
		public Vector3 position { get => m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); set => m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		public Quaternion rotation { get => m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; set => m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		/// <summary>
		/// A plain product of the local scales with rotations ignored; Unity derives lossyScale
		/// from the world matrix, so the two differ under a rotated, non-uniformly scaled parent.
		/// </summary>
		public Vector3 lossyScale => m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale);

		// Setting the parent keeps the world position, rotation and scale (the Unity 4 behaviour).
		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				Transform newParent = value;
				// Only parenting to itself is refused here; Unity also refuses a parent that is a
				// descendant of this transform and logs an error.
				if (ReferenceEquals(newParent, m_Parent) || ReferenceEquals(newParent, this))
				{
					return;
				}
				Vector3 worldPos = position;
				Quaternion worldRot = rotation;
				Vector3 worldScale = lossyScale;
				bool was = m_GameObject.activeInHierarchy;
				if (!ReferenceEquals(m_Parent, null))
				{
					m_Parent.m_Children.Remove(this);
				}
				m_Parent = ReferenceEquals(newParent, null) || newParent.m_Destroyed ? null : newParent;
				if (m_Parent != null)
				{
					m_Parent.m_Children.Add(this);
				}
				position = worldPos;
				rotation = worldRot;
				m_LocalScale = m_Parent == null ? worldScale : Divide(worldScale, m_Parent.lossyScale);
				EngineCore.HierarchyChanged(m_GameObject, was);
			}
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while (t.m_Parent != null)
				{
					t = t.m_Parent;
				}
				return t;
			}
		}

		public int childCount => m_Children.Count;
		/// <summary>
		/// An index out of range throws ArgumentOutOfRangeException from the list here, unlike
		/// Unity, which throws a UnityException.
		/// </summary>
		public Transform GetChild(int index) => m_Children[index];

		// A child by name, or a descendant by a path such as "A/B"; inactive children are found too.
		public Transform Find(string name)
		{
			Transform current = this;
			foreach (string part in name.Split('/'))
			{
				if (part.Length == 0)
				{
					continue;
				}
				Transform next = null;
				foreach (Transform child in current.m_Children)
				{
					if (child.m_GameObject.name == part)
					{
						next = child;
						break;
					}
				}
				if (next == null)
				{
					return null;
				}
				current = next;
			}
			return current;
		}

		public Vector3 TransformPoint(Vector3 point) => position + rotation * Vector3.Scale(lossyScale, point);
		public Vector3 InverseTransformPoint(Vector3 point) => Divide(Quaternion.Inverse(rotation) * (point - position), lossyScale);
		public void Rotate(Vector3 eulerAngles) => m_LocalRotation = m_LocalRotation * Quaternion.Euler(eulerAngles);
		public void Rotate(Vector3 axis, float angle) => m_LocalRotation = m_LocalRotation * Quaternion.AngleAxis(angle, axis);
		public void Translate(Vector3 translation) => position = position + rotation * translation;
		static Vector3 Divide(Vector3 a, Vector3 b) => new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
	}
}
