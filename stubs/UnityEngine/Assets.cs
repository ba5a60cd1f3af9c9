// Stand-in for the Unity engine (UnityEngine): assets (textures, materials, shaders, text, audio
// and animation clips). Placeholders carry no pixels or samples; clips last one second.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public class Texture : Object
	{
		internal Texture()
		{
		}
	}

	public sealed class Texture2D : Texture
	{
		internal Texture2D()
		{
		}
	}

	public sealed class Shader : Object
	{
		static readonly Dictionary<string, Shader> ms_Shaders = new Dictionary<string, Shader>();

		Shader()
		{
		}

		public static Shader Find(string name)
		{
			if (!ms_Shaders.TryGetValue(name, out Shader shader))
			{
				shader = new Shader();
				shader.name = name;
				ms_Shaders[name] = shader;
			}
			return shader;
		}
	}

	public class Material : Object
	{
		Shader m_Shader;
		Texture m_MainTexture;
		Vector2 m_MainTextureOffset;

		internal Material()
		{
		}

		public Material(Shader shader)
		{
			m_Shader = shader;
			name = shader == null ? "" : shader.name;
		}

		public Shader shader { get => m_Shader; set => m_Shader = value; }
		public Texture mainTexture { get => m_MainTexture; set => m_MainTexture = value; }

		// Only the main texture's offset is kept; there is no renderer to use it.
		public void SetTextureOffset(string propertyName, Vector2 offset)
		{
			if (propertyName == "_MainTex")
			{
				m_MainTextureOffset = offset;
			}
		}
	}

	public class TextAsset : Object
	{
		internal byte[] m_Bytes = new byte[0];

		internal TextAsset()
		{
		}

		public string text
		{
			get
			{
				string s = Encoding.UTF8.GetString(m_Bytes);
				return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
			}
		}

		public byte[] bytes => m_Bytes;
	}

	public sealed class AudioClip : Object
	{
		internal float m_Length = 1f;

		internal AudioClip()
		{
		}

		public float length => m_Length;
	}

	public sealed class AnimationClip : Object
	{
		internal float m_Length = 1f;

		internal AnimationClip()
		{
		}

		public float length => m_Length;
		public float frameRate => 30f;
	}
}
