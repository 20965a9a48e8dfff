// Stand-in for the Unity engine: audio, materials, renderers, lights, text meshes, particles, animators - holders only.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1, maxDistance = 500;
		public bool ignoreListenerVolume;
		/// <summary>
		/// isPlaying turns true on Play and never goes back to false in this stub, and PlayOneShot
		/// plays nothing; in Unity isPlaying clears when the clip ends.
		/// </summary>
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void PlayOneShot(AudioClip clip) { }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Material() { }
		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			floats = new Dictionary<string, float>(source.floats);
			colors = new Dictionary<string, Color>(source.colors);
		}
		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
		public float GetFloat(string propertyName) { return floats.TryGetValue(propertyName, out float v) ? v : 0; }
		public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }
		public Color GetColor(string propertyName) { return colors.TryGetValue(propertyName, out Color v) ? v : default(Color); }
	}

	public class Renderer : Component
	{
		public Material sharedMaterial;
		[System.NonSerialized] Material own;
		public Material material
		{
			get
			{
				if (own is null) own = sharedMaterial = sharedMaterial is null ? new Material() : new Material(sharedMaterial);
				return own;
			}
			set { sharedMaterial = value; own = null; }
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
		public Color color = Color.white;
	}

	public class ParticleSystem : Component { }

	public class Animator : Behaviour
	{
		public void SetTrigger(string name) { }
	}
}
