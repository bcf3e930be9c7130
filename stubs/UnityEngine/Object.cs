// Stand-in for the Unity engine (not Unity itself): Object with Unity's "fake null",
// Instantiate, Destroy and DontDestroyOnLoad; ScriptableObject.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		readonly int id = ++nextId;
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public int GetInstanceID() { return id; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
		public override int GetHashCode() { return id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object obj, float t = 0f) { Engine.Destroy(obj, t); }
		/// <summary>
		/// The allowDestroyingAssets argument is ignored in this stub, whereas Unity refuses to
		/// destroy an asset unless it is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets = false) { Engine.DestroyNow(obj); }
		/// <summary>
		/// This does nothing in this stub, unlike Unity, which keeps the target alive when a new
		/// scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { }

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (var o in Engine.SceneObjects<T>()) return o;
			return null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object { return new List<T>(Engine.SceneObjects<T>()).ToArray(); }

		public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, null, null); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Cloner.Clone(original, parent, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Cloner.Clone(original, null, position, rotation); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Cloner.Clone(original, parent, position, rotation); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, null, position, rotation); }
	}

	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type)
		{
			var so = (ScriptableObject)Activator.CreateInstance(type, true);
			Cloner.InitializeFields(so);
			Engine.SendMessage(so, "Awake");
			Engine.SendMessage(so, "OnEnable");
			return so;
		}

		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
	}

	/// <summary>Copies objects the way Instantiate does: a whole hierarchy with its serialized fields,
	/// references inside the original hierarchy pointing at their clones.</summary>
	static class Cloner
	{
		public static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			if (original is ScriptableObject so)
			{
				var copy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
				CopyFields(so, copy, new Dictionary<object, object>());
				copy.name = so.name + "(Clone)";
				return copy;
			}
			GameObject sourceRoot = original is Component c ? c.gameObject : (GameObject)original;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject clone;
			using (Engine.Building(false))
				clone = CloneTree(sourceRoot, map);
			foreach (var pair in map)
				if (pair.Key is Component from && !(from is Transform))
					CopyFields(from, pair.Value, map);
			clone.name = sourceRoot.name + "(Clone)";
			Transform t = clone.transform;
			if (parent != null) t.SetParent(parent, false);
			if (position.HasValue) t.position = position.Value;
			if (rotation.HasValue) t.rotation = rotation.Value;
			Engine.Activate(clone);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
		{
			var go = new GameObject(source.name);
			go.SetActiveSilently(source.activeSelf);
			go.tag = source.tag;
			go.layer = source.layer;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (Component comp in source.components)
			{
				if (comp is Transform) continue;
				var copy = go.AttachSilently(comp.GetType());
				if (comp is Behaviour b) ((Behaviour)copy).enabledField = b.enabledField;
				map[comp] = copy;
			}
			foreach (Transform child in source.transform)
				CloneTree(child.gameObject, map).transform.SetParent(go.transform, false);
			return go;
		}

		/// <summary>As Unity's serializer does for a new component or asset: null serialized strings,
		/// arrays, lists and serializable classes start empty.</summary>
		internal static void InitializeFields(object target)
		{
			for (Type type = target.GetType(); type != null && type.Assembly != typeof(Object).Assembly; type = type.BaseType)
				foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!IsSerialized(field) || field.GetValue(target) != null) continue;
					Type t = field.FieldType;
					if (t == typeof(string)) field.SetValue(target, "");
					else if (t.IsArray) field.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
					else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) field.SetValue(target, Activator.CreateInstance(t));
					else if (!typeof(Object).IsAssignableFrom(t) && t.IsClass && t.IsDefined(typeof(SerializableAttribute)) && t.GetConstructor(Type.EmptyTypes) != null)
						field.SetValue(target, Activator.CreateInstance(t));
				}
		}

		/// <summary>Scripts' serialized fields; the whole state of the engine's own components.</summary>
		internal static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (Type type = from.GetType(); type != typeof(Object) && type != typeof(Component) && type != typeof(Behaviour); type = type.BaseType)
			{
				bool builtIn = type.Assembly == typeof(Object).Assembly;
				foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!builtIn && !IsSerialized(field)) continue;
					field.SetValue(to, Remap(field.GetValue(from), map, 0));
				}
			}
		}

		static bool IsSerialized(FieldInfo field)
		{
			if (field.IsInitOnly || typeof(Delegate).IsAssignableFrom(field.FieldType)) return false;
			if (field.IsDefined(typeof(NonSerializedAttribute))) return false;
			return field.IsPublic || field.IsDefined(typeof(SerializeField));
		}

		static object Remap(object value, Dictionary<object, object> map, int depth)
		{
			if (value == null || value is string || value.GetType().IsValueType) return value;
			if (map.TryGetValue(value, out var mapped)) return mapped;
			if (value is Object || depth > 8) return value;
			if (value is Array array)
			{
				var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map, depth + 1), i);
				return copy;
			}
			Type type = value.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(type);
				foreach (var item in (IList)value) list.Add(Remap(item, map, depth + 1));
				return list;
			}
			if (type.IsDefined(typeof(SerializableAttribute)) && type.GetConstructor(Type.EmptyTypes) != null)
			{
				var copy = Activator.CreateInstance(type);
				foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (IsSerialized(field)) field.SetValue(copy, Remap(field.GetValue(value), map, depth + 1));
				return copy;
			}
			return value;
		}
	}
}
