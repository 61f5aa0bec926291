// Stand-in for the Unity engine: assets and the plain components, which keep what they are told.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's plain assets and components as fields that keep what they are told, with
	/// nothing drawn, played or emitted.
	/// </summary>
	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class Font : Object
	{
		public Material material = new Material();
	}

	public class AudioClip : Object
	{
		public float length { get; set; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;

		public Material() { }

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
		}
	}

	public class Renderer : Component
	{
		public Material sharedMaterial;
		public int sortingOrder;
		public string sortingLayerName = "Default";
		public bool enabled = true;
		bool instanced;

		/// Like Unity, the first read gives this renderer its own copy of the shared material.
		public Material material
		{
			get
			{
				if (!instanced)
					sharedMaterial = sharedMaterial ? new Material(sharedMaterial) : new Material();
				instanced = true;
				return sharedMaterial;
			}
			set
			{
				sharedMaterial = value;
				instanced = true;
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class ClothRenderer : Renderer { }

	public class TextMesh : Component
	{
		public string text = string.Empty;
		public Font font;
		public int fontSize;
		public float characterSize = 1;
		public Color color = Color.white;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool playOnAwake = true;
		public float pitch = 1;
		public float volume = 1;
		public int playCount;
		float startTime = float.MinValue;
		bool playing;

		public bool isPlaying { get { return playing && clip && (loop || (Time.time - startTime) * Mathf.Abs(pitch) < clip.length); } }

		public void Play()
		{
			playing = true;
			startTime = Time.time;
			playCount++;
		}

		public void Stop() { playing = false; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public int playCount;

		public void Play()
		{
			isPlaying = true;
			playCount++;
		}

		public void Stop() { isPlaying = false; }
		/// <summary>
		/// Empty here, while in Unity it removes the particles already emitted.
		/// </summary>
		public void Clear() { }
	}

	public class Animator : Behaviour
	{
		public string currentState;
		public float normalizedTime;
		public List<string> triggers = new List<string>();

		public void Play(string stateName) { Play(stateName, -1, 0); }

		public void Play(string stateName, int layer, float normalizedTime)
		{
			currentState = stateName;
			this.normalizedTime = normalizedTime;
		}

		public void SetTrigger(string name) { triggers.Add(name); }
	}

	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		public Vector2 center;
	}

	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5;

		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go ? go.GetComponent<Camera>() : null;
			}
		}

		float aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>
		/// Always maps as an orthographic camera and ignores orthographic, unlike Unity, which
		/// casts perspective rays when it is false.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 offset = new Vector3((p.x / Screen.width * 2 - 1) * orthographicSize * aspect, (p.y / Screen.height * 2 - 1) * orthographicSize, 0);
			return new Ray(transform.position + transform.rotation * offset, transform.rotation * Vector3.forward);
		}

		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (world - transform.position);
			return new Vector3((local.x / (orthographicSize * aspect) + 1) / 2 * Screen.width, (local.y / orthographicSize + 1) / 2 * Screen.height, local.z);
		}
	}
}
