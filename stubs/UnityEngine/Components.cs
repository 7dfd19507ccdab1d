// A stand-in for the game engine: the components and assets the scripts use. Animation and
// sound are kept as values for the host to show; a rigidbody moves by its velocity and gravity.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		static readonly List<string> names = new List<string>();
		public float speed = 1;
		// The latest trigger and the bools set, by name, for the host to show.
		public string trigger;
		public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public static int StringToHash(string name)
		{
			if (!names.Contains(name)) names.Add(name);
			return names.IndexOf(name);
		}

		public void SetTrigger(int id) => trigger = names[id];
		public void SetBool(int id, bool value) => bools[names[id]] = value;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool isPlaying;
		public void Play() => isPlaying = true;
		public void Pause() => isPlaying = false;
	}

	public class AudioClip : Object { }

	public class Texture : Object { }

	public class Mesh : Object
	{
		public Vector2[] uv;
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Material : Object
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public void SetFloat(string property, float value) => floats[property] = value;
		public void SetTexture(string property, Texture value) => textures[property] = value;
		public float GetFloat(string property) => floats.TryGetValue(property, out float v) ? v : 0;
		public Texture GetTexture(string property) => textures.TryGetValue(property, out Texture t) ? t : null;
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		// The scene turns gravity off where a body floats.
		public bool useGravity = true;
		public void WakeUp() { }

		internal void Move()
		{
			if (useGravity) velocity.y -= 9.81f * Time.deltaTime;
			transform.position = transform.position + velocity * Time.deltaTime;
		}
	}

	public class Collider : Component { }

	public class Collision
	{
		public GameObject gameObject { get; }
		public Collision(GameObject gameObject) => this.gameObject = gameObject;
	}
}
