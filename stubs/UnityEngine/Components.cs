// Stand-in for the Unity engine (not Unity itself): the built-in components and assets the
// scripts use (Camera, colliders, renderers, sprites, materials, meshes, particles, audio, UI).
// Nothing is drawn and no sound is played: they keep their state.
using System;
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public sealed class Camera : Behaviour
	{
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public int cullingMask { get; set; } = -1;
		public bool orthographic { get; set; } = true;
		public float orthographicSize { get; set; } = 5f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public float depth { get; set; }
		public bool useOcclusionCulling { get; set; } = true;
		public Color backgroundColor { get; set; }
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>The enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (var camera in Object.FindObjectsOfType<Camera>())
					if (camera.isActiveAndEnabled && camera.CompareTag("MainCamera")) return camera;
				return null;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float halfHeight = Screen.height / 2f;
			float unitsPerPixel = orthographicSize / halfHeight;
			Vector3 offset = new Vector3((position.x - Screen.width / 2f) * unitsPerPixel, (position.y - halfHeight) * unitsPerPixel, position.z);
			return transform.position + transform.rotation * offset;
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float pixelsPerUnit = Screen.height / 2f / orthographicSize;
			return new Vector3(local.x * pixelsPerUnit + Screen.width / 2f, local.y * pixelsPerUnit + Screen.height / 2f, local.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			return ScreenToWorldPoint(new Vector3(position.x * Screen.width, position.y * Screen.height, position.z));
		}
	}

	public class Collider2D : Behaviour
	{
		public Vector2 offset { get; set; }
		public bool isTrigger { get; set; }
		public virtual Bounds bounds { get { return new Bounds(transform.TransformPoint(offset), Vector3.zero); } }
		public bool OverlapPoint(Vector2 point) { return enabled && bounds.Contains(new Vector3(point.x, point.y, bounds.center.z)); }
	}

	public sealed class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = Vector2.one;

		public override Bounds bounds
		{
			get
			{
				Vector3 scale = transform.lossyScale;
				return new Bounds(transform.TransformPoint(offset), new Vector3(Math.Abs(size.x * scale.x), Math.Abs(size.y * scale.y), 0));
			}
		}
	}

	public sealed class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;

		public override Bounds bounds
		{
			get
			{
				float d = radius * 2 * Math.Max(Math.Abs(transform.lossyScale.x), Math.Abs(transform.lossyScale.y));
				return new Bounds(transform.TransformPoint(offset), new Vector3(d, d, 0));
			}
		}
	}

	public class Renderer : Component
	{
		Material materialField;
		public bool enabled { get; set; } = true;
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public Material sharedMaterial { get { return materialField; } set { materialField = value; } }

		/// <summary>Unity gives each renderer its own copy on first access.</summary>
		public Material material
		{
			get { return materialField == null ? materialField = new Material() : materialField; }
			set { materialField = value; }
		}

		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public bool flipX { get; set; }
		public bool flipY { get; set; }

		public override Bounds bounds
		{
			get
			{
				if (sprite == null) return base.bounds;
				Vector3 scale = transform.lossyScale;
				Bounds local = sprite.bounds;
				return new Bounds(transform.TransformPoint(local.center), Vector3.Scale(local.size, new Vector3(Math.Abs(scale.x), Math.Abs(scale.y), 1)));
			}
		}
	}

	public sealed class MeshRenderer : Renderer
	{
	}

	public sealed class MeshFilter : Component
	{
		public Mesh mesh { get; set; }
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public sealed class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; }

		/// <summary>The sprite's box in its own space; pivot is given in pixels from the rect's corner, as in Unity's pivot property.</summary>
		public Bounds bounds
		{
			get
			{
				Vector3 size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0.2f);
				Vector3 center = new Vector3((rect.width / 2 - pivot.x) / pixelsPerUnit, (rect.height / 2 - pivot.y) / pixelsPerUnit, 0);
				return new Bounds(center, size);
			}
		}

		/// <summary>pivot is normalised (0..1), as Sprite.Create takes it.</summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
		{
			return new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit };
		}
	}

	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { colors = new Dictionary<string, Color>(source.colors); shader = source.shader; }
		public Shader shader { get; set; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetColor(string name, Color value) { colors[name] = value; }
		public Color GetColor(string name) { return colors.TryGetValue(name, out var c) ? c : Color.white; }
		public bool SetPass(int pass) { return true; }
	}

	public sealed class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public int[] triangles { get; set; } = new int[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Color[] colors { get; set; } = new Color[0];
	}

	public static class Graphics
	{
		/// <summary>Nothing is drawn here.</summary>
		public static void DrawMeshNow(Mesh mesh, Vector3 position, Quaternion rotation) { }
	}

	public sealed class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public bool isStopped { get { return !isPlaying; } }
		public void Play() { Play(true); }
		public void Play(bool withChildren) { isPlaying = true; }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { isPlaying = false; }
		public void Clear() { }
	}

	public sealed class AudioClip : Object
	{
		public float length { get; private set; }
		public int samples { get; private set; }
		public int channels { get; private set; }
		public int frequency { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, length = (float)lengthSamples / frequency };
		}
	}

	/// <summary>Keeps what it is told; no sound device. It counts as playing until its clip's length
	/// has passed in game time, or until stopped when it loops.</summary>
	public sealed class AudioSource : Behaviour
	{
		float startedAt = -1;
		public AudioClip clip { get; set; }
		public AudioMixerGroup outputAudioMixerGroup { get; set; }
		public float volume { get; set; } = 1;
		public float pitch { get; set; } = 1;
		public float panStereo { get; set; }
		public float spatialBlend { get; set; }
		public float reverbZoneMix { get; set; } = 1;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float time { get { return startedAt < 0 ? 0 : Time.time - startedAt; } set { startedAt = Time.time - value; } }

		public bool isPlaying
		{
			get { return startedAt >= 0 && clip != null && (loop || Time.time - startedAt < clip.length); }
		}

		public void Play() { startedAt = Time.time; }
		public void Stop() { startedAt = -1; }
		public void Pause() { startedAt = -1; }
		public void PlayOneShot(AudioClip oneShot) { }
		public void PlayOneShot(AudioClip oneShot, float volumeScale) { }
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; private set; }
		public override string ToString() { return text; }
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

		public bool SetFloat(string name, float value)
		{
			parameters[name] = value;
			return true;
		}

		public bool GetFloat(string name, out float value) { return parameters.TryGetValue(name, out value); }
		public bool ClearFloat(string name) { return parameters.Remove(name); }
	}

	public class AudioMixerGroup : Object
	{
		public AudioMixer audioMixer { get; set; }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color { get; set; } = Color.white;
	}

	public class Text : Graphic
	{
		public string text { get; set; } = "";
		public int fontSize { get; set; } = 14;
	}

	public class Image : Graphic
	{
		public Sprite sprite { get; set; }
		public float fillAmount { get; set; } = 1;
	}
}
