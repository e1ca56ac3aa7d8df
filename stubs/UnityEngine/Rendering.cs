// Stand-in for the Unity engine (UnityEngine): rendering, sound and animation as data only
// (nothing is drawn or heard): Renderer, Material, Texture, Sprite, TextMesh, AudioSource, Animation, Animator,
// ParticleSystem, ParticleEmitter, GUI.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Texture, material, renderer, sound, animation and particle types only hold the values set on
	/// them; Play and Stop just flip isPlaying, and Emit only counts its calls.
	/// </summary>
	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}
	public class Texture2D : Texture
	{
		public Texture2D (int width, int height) { this.width = width; this.height = height; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2> ();
		public Material () { }
		public Material (Material source)
		{
			name = source.name; color = source.color; mainTexture = source.mainTexture;
			offsets = new Dictionary<string, Vector2> (source.offsets);
		}
		public void SetTextureOffset (string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
		public Vector2 GetTextureOffset (string propertyName) { Vector2 v; offsets.TryGetValue (propertyName, out v); return v; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		[NonSerialized] bool ownMaterial;
		// As in Unity, the renderer's own copy of its material, made on first use.
		public Material material {
			get {
				if (!ownMaterial) { sharedMaterial = sharedMaterial == null ? new Material () : new Material (sharedMaterial); ownMaterial = true; }
				return sharedMaterial;
			}
			set { sharedMaterial = value; ownMaterial = true; }
		}
	}
	public class MeshRenderer : Renderer { }

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }
		public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect, pivot = pivot }; }
	}
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
	}

	public class AudioClip : Object { }
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop, mute;
		public bool isPlaying { get; private set; }
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class Animation : Behaviour
	{
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Always true, even with no clip, where Unity returns false when nothing can be played.
		/// </summary>
		public bool Play () { isPlaying = true; return true; }
		public void Stop () { isPlaying = false; }
	}

	public class Animator : Behaviour
	{
		public float speed = 1f;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public int emitted { get; private set; }
		public void Emit () { emitted++; }
	}

	public class GUIStyle
	{
		public int fontSize;
	}
	public static class GUI
	{
		public static void Label (Rect position, string text) { }
		public static void Label (Rect position, string text, GUIStyle style) { }
	}
}
