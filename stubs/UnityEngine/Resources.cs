// Stand-in for the Unity engine (not Unity itself): Resources, which loads the game's resources
// folder and what the host registers, and WWW, a real HTTP GET.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text.Json;
using System.Threading.Tasks;
using UnityEngine.Audio;

namespace UnityEngine
{
	/// <summary>Loads, by path without extension, from the Resources folder beside the program
	/// (Host.ResourcesPath): .asset is a ScriptableObject (a JSON object of its serialized fields),
	/// .txt a TextAsset, .mixer an AudioMixer (JSON of exposed parameters), .mat a Material, .prefab a
	/// blank GameObject. Objects the host registers (Host.Resource, Host.Prefab) come first. Each
	/// path is loaded once; an unknown path gives null.</summary>
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (!registered.TryGetValue(path, out Object found) && !loaded.TryGetValue(path, out found))
			{
				found = LoadFile(path, systemTypeInstance);
				if (found != null) loaded[path] = found;
			}
			return found != null && systemTypeInstance.IsInstanceOfType(found) ? found : null;
		}

		public static T[] FindObjectsOfTypeAll<T>() where T : Object
		{
			return registered.Values.Concat(loaded.Values).OfType<T>().Concat(Object.FindObjectsOfType<T>()).Distinct().ToArray();
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			GC.Collect();
			return new AsyncOperation();
		}

		internal static void Clear()
		{
			registered.Clear();
			loaded.Clear();
		}

		static Object LoadFile(string path, Type type)
		{
			string folder = Host.ResourcesPath;
			string file = Directory.Exists(folder)
				? Directory.GetFiles(folder, "*", SearchOption.AllDirectories).FirstOrDefault(f =>
					Path.ChangeExtension(Path.GetRelativePath(folder, f), null).Replace('\\', '/') == path)
				: null;
			if (file == null) return null;
			string text = File.ReadAllText(file);
			string name = Path.GetFileNameWithoutExtension(file);
			switch (Path.GetExtension(file))
			{
				case ".txt":
				case ".csv":
				case ".json":
					return new TextAsset(text) { name = name };
				case ".mat":
					return new Material { name = name };
				case ".mixer":
					var mixer = new AudioMixer { name = name };
					foreach (var p in JsonDocument.Parse(text).RootElement.EnumerateObject()) mixer.SetFloat(p.Name, p.Value.GetSingle());
					return mixer;
				case ".prefab":
					using (Engine.Building(true)) return new GameObject(name);
				case ".asset":
					if (!typeof(ScriptableObject).IsAssignableFrom(type))
						type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null);
					if (type == null) return null;
					var asset = ScriptableObject.CreateInstance(type);
					asset.name = name;
					foreach (var p in JsonDocument.Parse(text).RootElement.EnumerateObject())
					{
						FieldInfo field = Host.FindField(type, p.Name);
						if (field != null) field.SetValue(asset, p.Value.Deserialize(field.FieldType));
					}
					return asset;
			}
			return null;
		}
	}

	/// <summary>A real HTTP GET through HttpClient (which honours the http_proxy variable). Yielding it
	/// from a coroutine waits until it is done; on failure text is empty and error says why.</summary>
	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<string> request;

		public WWW(string url)
		{
			this.url = url;
			request = client.GetStringAsync(url);
		}

		public string url { get; private set; }
		public bool isDone { get { return request.IsCompleted; } }
		public override bool keepWaiting { get { return !isDone; } }
		public string text { get { return request.IsCompletedSuccessfully ? request.Result : ""; } }
		public string error { get { return request.IsFaulted ? request.Exception.GetBaseException().Message : null; } }

		public static string EscapeURL(string s) { return Uri.EscapeDataString(s).Replace("%20", "+"); }

		public void Dispose() { }
	}
}
