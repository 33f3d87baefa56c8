// Stand-in for the Unity engine (UnityEngine): assets (TextAsset, Sprite, Texture2D, AudioClip, Material …)
// and built-in components (Camera, Canvas, CanvasGroup, Animator, Animation, AudioSource, Renderer,
// Rigidbody2D, colliders). Values only: nothing is drawn or heard; Play/SetTrigger calls are recorded.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; }
		/// <summary>
		/// These bytes are the text re-encoded as UTF-8. In Unity, bytes gives the asset file's raw
		/// contents, which differ for binary assets.
		/// </summary>
		public byte[] bytes => System.Text.Encoding.UTF8.GetBytes(text);
		public TextAsset(string text) { this.text = text; }
		public TextAsset() : this("") { }
	}
	public class Texture : Object { public int width = 4, height = 4; public FilterMode filterMode; public TextureWrapMode wrapMode; }
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum TextureFormat { RGBA32 = 4, ARGB32 = 5, RGB24 = 3 }
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
		/// <summary>
		/// Nothing is decoded here: any non-empty data gives true, and width and height stay as
		/// they were. Unity decodes PNG or JPG data, gives false for data it cannot read, and
		/// resizes the texture to the image.
		/// </summary>
		public bool LoadImage(byte[] data) => data != null && data.Length > 0;
		public void Apply() { }
	}
	public class RenderTexture : Texture
	{
		public RenderTexture(int w, int h, int depth) { width = w; height = h; }
		public static RenderTexture GetTemporary(int w, int h) => new RenderTexture(w, h, 0);
		public static void ReleaseTemporary(RenderTexture t) { }
	}
	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;
		public Vector2 pivot;
		public Bounds bounds => new Bounds(Vector3.zero, new Vector3(rect.width, rect.height, 0));
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture?.name ?? "" };
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => Create(texture, rect, pivot);
	}
	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 extents => size * 0.5f;
	}
	public class Font : Object { }
	public class GUISkin : ScriptableObject { }
	public class Shader : Object { }
	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		/// <summary>
		/// color and mainTexture are plain fields, kept apart from the property table, so SetColor
		/// or SetTexture under the main property names does not change them. In Unity, they are the
		/// shader's main colour and texture.
		/// </summary>
		public Texture mainTexture;
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; color = source.color; props = new Dictionary<string, object>(source.props); }
		public void SetFloat(string n, float v) => props[n] = v;
		public float GetFloat(string n) => props.TryGetValue(n, out var v) ? (float)v : 0f;
		public void SetColor(string n, Color v) => props[n] = v;
		public void SetTexture(string n, Texture v) => props[n] = v;
		public void SetVector(string n, Vector4 v) => props[n] = v;
	}
	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest) { }
		public static void Blit(Texture source, RenderTexture dest, Material mat) { }
	}
	public class AudioClip : Object { public float length; }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop, mute, playOnAwake = true;
		public float pitch = 1f;
		public bool isPlaying { get; private set; }
		/// <summary>Every clip started on this source, for the host to see (nothing is heard).</summary>
		public List<string> played = new List<string>();
		/// <summary>
		/// isPlaying stays true until Stop or Pause, because the clip never ends here. In Unity, a
		/// clip that does not loop ends and isPlaying turns false.
		/// </summary>
		public void Play() { isPlaying = true; played.Add(clip != null ? clip.name : ""); }
		public void Stop() => isPlaying = false;
		public void Pause() => isPlaying = false;
		public void UnPause() => isPlaying = true;
		public void PlayOneShot(AudioClip c) => PlayOneShot(c, 1f);
		public void PlayOneShot(AudioClip c, float volumeScale) { played.Add(c != null ? c.name : ""); }
	}

	public class AnimationClip : Object { public float length = 1f; }
	public struct AnimatorClipInfo { public AnimationClip clip; public float weight; }
	public struct AnimatorStateInfo
	{
		internal string state; public float normalizedTime; public float length;
		public bool IsName(string name) => state == name;
	}
	public class RuntimeAnimatorController : Object { }

	public class Animator : Behaviour
	{
		public float speed = 1f;
		public RuntimeAnimatorController runtimeAnimatorController;
		/// <summary>Every Play/SetTrigger/Set* call, for the host to see ("trigger:open", "int:state=2" …).</summary>
		public List<string> calls = new List<string>();
		string state = "";
		Dictionary<string, int> ints = new Dictionary<string, int>();
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		Dictionary<string, float> floats = new Dictionary<string, float>();
		HashSet<string> triggers = new HashSet<string>();
		public void Play(string stateName) { state = stateName; calls.Add("play:" + stateName); }
		public void Play(string stateName, int layer) => Play(stateName);
		public void Play(string stateName, int layer, float normalizedTime) => Play(stateName);
		/// <summary>
		/// A trigger here also becomes the current state, so IsName and the clip name give the
		/// trigger's name. In Unity, a trigger only feeds the controller's transitions, and it is
		/// used up when a transition takes it.
		/// </summary>
		public void SetTrigger(string name) { triggers.Add(name); state = name; calls.Add("trigger:" + name); }
		public void ResetTrigger(string name) { triggers.Remove(name); calls.Add("reset:" + name); }
		public void SetInteger(string name, int v) { ints[name] = v; calls.Add("int:" + name + "=" + v); }
		public int GetInteger(string name) => ints.TryGetValue(name, out var v) ? v : 0;
		public void SetBool(string name, bool v) { bools[name] = v; calls.Add("bool:" + name + "=" + v); }
		public void SetFloat(string name, float v) { floats[name] = v; calls.Add("float:" + name + "=" + v); }
		public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0f;
		public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layer) => new[] { new AnimatorClipInfo { clip = new AnimationClip { name = state }, weight = 1 } };
		/// <summary>
		/// normalizedTime and length are always 1, so every state reads as finished. In Unity, they
		/// follow the clip's real progress.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { state = state, normalizedTime = 1f, length = 1f };
	}

	public class AnimationState { public string name; public float speed = 1f, time, length = 1f; public float normalizedTime; }
	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		public List<string> calls = new List<string>();
		public bool isPlaying { get; private set; }
		public bool Play() { isPlaying = true; calls.Add("play:" + (clip?.name ?? "")); return true; }
		public bool Play(string name) { isPlaying = true; calls.Add("play:" + name); return true; }
		public void Stop() { isPlaying = false; }
		public void Stop(string name) { isPlaying = false; }
		/// <summary>
		/// The name is ignored here. Unity reports whether that clip is playing.
		/// </summary>
		public bool IsPlaying(string name) => isPlaying;
		/// <summary>
		/// Each access builds a new state, so a speed or time set on it is lost, and an unknown
		/// name still gives a state. Unity gives the clip's lasting state, or null for an unknown
		/// name.
		/// </summary>
		public AnimationState this[string name] => new AnimationState { name = name };
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;
		public Material material;
		/// <summary>
		/// material and sharedMaterial are the same object here. In Unity, reading material gives
		/// this renderer its own copy, so changes through it leave other users of the shared
		/// material alone.
		/// </summary>
		public Material sharedMaterial { get => material; set => material = value; }
	}
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX, flipY;
	}
	public class TrailRenderer : Renderer
	{
		public float startWidth = 1f, endWidth = 1f, time = 5f;
		public void Clear() { }
	}

	public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezePosition = 3, FreezeRotation = 4, FreezeAll = 7 }
	public enum RigidbodyType2D { Dynamic, Kinematic, Static }
	/// <summary>Moves its object by velocity each frame while simulated; contacts between 2D boxes are sent after each frame.</summary>
	public class Rigidbody2D : Component
	{
		public bool simulated = true;
		public Vector2 velocity;
		public float gravityScale = 1f, angularVelocity, mass = 1f;
		public bool isKinematic;
		public RigidbodyType2D bodyType;
		public RigidbodyConstraints2D constraints;
		public Vector2 position { get => transform.position; set => transform.position = value; }
	}
	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
		/// <summary>
		/// Only this object is searched. Unity also finds a Rigidbody2D on a parent.
		/// </summary>
		public Rigidbody2D attachedRigidbody => GetComponent<Rigidbody2D>();
	}
	public class BoxCollider2D : Collider2D { public Vector2 size = Vector2.one; }
	public class Collision2D
	{
		public GameObject gameObject;
		public Collider2D collider;
		public Transform transform => gameObject?.transform;
		public Collision2D() { }
		public Collision2D(GameObject other) { gameObject = other; collider = other.GetComponent<Collider2D>(); }
	}
	public struct Ray { public Vector3 origin, direction; public Ray(Vector3 o, Vector3 d) { origin = o; direction = d; } }
	public struct RaycastHit { public Transform transform; public Vector3 point; public Collider collider; }
	public class Collider : Behaviour { }

	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f, fieldOfView = 60f, depth;
		public bool orthographic = true;
		public Color backgroundColor;
		public CameraClearFlags clearFlags;
		public static Camera main
		{
			get
			{
				Camera any = null;
				foreach (var go in UnityHost.ActiveObjects())
				{
					var c = go.GetComponent<Camera>();
					if (c == null) continue;
					if (go.tag == "MainCamera") return c;
					// With no camera tagged MainCamera, the first camera found is used. Unity
					// gives null in that case.
					any = any ?? c;
				}
				return any;
			}
		}
		// Screen points and world points are the same plane in the stand-in.
		public Vector3 ScreenToWorldPoint(Vector3 p) => p;
		public Vector3 WorldToScreenPoint(Vector3 p) => p;
	}
	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
	public class Canvas : Behaviour
	{
		public Camera worldCamera;
		public RenderMode renderMode;
		public int sortingOrder;
		public string sortingLayerName = "Default";
		public bool overrideSorting;
		public float scaleFactor = 1f;
	}
	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
		public bool interactable = true, blocksRaycasts = true, ignoreParentGroups;
	}
}
