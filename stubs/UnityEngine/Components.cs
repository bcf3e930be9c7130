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

		/// <summary>
		/// This always uses orthographic math, even when orthographic is false, where Unity would
		/// project through the perspective view. For example, on a 1080-pixel-high screen with
		/// orthographicSize 5, one pixel is 5/540 world units.
		/// </summary>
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
		public virtual Bounds bounds { get { return new Bounds(transform.TransformPoint(offset), Vector3.zero); } }
		/// <summary>
		/// This tests the axis-aligned bounds, which ignore rotation. A rotated box therefore
		/// answers for its unrotated extent, whereas Unity tests the collider's actual shape.
		/// </summary>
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

	public class Renderer : Component
	{
		Material materialField;
		public bool enabled { get; set; } = true;
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";

		/// <summary>Unity gives each renderer its own copy on first access.</summary>
		public Material material
		{
			get { return materialField == null ? materialField = new Material() : materialField; }
			set { materialField = value; }
		}

		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;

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

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Material() { }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetColor(string name, Color value) { colors[name] = value; }
		public Color GetColor(string name) { return colors.TryGetValue(name, out var c) ? c : Color.white; }
		public bool SetPass(int pass) { return true; }
	}

	public sealed class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public int[] triangles { get; set; } = new int[0];
	}

	public static class Graphics
	{
		/// <summary>Nothing is drawn here.</summary>
		public static void DrawMeshNow(Mesh mesh, Vector3 position, Quaternion rotation) { }
	}

	public sealed class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { Play(true); }
		/// <summary>
		/// withChildren is ignored and only this system's flag changes; Unity also plays or stops
		/// child particle systems.
		/// </summary>
		public void Play(bool withChildren) { isPlaying = true; }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { isPlaying = false; }
	}

	public sealed class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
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
		public float time { get { return startedAt < 0 ? 0 : Time.time - startedAt; } set { startedAt = Time.time - value; } }

		public bool isPlaying
		{
			get { return startedAt >= 0 && clip != null && (loop || Time.time - startedAt < clip.length); }
		}

		public void Play() { startedAt = Time.time; }
		public void Stop() { startedAt = -1; }
		/// <summary>
		/// Pause forgets the position just as Stop does, so time reads 0 afterwards; Unity keeps
		/// the position so that UnPause can resume.
		/// </summary>
		public void Pause() { startedAt = -1; }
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

		/// <summary>
		/// Any name is accepted and stored, and true is returned; Unity returns false for a name
		/// that is not an exposed mixer parameter.
		/// </summary>
		public bool SetFloat(string name, float value)
		{
			parameters[name] = value;
			return true;
		}

		public bool GetFloat(string name, out float value) { return parameters.TryGetValue(name, out value); }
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
	}

	public class Image : Graphic
	{
		public Sprite sprite { get; set; }
	}
}
