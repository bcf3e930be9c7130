// Stand-in for the Unity engine (not Unity itself): the player loop. It sends the messages
// (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnPostRender, OnGUI, OnDisable,
// OnDestroy, OnApplicationQuit) the way Unity does, runs coroutines and Invoke, and destroys
// objects at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	static class Engine
	{
		static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Invocation> invocations = new List<Invocation>();
		static readonly List<KeyValuePair<Object, float>> timedDestroys = new List<KeyValuePair<Object, float>>();
		static readonly List<Object> pendingDestroys = new List<Object>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static readonly Stack<bool> building = new Stack<bool>();
		static float fixedAccumulator;
		internal static bool inEndOfFrame, quitRequested;

		internal static bool BuildingAssets { get { return building.Count > 0 && building.Peek(); } }

		sealed class Scope : IDisposable
		{
			public void Dispose() { building.Pop(); }
		}

		internal static IDisposable Building(bool assets)
		{
			building.Push(assets);
			return new Scope();
		}

		internal static void Register(GameObject go)
		{
			if (!go.isAsset) scene.Add(go);
		}

		internal static IEnumerable<T> SceneObjects<T>() where T : Object
		{
			foreach (var go in scene.ToArray())
			{
				if (go.destroyed) continue;
				if (go is T t) yield return t;
				foreach (var c in go.components.ToArray())
					if (c is T tc && !c.destroyed) yield return tc;
			}
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			return SceneObjects<MonoBehaviour>().Where(IsLive).ToArray();
		}

		static bool IsLive(Behaviour b) { return !b.destroyed && b.awake && b.enabledField && b.gameObject.IsLive; }

		// ---- messages ----

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.AssemblyQualifiedName + ":" + name;
			if (methods.TryGetValue(key, out var found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == 0);
			methods[key] = found;
			return found;
		}

		internal static void SendMessage(object target, string name)
		{
			MethodInfo method = FindMethod(target.GetType(), name);
			if (method == null) return;
			try
			{
				object result = method.Invoke(target, null);
				if (result is IEnumerator routine && target is MonoBehaviour mb && name == "Start")
					StartCoroutine(mb, routine);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException, target as Object);
			}
		}

		internal static void Wake(Component component)
		{
			if (!(component is Behaviour b)) return;
			if (!b.awake)
			{
				b.awake = true;
				SendMessage(b, "Awake");
			}
			Enable(b);
		}

		internal static void Enable(Behaviour b)
		{
			if (b.awake && !b.destroyed && b.enabledField && !b.onEnableSent && b.gameObject.IsLive)
			{
				b.onEnableSent = true;
				SendMessage(b, "OnEnable");
			}
		}

		internal static void Disable(Behaviour b)
		{
			if (!b.onEnableSent) return;
			b.onEnableSent = false;
			SendMessage(b, "OnDisable");
		}

		internal static void Activate(GameObject root)
		{
			foreach (var go in root.Tree(false).ToArray())
				foreach (var c in go.components.ToArray())
					if (go.IsLive && !c.destroyed) Wake(c);
		}

		internal static void Deactivate(GameObject root)
		{
			foreach (var go in root.Tree(false).ToArray())
				foreach (var c in go.components.ToArray())
				{
					if (c is Behaviour b) Disable(b);
					if (c is MonoBehaviour mb) StopCoroutines(mb, co => true);
				}
		}

		// ---- destruction ----

		internal static void Destroy(Object obj, float t)
		{
			if (obj == null) return;
			if (t > 0) timedDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
			else if (!pendingDestroys.Contains(obj)) pendingDestroys.Add(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject go)
			{
				if (go.activeInHierarchy) Deactivate(go);
				foreach (var g in go.Tree(true).Reverse().ToArray())
				{
					foreach (var c in g.components.ToArray()) Dispose(c);
					g.destroyed = true;
					scene.Remove(g);
				}
				go.transform.parent?.children.Remove(go.transform);
			}
			else if (obj is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted.");
			}
			else if (obj is Component c)
			{
				if (c is Behaviour b) Disable(b);
				Dispose(c);
				c.gameObject.components.Remove(c);
			}
			else
			{
				SendMessage(obj, "OnDisable");
				SendMessage(obj, "OnDestroy");
				obj.destroyed = true;
			}
		}

		static void Dispose(Component c)
		{
			if (c.destroyed) return;
			if (c is Behaviour b && b.awake) SendMessage(b, "OnDestroy");
			if (c is MonoBehaviour mb)
			{
				StopCoroutines(mb, co => true);
				CancelInvoke(mb, null);
			}
			c.destroyed = true;
		}

		// ---- coroutines and Invoke ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var coroutine = new Coroutine(owner, routine);
			coroutines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> match)
		{
			foreach (var c in coroutines.ToArray())
				if (ReferenceEquals(c.owner, owner) && match(c))
				{
					c.Finish();
					coroutines.Remove(c);
				}
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (var c in coroutines.ToArray())
			{
				if (c.done || c.owner.destroyed) { coroutines.Remove(c); continue; }
				if (c.IsReady(endOfFrame)) c.Step();
				if (c.done) coroutines.Remove(c);
			}
		}

		sealed class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float time, repeat;
		}

		internal static void Invoke(MonoBehaviour target, string method, float time, float repeat)
		{
			invocations.Add(new Invocation { target = target, method = method, time = Time.time + time, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour target, string method)
		{
			invocations.RemoveAll(i => ReferenceEquals(i.target, target) && (method == null || i.method == method));
		}

		static void RunInvocations()
		{
			foreach (var i in invocations.OrderBy(i => i.time).ToArray())
			{
				if (i.time > Time.time || !invocations.Contains(i)) continue;
				if (i.repeat > 0) i.time += i.repeat; else invocations.Remove(i);
				if (!i.target.destroyed) SendMessage(i.target, i.method);
			}
		}

		// ---- the frame ----

		internal static void Frame(float deltaTime)
		{
			Time.Advance(deltaTime);
			Input.BeginFrame();

			foreach (var b in Live())
				if (!b.started)
				{
					b.started = true;
					SendMessage(b, "Start");
				}

			fixedAccumulator += Time.deltaTime;
			while (fixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0)
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				Each("FixedUpdate");
			}
			Each("Update");
			RunInvocations();
			foreach (var pair in timedDestroys.ToArray())
				if (pair.Value <= Time.time)
				{
					timedDestroys.Remove(pair);
					Destroy(pair.Key, 0);
				}
			RunCoroutines(false);
			Each("LateUpdate");
			foreach (var b in Live())
				if (b.GetComponent<Camera>() != null && IsLive(b)) SendMessage(b, "OnPostRender");
			// Coroutines waiting on WaitForEndOfFrame resume here, before OnGUI; Unity resumes
			// them after OnGUI has run.
			inEndOfFrame = true;
			RunCoroutines(true);
			inEndOfFrame = false;
			GUI.BeginFrame();
			Each("OnGUI");
			Host.click = null;
			// Objects destroyed during the frame are torn down here, after LateUpdate,
			// OnPostRender and OnGUI; Unity destroys them after the Update loop and before
			// rendering.
			while (pendingDestroys.Count > 0)
			{
				var obj = pendingDestroys[0];
				pendingDestroys.RemoveAt(0);
				DestroyNow(obj);
			}
			Input.EndFrame();
			if (quitRequested)
			{
				quitRequested = false;
				Quit();
			}
		}

		static void Each(string message)
		{
			foreach (var b in Live())
				if (b.started && IsLive(b)) SendMessage(b, message);
		}

		internal static void Quit()
		{
			foreach (var b in SceneObjects<MonoBehaviour>().Where(b => !b.destroyed && b.awake).ToArray())
				SendMessage(b, "OnApplicationQuit");
			Application.HasQuit = true;
		}

		internal static void Reset()
		{
			foreach (var go in scene.ToArray())
				if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
			scene.Clear();
			coroutines.Clear();
			invocations.Clear();
			timedDestroys.Clear();
			pendingDestroys.Clear();
			fixedAccumulator = 0;
			quitRequested = false;
		}
	}

	public class YieldInstruction
	{
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly string methodName;
		readonly IEnumerator routine;
		object wait;
		float resumeAt;
		int yieldFrame;
		bool yieldedAtEndOfFrame;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
			string typeName = routine.GetType().Name;
			methodName = typeName.StartsWith("<") ? typeName.Substring(1, typeName.IndexOf('>') - 1) : typeName;
		}

		internal bool Runs(IEnumerator other) { return ReferenceEquals(routine, other); }

		internal void Finish()
		{
			done = true;
			if (wait is Coroutine inner && !inner.done) Engine.StopCoroutines(owner, c => c == inner);
		}

		internal bool IsReady(bool endOfFrame)
		{
			if (wait is WaitForEndOfFrame)
				return endOfFrame && (yieldFrame < Time.frameCount || !yieldedAtEndOfFrame);
			if (endOfFrame) return false;
			if (wait is WaitForSeconds) return Time.time >= resumeAt;
			if (wait is Coroutine inner) return inner.done;
			if (wait is CustomYieldInstruction custom) return !custom.keepWaiting;
			if (wait is AsyncOperation operation) return operation.isDone;
			return yieldFrame < Time.frameCount;
		}

		internal void Step()
		{
			try
			{
				if (!routine.MoveNext())
				{
					done = true;
					return;
				}
			}
			catch (Exception e)
			{
				done = true;
				Debug.LogException(e, owner);
				return;
			}
			wait = routine.Current;
			yieldFrame = Time.frameCount;
			yieldedAtEndOfFrame = Engine.inEndOfFrame;
			if (wait is WaitForSeconds seconds) resumeAt = Time.time + seconds.seconds;
			if (wait is IEnumerator nested && !(wait is CustomYieldInstruction)) wait = Engine.StartCoroutine(owner, nested);
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		/// <summary>
		/// Every operation reports done at once, so a coroutine that yields one resumes at its next
		/// check; Unity's operations can take several frames, with progress below 1 meanwhile.
		/// </summary>
		public virtual bool isDone { get { return true; } }
		public float progress { get { return isDone ? 1 : 0; } }
	}
}
