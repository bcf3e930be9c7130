// Stand-in for the Unity engine (not Unity itself): Time, Input, Screen, Debug, Application,
// SystemInfo, PlayerPrefs (kept in a file), Handheld, GUI, LayerMask, the attributes the scripts
// use, and the namespaces they import.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float timeScale { get; set; } = 1;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static int frameCount { get; private set; }
		public static int renderedFrameCount { get { return frameCount; } }

		internal static void Advance(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			unscaledTime += dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
		}

		internal static void Reset()
		{
			time = deltaTime = unscaledTime = unscaledDeltaTime = 0;
			timeScale = 1;
			frameCount = 0;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, Menu = 319, Mouse0 = 323, Mouse1, Mouse2
	}

	/// <summary>Input of the current frame, as the host set it for that frame (Host.Touch, Host.Mouse,
	/// Host.Key). Touches also show as the mouse, as Unity's simulateMouseWithTouches does.</summary>
	public static class Input
	{
		internal static readonly List<Touch> pendingTouches = new List<Touch>();
		internal static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();
		internal static Vector3 pendingMouse;
		internal static bool pendingMouseHeld;
		static Touch[] current = new Touch[0];
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static bool mouseHeld, mouseDown, mouseUp;

		public static bool multiTouchEnabled { get; set; } = true;
		public static bool simulateMouseWithTouches { get; set; } = true;
		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
		public static int touchCount { get { return current.Length; } }
		public static Touch GetTouch(int index) { return current[index]; }
		public static Vector3 mousePosition { get; private set; }
		/// <summary>
		/// Only button 0 is ever reported here, and buttons 1 and 2 always give false, unlike
		/// Unity, which reports the right and middle buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

		internal static void BeginFrame()
		{
			current = pendingTouches.ToArray();
			pendingTouches.Clear();
			bool wasHeld = mouseHeld;
			if (current.Length > 0 && simulateMouseWithTouches)
			{
				Touch first = current[0];
				mousePosition = first.position;
				mouseHeld = first.phase != TouchPhase.Ended && first.phase != TouchPhase.Canceled;
				mouseDown = first.phase == TouchPhase.Began;
				mouseUp = !mouseHeld;
			}
			else
			{
				mousePosition = pendingMouse;
				mouseHeld = pendingMouseHeld;
				mouseDown = mouseHeld && !wasHeld;
				mouseUp = !mouseHeld && wasHeld;
			}
			if (mouseUp) pendingMouseHeld = false;
			down.Clear();
			up.Clear();
			foreach (var key in heldKeys) if (!held.Contains(key)) down.Add(key);
			foreach (var key in held) if (!heldKeys.Contains(key)) up.Add(key);
			held.Clear();
			held.UnionWith(heldKeys);
		}

		/// <summary>A finger that is not lifted stays down, Stationary, until the host moves or lifts it.</summary>
		internal static void EndFrame()
		{
			foreach (var touch in current)
				if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled && !pendingTouches.Exists(t => t.fingerId == touch.fingerId))
					pendingTouches.Add(new Touch { fingerId = touch.fingerId, position = touch.position, phase = TouchPhase.Stationary, tapCount = touch.tapCount, deltaTime = touch.deltaTime });
			current = new Touch[0];
		}

		internal static void Reset()
		{
			pendingTouches.Clear();
			heldKeys.Clear();
			held.Clear();
			down.Clear();
			up.Clear();
			current = new Touch[0];
			mouseHeld = mouseDown = mouseUp = pendingMouseHeld = false;
			mousePosition = pendingMouse = Vector3.zero;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed at 1024 by 768 unless the host sets it, whereas Unity reports the real
		/// screen or window size.
		/// </summary>
		public static int width { get; internal set; } = 1024;
		public static int height { get; internal set; } = 768;
	}

	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Debug
	{
		public static void Log(object message) { Write(LogType.Log, message, null); }
		public static void Log(object message, Object context) { Write(LogType.Log, message, context); }
		public static void LogWarning(object message) { Write(LogType.Warning, message, null); }
		public static void LogWarning(object message, Object context) { Write(LogType.Warning, message, context); }
		public static void LogError(object message) { Write(LogType.Error, message, null); }
		public static void LogError(object message, Object context) { Write(LogType.Error, message, context); }
		public static void LogException(Exception exception) { LogException(exception, null); }

		public static void LogException(Exception exception, Object context)
		{
			Application.Raise(exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "", LogType.Exception);
		}


		static void Write(LogType type, object message, Object context)
		{
			Application.Raise(message == null ? "Null" : message.ToString(), Environment.StackTrace, type);
		}
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
		Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean,
		Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
		Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown,
		Hungarian = Hugarian
	}


	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		/// <summary>Every Debug message; the host prints them to the console unless Host.PrintLogs is off.</summary>
		public static event LogCallback logMessageReceived;

		public static int targetFrameRate { get; set; } = -1;
		/// <summary>
		/// This is always true in this stub, whereas Unity gives false in the editor outside Play
		/// mode.
		/// </summary>
		public static bool isPlaying { get { return true; } }

		/// <summary>Set once OnApplicationQuit has been sent.</summary>
		public static bool HasQuit { get; internal set; }

		public static SystemLanguage systemLanguage
		{
			get
			{
				CultureInfo culture = CultureInfo.CurrentUICulture;
				switch (culture.Name)
				{
					case "zh-CN": case "zh-SG": case "zh-Hans": return SystemLanguage.ChineseSimplified;
					case "zh-TW": case "zh-HK": case "zh-Hant": return SystemLanguage.ChineseTraditional;
				}
				string english = culture.TwoLetterISOLanguageName == "iv" ? "English" : culture.Parent.EnglishName;
				if (culture.TwoLetterISOLanguageName == "nb" || culture.TwoLetterISOLanguageName == "nn") english = "Norwegian";
				return Enum.TryParse(english.Split(' ')[0], out SystemLanguage language) ? language : SystemLanguage.Unknown;
			}
		}

		/// <summary>Quits at the end of the frame (at once outside a frame), sending OnApplicationQuit.</summary>
		public static void Quit()
		{
			if (Host.InFrame) Engine.quitRequested = true; else Engine.Quit();
		}

		/// <summary>No browser here: the URL is printed.</summary>
		public static void OpenURL(string url)
		{
			Host.OpenedUrls.Add(url);
			Console.WriteLine("[OpenURL] " + url);
		}

		internal static void Raise(string condition, string stackTrace, LogType type)
		{
			if (Host.PrintLogs) Console.WriteLine((type == LogType.Log ? "" : "[" + type + "] ") + condition);
			logMessageReceived?.Invoke(condition, stackTrace, type);
		}
	}

	public static class SystemInfo
	{
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
		/// <summary>
		/// This gives the machine's network name here, where Unity gives the hardware model of the
		/// device.
		/// </summary>
		public static string deviceModel { get { return Environment.MachineName; } }
	}

	/// <summary>Kept in a JSON file: the PLAYERPREFS_FILE variable names it, else PlayerPrefs.json in
	/// the working folder. Each change is written at once.</summary>
	public static class PlayerPrefs
	{
		sealed class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static Store store;

		static string FilePath
		{
			get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? Path.Combine(Directory.GetCurrentDirectory(), "PlayerPrefs.json"); }
		}

		static Store Data
		{
			get
			{
				if (store == null)
					store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
				return store;
			}
		}

		public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Data)); }

		static void Remove(string key)
		{
			Data.ints.Remove(key);
			Data.floats.Remove(key);
			Data.strings.Remove(key);
		}

		public static void SetInt(string key, int value) { Remove(key); Data.ints[key] = value; Save(); }
		public static void SetFloat(string key, float value) { Remove(key); Data.floats[key] = value; Save(); }
		public static void SetString(string key, string value) { Remove(key); Data.strings[key] = value; Save(); }
		public static int GetInt(string key, int defaultValue = 0) { return Data.ints.TryGetValue(key, out var v) ? v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { return Data.floats.TryGetValue(key, out var v) ? v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Data.strings.TryGetValue(key, out var v) ? v : defaultValue; }
		public static bool HasKey(string key) { return Data.ints.ContainsKey(key) || Data.floats.ContainsKey(key) || Data.strings.ContainsKey(key); }
		public static void DeleteKey(string key) { Remove(key); Save(); }

		public static void DeleteAll()
		{
			store = new Store();
			Save();
		}

		/// <summary>Reads the file again, as a new run of the program would.</summary>
		internal static void Reload() { store = null; }
	}

	public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }

	public static class Handheld
	{
		/// <summary>No movie is played here.</summary>
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
		{
			Debug.Log("[Handheld] movie " + path);
			return true;
		}
	}

	public struct LayerMask
	{
		static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

		public int value;

		/// <summary>Unity's built-in layers, then any other name gets the next free layer.</summary>
		public static int NameToLayer(string layerName)
		{
			// A name not yet known is added and gets the next free index, so every unknown name
			// becomes a valid layer, unlike Unity, which returns -1 for a layer not defined in the
			// project.
			if (!names.Contains(layerName)) names.Add(layerName);
			return names.IndexOf(layerName);
		}
	}

	/// <summary>Immediate-mode GUI: what is drawn is recorded in Host.Gui; a Button is pressed when the
	/// host's click of this frame (Host.Click) falls inside it.</summary>
	public static class GUI
	{
		public static Color color { get; set; } = Color.white;
		public static bool enabled { get; set; } = true;

		internal static void BeginFrame() { Host.Gui.Clear(); }

		public static void Box(Rect position, string text) { Host.Gui.Add("Box " + text); }
		public static void Label(Rect position, string text) { Host.Gui.Add("Label " + text); }

		/// <summary>
		/// GUI.enabled is not checked here, so a button can still be pressed while it is false,
		/// unlike Unity, where disabled controls ignore clicks.
		/// </summary>
		public static bool Button(Rect position, string text)
		{
			Host.Gui.Add("Button " + text);
			if (Host.click.HasValue && position.Contains(Host.click.Value))
			{
				Host.click = null;
				return true;
			}
			return false;
		}

	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public abstract class PropertyAttribute : Attribute { }

	public sealed class TooltipAttribute : PropertyAttribute
	{
		public readonly string tooltip;
		public TooltipAttribute(string tooltip) { this.tooltip = tooltip; }
	}

	public sealed class RangeAttribute : PropertyAttribute
	{
		public readonly float min, max;
		public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// The types given are dropped in this stub, unlike Unity, whose attribute keeps them in
		/// public fields.
		/// </summary>
		public RequireComponent(Type type) { }
		public RequireComponent(Type type, Type type2) { }
		public RequireComponent(Type type, Type type2, Type type3) { }
	}

	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public sealed class ContextMenu : Attribute
	{
		public ContextMenu(string itemName) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class CreateAssetMenuAttribute : Attribute
	{
		public string fileName { get; set; }
		public string menuName { get; set; }
		public int order { get; set; }
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
}

namespace UnityEngine.EventSystems
{
	/// <summary>
	/// This class is empty here, so unlike Unity's EventSystem it sends no input events to
	/// anything.
	/// </summary>
	public class EventSystem : UnityEngine.Behaviour { }
}

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}

namespace UnityEngine.Serialization
{
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public sealed class FormerlySerializedAsAttribute : Attribute
	{
		public FormerlySerializedAsAttribute(string oldName) { }
	}
}
