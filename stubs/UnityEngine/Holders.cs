// Stand-in for Unity: what is drawn or heard, as plain holders of the values set on them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public float pitch { get; set; } = 1f;
		public float volume { get; set; } = 1f;
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }

	public class Material : Object
	{
		[NonSerialized] Dictionary<string, object> values = new Dictionary<string, object>();
		internal override Object CloneObject() { var m = (Material)MemberwiseClone(); m.values = new Dictionary<string, object>(values); return m; }
		public Color color { get; set; } = Color.white;
		public void SetTexture(string name, Texture value) => values[name] = value;
		public void SetTextureOffset(string name, Vector2 value) => values[name + "/offset"] = value;
		public void SetTextureScale(string name, Vector2 value) => values[name + "/scale"] = value;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material mat;
		[NonSerialized] bool ownMaterial;

		// Like Unity, the first read gives this renderer its own copy of the shared material.
		public Material material
		{
			get
			{
				if (!ownMaterial) { mat = mat == null ? new Material { name = "Material" } : Instantiate(mat); ownMaterial = true; }
				return mat;
			}
			set { mat = value; ownMaterial = true; }
		}
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		readonly Dictionary<int, Vector3> positions = new Dictionary<int, Vector3>();
		public void SetPosition(int index, Vector3 position) => positions[index] = position;
	}

	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
	}

	public class MeshFilter : Component
	{
		Mesh m;
		/// <summary>
		/// The getter hands back the same mesh each time, unlike Unity, whose mesh property gives
		/// the filter its own copy of the shared mesh on first read.
		/// </summary>
		public Mesh mesh { get => m ??= new Mesh { name = "Mesh" }; set => m = value; }
	}

	public class ParticleSystem : Component
	{
		public struct Particle
		{
			public Vector3 velocity { get; set; }
		}

		Particle[] particles = new Particle[0];
		public bool isStopped { get; private set; } = true;
		public float emissionRate { get; set; } = 10f;
		public int particleCount => particles.Length;
		/// <summary>
		/// Play only clears isStopped; no particles are emitted, so the count changes only through
		/// SetParticles, unlike Unity.
		/// </summary>
		public void Play() => isStopped = false;
		public void Stop() => isStopped = true;

		public int GetParticles(Particle[] ps)
		{
			int n = Math.Min(ps.Length, particles.Length);
			Array.Copy(particles, ps, n);
			return n;
		}

		public void SetParticles(Particle[] ps, int size)
		{
			particles = new Particle[size];
			Array.Copy(ps, particles, size);
		}
	}

	public class TextMesh : Component
	{
		public string text { get; set; } = "";
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1f;
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; }
	}

	public class WWW : IDisposable
	{
		Texture2D tex;
		/// <summary>
		/// The url is ignored and nothing downloads; texture is a blank Texture2D, unlike Unity,
		/// which builds it from the fetched image.
		/// </summary>
		public WWW(string url) { }
		public Texture2D texture => tex ??= new Texture2D { name = "WWW" };
		public void Dispose() { }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;

		public static Camera main
		{
			get
			{
				foreach (var g in Engine.objects)
					if (g.tag == "MainCamera" && g.Live)
						foreach (var c in g.components) if (c is Camera cam && cam.enabled) return cam;
				return null;
			}
		}

		float Focal => Screen.height * 0.5f / MathF.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 d = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float z = d.z == 0f ? 1e-6f : d.z;
			return new Vector3(Screen.width * 0.5f + d.x * Focal / z, Screen.height * 0.5f + d.y * Focal / z, d.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 p) =>
			transform.position + transform.rotation * new Vector3((p.x - Screen.width * 0.5f) / Focal * p.z, (p.y - Screen.height * 0.5f) / Focal * p.z, p.z);

		public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);

		public Ray ViewportPointToRay(Vector3 p)
		{
			Vector3 dir = transform.rotation * new Vector3((p.x - 0.5f) * Screen.width / Focal, (p.y - 0.5f) * Screen.height / Focal, 1f);
			return new Ray(transform.position + dir * nearClipPlane, dir);
		}
	}
}
