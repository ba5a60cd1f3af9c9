// Stand-in for the Unity engine (UnityEngine): cameras, colliders, renderers, the screen and gizmos.
// Nothing is drawn and there is no physics: a collider's bounds are a unit box under its transform.
namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		// The half height of the view in world units (NGUI's UI camera uses 1).
		const float HalfHeight = 1f;

		// The active camera tagged MainCamera, else the first active camera.
		public static Camera mainCamera
		{
			get
			{
				Camera first = null;
				foreach (GameObject go in EngineCore.ms_Objects)
				{
					if (go.m_Destroyed || !go.activeInHierarchy)
					{
						continue;
					}
					Camera cam = go.GetComponent<Camera>();
					if (cam == null || !cam.enabled)
					{
						continue;
					}
					if (go.tag == "MainCamera")
					{
						return cam;
					}
					if (first == null)
					{
						first = cam;
					}
				}
				return first;
			}
		}

		// A plain orthographic mapping around the camera's position; z is the distance along z.
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 d = position - transform.position;
			float aspect = (float)Screen.width / Screen.height;
			return new Vector3(0.5f + d.x / (2f * HalfHeight * aspect), 0.5f + d.y / (2f * HalfHeight), d.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}
	}

	public class Collider : Component
	{
		[SerializeField] bool m_Enabled = true;

		public bool enabled { get => m_Enabled; set => m_Enabled = value; }

		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
			}
		}
	}

	public sealed class BoxCollider : Collider
	{
	}

	public class Renderer : Component
	{
		[SerializeField] Material m_Material;
		[SerializeField] bool m_Enabled = true;

		public bool enabled { get => m_Enabled; set => m_Enabled = value; }

		// A renderer without a material gets a blank one on first use.
		public Material material
		{
			get
			{
				if (m_Material == null)
				{
					m_Material = new Material();
					m_Material.name = name;
				}
				return m_Material;
			}
			set { m_Material = value; }
		}

		public Material sharedMaterial { get => m_Material; set => m_Material = value; }
		public Material[] materials => new Material[] { material };
	}

	public sealed class SkinnedMeshRenderer : Renderer
	{
	}

	public sealed class Screen
	{
		public static int width => 1280;
		public static int height => 720;
	}

	public sealed class Gizmos
	{
		public static void DrawLine(Vector3 from, Vector3 to)
		{
		}

		public static void DrawWireCube(Vector3 center, Vector3 size)
		{
		}
	}
}
