// Stand-in for the engine's built-in components (not the engine): nothing is drawn or sounds, each only keeps its state.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public class LineRenderer : Renderer
	{
		// Host reads: the points and colours last set.
		public Vector3[] positions = new Vector3[2];
		public Color startColor = Color.white, endColor = Color.white;
		public float startWidth = 1, endWidth = 1;

		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class AudioSource : Behaviour
	{
		public bool mute;
		public float volume = 1;
		// Host reads: how often Play was called.
		public int plays;

		public void Play() { plays++; }
	}

	public static class AudioListener
	{
		public static bool pause;
		public static float volume = 1;
	}

	public class ParticleSystem : Component
	{
		public struct Particle
		{
			public Vector3 velocity;
		}

		Particle[] particles = new Particle[0];
		// Host reads: whether Play was called last.
		public bool isPlaying;

		public int particleCount { get { return particles.Length; } }

		public int GetParticles(Particle[] into)
		{
			int n = System.Math.Min(into.Length, particles.Length);
			System.Array.Copy(particles, into, n);
			return n;
		}

		public void SetParticles(Particle[] from, int size)
		{
			particles = new Particle[size];
			System.Array.Copy(from, particles, size);
		}

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }

		// Host call: adds n particles at rest.
		public void Emit(int count)
		{
			System.Array.Resize(ref particles, particles.Length + count);
		}
	}

	public class Rigidbody2D : Component
	{
	}

	public class Shader
	{
		public string name;

		/// <summary>
		/// Any name gives a new shader here, while Unity's Shader.Find returns null when no such
		/// shader exists.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material
	{
		public Shader shader;

		public Material(Shader shader) { this.shader = shader; }
	}

	public class Mesh
	{
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
		public Vector2[] uv = new Vector2[0];

		/// <summary>
		/// Both do nothing here; Unity's compute normals and bounds from the vertices and
		/// triangles.
		/// </summary>
		public void RecalculateNormals() { }
		public void RecalculateBounds() { }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Font
	{
	}
}
