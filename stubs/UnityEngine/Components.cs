// Stand-in for Unity's built-in components and assets: colliders, rigidbody, camera, audio,
// animation, renderer, GUI elements, textures and fonts. They keep their values; sounds and music
// are printed, nothing is drawn or heard. Only the members the game's scripts call. Not Unity.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	public abstract class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;
		public Vector3 center;

		internal abstract Vector3 LocalHalfSize { get; }

		// World-space box around the collider, turned by its rotation.
		internal void WorldBounds(out Vector3 min, out Vector3 max)
		{
			Quaternion r = transform.rotation;
			Vector3 h = LocalHalfSize;
			// Extents ignore scale because this Transform has none, while Unity's collider bounds
			// also grow with the transform's lossy scale.
			Vector3 ax = r * new Vector3(h.x, 0, 0), ay = r * new Vector3(0, h.y, 0), az = r * new Vector3(0, 0, h.z);
			Vector3 e = new Vector3(
				Mathf.Abs(ax.x) + Mathf.Abs(ay.x) + Mathf.Abs(az.x),
				Mathf.Abs(ax.y) + Mathf.Abs(ay.y) + Mathf.Abs(az.y),
				Mathf.Abs(ax.z) + Mathf.Abs(ay.z) + Mathf.Abs(az.z));
			Vector3 c = transform.position + r * center;
			min = c - e;
			max = c + e;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override Vector3 LocalHalfSize { get { return size * 0.5f; } }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override Vector3 LocalHalfSize { get { return new Vector3(radius, radius, radius); } }
	}

	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f;
		public float height = 2f;
		public int direction = 1;

		internal override Vector3 LocalHalfSize
		{
			get
			{
				float half = Mathf.Max(radius, height * 0.5f);
				return new Vector3(direction == 0 ? half : radius, direction == 1 ? half : radius, direction == 2 ? half : radius);
			}
		}
	}

	public class Rigidbody : Component
	{
		public bool isSleeping;
		public void Sleep() { isSleeping = true; }
		public void WakeUp() { isSleeping = false; }
	}

	public class Camera : Behaviour
	{
		public float fov = 60f;

		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindWithTag("MainCamera");
				// This does not check whether that Camera component is enabled, unlike Unity,
				// whose Camera.main only returns an enabled camera tagged MainCamera.
				return go ? go.GetComponent<Camera>() : null;
			}
		}
	}

	public class AudioClip : Object
	{
		public float length;

		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	public static class AudioListener
	{
		internal static float volumeValue = 1f;

		public static float volume
		{
			get { return volumeValue; }
			set
			{
				volumeValue = value;
				Engine.Print("volume: " + value.ToString(CultureInfo.InvariantCulture));
			}
		}
	}

	// Plays are printed: one-shot sounds as "sound:", looping sources as "music:".
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		internal bool playing;

		public bool isPlaying { get { return playing; } }

		public void Play()
		{
			if (!enabled || !clip) return;
			playing = true;
			Engine.Print((loop ? "music: " : "sound: ") + clip.name);
		}

		/// <summary>
		/// The delay is ignored and the clip starts at once, unlike Unity, where playback waits
		/// that many samples.
		/// </summary>
		public void Play(ulong delay) { Play(); }

		public void Stop()
		{
			if (!playing) return;
			playing = false;
			if (loop && clip) Engine.Print("music stopped: " + clip.name);
		}

		internal override void OnEnabledChanged()
		{
			if (!enabled) Stop();
		}
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationClip : Object
	{
		public float length;
	}

	public class AnimationState
	{
		public AnimationClip clip;
		public WrapMode wrapMode;
		public float normalizedTime;
		public float time;
		public string name { get { return clip.name; } }
		public float length { get { return clip.length; } }
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public AnimationClip[] clips = new AnimationClip[0];
		private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		private float playEnd = -1f;

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				if (states.TryGetValue(name, out state)) return state;
				AnimationClip found = clips.Concat(new[] { clip }).FirstOrDefault(c => c && c.name == name);
				if (!found) return null;
				state = new AnimationState { clip = found };
				states[name] = state;
				return state;
			}
		}

		/// <summary>
		/// wrapMode is not read, so a Loop state stops counting as playing after one clip length,
		/// unlike Unity, where a looping animation plays on until stopped.
		/// </summary>
		public bool isPlaying { get { return Time.time < playEnd; } }

		public bool Play() { return clip && Play(clip.name); }

		public bool Play(string name)
		{
			AnimationState state = this[name];
			if (state == null) return false;
			playEnd = Time.time + state.length;
			return true;
		}
	}

	public class Animator : Behaviour
	{
		public float speed = 1f;
		private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value) { bools[name] = value; }

		public bool GetBool(string name)
		{
			bool value;
			return bools.TryGetValue(name, out value) && value;
		}

		/// <summary>
		/// Both bodies are empty and change nothing, while Unity's Animator stops playback or sets
		/// the current state's time.
		/// </summary>
		public void StopPlayback() { }
		public void ForceStateNormalizedTime(float normalizedTime) { }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Material() { }
		public Material(string name) { this.name = name; }
	}

	// An active object with a Renderer counts as visible.
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
		internal bool wasVisible;
	}

	public class ParticleSystem : Component
	{
		public float duration = 1f;
	}

	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Font : Object
	{
		public Font(string name) { this.name = name; }
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class GUIText : Behaviour
	{
		public string text = string.Empty;
		public TextAnchor anchor;
		public Font font;
		public int fontSize;
		public Vector2 pixelOffset;
		public Material material = new Material();
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
	}

	public class RectOffset
	{
		public int left, right, top, bottom;
		public RectOffset() { }
		public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();
		public Font font;
		public int fontSize;
		public TextAnchor alignment;
		public Vector2 contentOffset;
		public RectOffset padding = new RectOffset();
		public RectOffset margin = new RectOffset();
		public float fixedWidth;
		public float fixedHeight;

		public static GUIStyle none { get { return new GUIStyle(); } }
	}

	// Immediate-mode GUI: a button is true for the first button of the frame whose rect holds the
	// pending click (GUI space, origin top left). Everything drawn is recorded for the screen print.
	public static class GUI
	{
		public static bool Button(Rect position, string text) { return Button(position, text, null); }

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			return Engine.GuiButton(position, text, style == null ? null : style.normal.background);
		}

		public static bool Button(Rect position, Texture image, GUIStyle style)
		{
			return Engine.GuiButton(position, string.Empty, image);
		}

		public static void Label(Rect position, string text) { Label(position, text, null); }

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Engine.gui.Add(new Engine.GuiItem { kind = "label", rect = position, text = text });
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			Engine.gui.Add(new Engine.GuiItem { kind = "texture", rect = position, texture = image ? image.name : "none" });
		}
	}
}
