// Stands in for Unity's built-in components and assets (not Unity's code). Nothing is drawn or
// heard: renderers, particles and sounds only keep the state the scripts set and read.
namespace UnityEngine
{
	/// <summary>An orthographic camera over a Screen.width x Screen.height screen.</summary>
	public class Camera : Behaviour
	{
		/// <summary>
		/// A new Unity camera starts at size 5; here it is 4.8, so on the default 960-pixel-high
		/// screen one pixel spans 0.01 world units.
		/// </summary>
		public float orthographicSize = 4.8f;
		public RenderTexture targetTexture;

		/// <summary>The active camera tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				GameObject found = GameObject.Find(go => go.tag == "MainCamera" && go.GetComponent<Camera>() != null);
				return found == null ? null : found.GetComponent<Camera>();
			}
		}

		/// <summary>
		/// Unlike Unity, the camera's rotation is ignored: the point is offset from its position
		/// only.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float unit = orthographicSize / (Screen.height / 2f);
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
		}

		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward); }

		/// <summary>The renderer is a stand-in: it draws nothing.</summary>
		public void Render() { }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public Bounds bounds { get { return new Bounds(transform.position, transform.localScale); } }
	}

	public class BoxCollider : Collider { }

	/// <summary>A box of the transform's scale, flat in z.</summary>
	public class Collider2D : Behaviour
	{
		public Bounds bounds
		{
			get { return new Bounds(transform.position, new Vector3(transform.localScale.x, transform.localScale.y, 0)); }
		}
	}

	public static class Physics
	{
		/// <summary>The nearest enabled 3D collider that the ray meets.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			foreach (Collider c in Host.Components<Collider>(null, false))
			{
				if (!c.enabled) continue;
				float near = 0, far = float.MaxValue;
				Bounds b = c.bounds;
				for (int i = 0; i < 3 && near <= far; i++)
				{
					float o = ray.origin[i], d = ray.direction[i];
					if (d == 0) { if (o < b.min[i] || o > b.max[i]) near = float.MaxValue; continue; }
					float t1 = (b.min[i] - o) / d, t2 = (b.max[i] - o) / d;
					near = System.Math.Max(near, System.Math.Min(t1, t2));
					far = System.Math.Min(far, System.Math.Max(t1, t2));
				}
				if (near <= far && near < hit.distance) hit = new RaycastHit { collider = c, distance = near };
			}
			return hit.collider != null;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void PlayDelayed(float delay) { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class AudioClip : Object { }

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) { this.width = width; this.height = height; }
		/// <summary>
		/// Both do nothing here, unlike Unity, which copies pixels from the active render target
		/// and uploads the texture.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }

		/// <summary>
		/// The pivot is dropped here, unlike Unity's Sprite.Create, which keeps it.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, rect = rect };
		}
	}

	public enum TextureFormat { RGB24 }
}
