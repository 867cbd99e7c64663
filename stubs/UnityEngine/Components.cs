// Stand-in for the Unity engine's rendering, animation, audio and 2D physics components and
// assets (UnityEngine). Renderers, cameras and audio keep their state (sprite, colour, order,
// enabled, rect, clip, volume, what plays) and draw or sound nothing. Animation records the clip
// that plays and for how long; AudioSource records what it plays.
using System;

namespace UnityEngine
{
	/// <summary>Placeholder art: a sprite with a name and no pixels.</summary>
	public class Sprite : Object { }
	public class Texture2D : Object { }
	public class GUISkin : Object { }
	public class Material : Object { public int renderQueue; }

	public class AudioClip : Object
	{
		/// <summary>Seconds the clip lasts; placeholder clips are silent for this long.</summary>
		public float length = 1f;
	}

	public class AnimationClip : Object { }

	public class Renderer : Component
	{
		bool enabledFlag = true;
		public bool enabled { get { return enabledFlag; } set { enabledFlag = value; } }
		public int sortingOrder;
		Material[] materialArray = { new Material() };
		public Material[] materials
		{
			get
			{
				Material[] own = new Material[materialArray.Length];
				for (int i = 0; i < own.Length; i++) own[i] = new Material { name = materialArray[i].name + " (Instance)", renderQueue = materialArray[i].renderQueue };
				return materialArray = own;
			}
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	/// <summary>A line through points; it draws nothing, so the points are not kept.</summary>
	public class LineRenderer : Renderer
	{
		public void SetPosition(int index, Vector3 position) { }
	}

	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 5f;
		public float depth;

		// Orthographic projection onto this camera's viewport, as Unity's 2D cameras do.
		float HalfHeight { get { return orthographicSize; } }
		float HalfWidth { get { return orthographicSize * (Screen.width * rect.width) / Math.Max(1f, Screen.height * rect.height); } }

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / (2f * HalfWidth) + 0.5f, (p.y - c.y) / (2f * HalfHeight) + 0.5f, p.z - c.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (v.x - 0.5f) * 2f * HalfWidth, c.y + (v.y - 0.5f) * 2f * HalfHeight, c.z + v.z);
		}
	}

	public class TextMesh : Component
	{
		public string text;
	}

	/// <summary>Legacy animation: plays clips by name; each is a placeholder that plays half a second, then stops.</summary>
	public class Animation : Behaviour
	{
		const float clipLength = 0.5f;
		public string playing;
		float startedAt;

		public bool isPlaying { get { return playing != null && Time.time - startedAt < clipLength; } }

		public bool Play(string animation)
		{
			if (playing == animation && isPlaying) return true;
			playing = animation;
			startedAt = Time.time;
			return true;
		}
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void Stop() { playing = null; }
	}

	/// <summary>Mecanim animator: plays nothing, so a trigger set changes nothing.</summary>
	public class Animator : Behaviour
	{
		public void SetTrigger(string name) { }
	}

	public class ParticleSystem : Component
	{
		public float emissionRate = 10f;
	}

	public class AudioSource : Behaviour
	{
		AudioClip current;
		/// <summary>Assigning another clip stops the one playing; the new one waits for Play.</summary>
		public AudioClip clip
		{
			get { return current; }
			set { if (value != current) Stop(); current = value; }
		}
		public float volume = 1f;
		public float pitch = 1f;
		float endsAt = float.MinValue;
		/// <summary>Called when a clip starts or a one-shot fires, so the host can show it.</summary>
		public static Action<AudioSource, AudioClip, bool> Played;

		// Sound plays in real time, whatever Time.timeScale is.
		public bool isPlaying { get { return clip != null && Time.realtimeSinceStartup < endsAt; } }
		public void Play()
		{
			if (clip == null) return;
			endsAt = Time.realtimeSinceStartup + clip.length;
			Played?.Invoke(this, clip, false);
		}
		public void Stop() { endsAt = float.MinValue; }
		public void PlayOneShot(AudioClip oneShot) { if (oneShot != null) Played?.Invoke(this, oneShot, true); }
	}

	/// <summary>A 2D trigger area: a box of size (in local units) around the object's position.</summary>
	public class Collider2D : Behaviour
	{
		public Vector2 size = new Vector2(1f, 1f);

		internal bool Overlaps(Collider2D other)
		{
			Vector3 a = transform.position, b = other.transform.position;
			Vector2 ea = Extents, eb = other.Extents;
			return Math.Abs(a.x - b.x) < ea.x + eb.x && Math.Abs(a.y - b.y) < ea.y + eb.y;
		}
		Vector2 Extents
		{
			get { Vector3 s = transform.lossyScale; return new Vector2(Math.Abs(size.x * s.x) / 2f, Math.Abs(size.y * s.y) / 2f); }
		}
	}
}
