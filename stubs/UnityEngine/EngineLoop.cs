// Stand-in for the Unity player loop. The host and the tests step frames through it: each frame
// starts the scripts that have not started yet (in creation order), calls Update, resumes
// coroutines, runs iTween's tweens, calls OnGUI, then carries out the frame's Destroy calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal float resumeAt;
		internal Coroutine waitFor;
		internal bool done;
		internal int frame;
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class EngineLoop
	{
		static List<GameObject> objects = new List<GameObject>();
		static List<Object> toDestroy = new List<Object>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static event Action Tick;
		internal static event Action Cleared;

		public static int FrameCount { get; private set; }
		/// <summary>Exceptions thrown by scripts; as in Unity they are logged and the frame goes on.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();

		public static void Reset()
		{
			objects = new List<GameObject>();
			toDestroy = new List<Object>();
			coroutines = new List<Coroutine>();
			Errors.Clear();
			FrameCount = 0;
			Time.time = 0;
			Input.ClearTouch();
			Application.quitRequested = false;
			Application.openedURLs.Clear();
			PlayerPrefs.Reload();
			Cleared?.Invoke();
		}

		internal static void Register(GameObject go) { objects.Add(go); }

		public static IEnumerable<GameObject> Roots
		{
			get
			{
				foreach (GameObject go in SceneObjects())
					if (go.transform.parent == null) yield return go;
			}
		}

		internal static IEnumerable<GameObject> SceneObjects()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && !go.prefab) yield return go;
		}

		public static void MakePrefab(GameObject go)
		{
			go.prefab = true;
			foreach (Transform c in go.transform.children) MakePrefab(c.gameObject);
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			foreach (GameObject go in SceneObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour && !c.destroyed) yield return (MonoBehaviour)c;
		}

		/// <summary>
		/// Each frame calls Update and OnGUI but never FixedUpdate or LateUpdate, which Unity also
		/// calls every frame.
		/// </summary>
		public static void Step(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			FrameCount++;
			StartPending();
			foreach (MonoBehaviour b in Live())
				if (b.started && b.enabled) Call(b, "Update", null);
			RunCoroutines();
			Tick?.Invoke();
			foreach (MonoBehaviour b in Live())
				if (b.started && b.enabled) Call(b, "OnGUI", null);
			DestroyPending();
			// What this frame made starts before the player can touch it.
			StartPending();
			Input.EndFrame();
		}

		static void StartPending()
		{
			bool any = true;
			while (any)
			{
				any = false;
				foreach (MonoBehaviour b in Live())
					if (!b.started && b.enabled && !b.destroyed)
					{
						b.started = true;
						any = true;
						Call(b, "Start", null);
					}
			}
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			MethodInfo m;
			if (methods.TryGetValue((type, name), out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length <= 1) { m = mi; break; }
			methods[(type, name)] = m;
			return m;
		}

		/// <summary>Calls a message method by name (private ones too); returns false when the object has none.</summary>
		internal static bool Call(Component target, string name, object value)
		{
			MethodInfo m = FindMethod(target.GetType(), name);
			if (m == null) return false;
			try
			{
				object result = m.Invoke(target, m.GetParameters().Length == 0 ? null : new object[] { value });
				if (result is IEnumerator && target is MonoBehaviour) StartCoroutine((MonoBehaviour)target, (IEnumerator)result);
			}
			catch (TargetInvocationException e)
			{
				Errors.Add(e.InnerException);
				Debug.LogError(target.GetType().Name + "." + name + ": " + e.InnerException);
			}
			return true;
		}

		/// <summary>
		/// Only OnEnable is sent here. Unity calls Awake first when a component is added or
		/// instantiated, but this stub never calls Awake.
		/// </summary>
		internal static void Added(Component c)
		{
			if (c is MonoBehaviour && !c.gameObject.prefab && c.gameObject.activeInHierarchy) Call(c, "OnEnable", null);
		}

		/// <summary>
		/// OnEnable and OnDisable reach every script on the object, whether or not its enabled flag
		/// is set. Unity sends them only to enabled behaviours.
		/// </summary>
		internal static void ActiveChanged(GameObject go, bool enabled)
		{
			if (go.prefab) return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour) Call(c, enabled ? "OnEnable" : "OnDisable", null);
			foreach (Transform t in go.transform.children.ToArray())
				if (t.gameObject.activeSelf_) ActiveChanged(t.gameObject, enabled);
		}

		internal static void Destroy(Object obj)
		{
			if (obj != null) toDestroy.Add(obj);
		}

		/// <summary>
		/// No OnDestroy is ever called, and a removed component gets no OnDisable. Unity calls both
		/// when it destroys an object or a component.
		/// </summary>
		static void DestroyPending()
		{
			List<Object> list = toDestroy;
			toDestroy = new List<Object>();
			foreach (Object obj in list)
			{
				if (obj.destroyed) continue;
				GameObject go = obj as GameObject;
				if (go == null)
				{
					Component c = (Component)obj;
					c.destroyed = true;
					c.gameObject.components.Remove(c);
					continue;
				}
				if (go.activeInHierarchy) ActiveChanged(go, false);
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				MarkDestroyed(go);
			}
			objects.RemoveAll(g => g.destroyed);
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform t in go.transform.children) MarkDestroyed(t.gameObject);
		}

		// ---- Instantiate -------------------------------------------------------------------

		internal static GameObject Clone(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(original, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields((Component)pair.Key, (Component)pair.Value, map);
			clone.transform.position = original.transform.position;
			clone.transform.rotation = original.transform.rotation;
			clone.transform.localScale = original.transform.localScale;
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Value is Component) Added((Component)pair.Value);
			return clone;
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject dst = new GameObject(src.name);
			dst.activeSelf_ = src.activeSelf_;
			map[src] = dst;
			map[src.transform] = dst.transform;
			if (parent != null)
			{
				dst.transform.localPosition = src.transform.localPosition;
				dst.transform.localRotation = src.transform.localRotation;
				dst.transform.localScale = src.transform.localScale;
				parent.children.Add(dst.transform);
				typeof(Transform).GetField("_parent", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(dst.transform, parent);
			}
			foreach (Component c in src.components)
				if (!(c is Transform) && !c.destroyed)
				{
					Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
					dst.Attach(copy);
					map[c] = copy;
				}
			foreach (Transform t in src.transform.children)
				if (!t.destroyed) CloneTree(t.gameObject, dst.transform, map);
			return dst;
		}

		// Copies what Unity serializes: every field of the engine's own components, and the public
		// or [SerializeField] fields of a script whose type Unity can serialize.
		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(EngineLoop).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute))) continue;
					if (!engine && !(f.IsPublic || f.IsDefined(typeof(SerializeField))) ) continue;
					if (!engine && !Serializable(f.FieldType)) continue;
					f.SetValue(dst, Remap(f.GetValue(src), map));
				}
			}
		}

		static bool Serializable(Type t)
		{
			if (t.IsArray) return Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| (t.IsValueType && t.Namespace == "UnityEngine") || t.IsDefined(typeof(SerializableAttribute), false);
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (!ReferenceEquals(o, null)) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			Array a = value as Array;
			if (a != null)
			{
				Array copy = (Array)a.Clone();
				if (a.Rank == 1) for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
				return copy;
			}
			IList list = value as IList;
			if (list != null && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}

		// ---- Coroutines ---------------------------------------------------------------------

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner };
			co.stack.Push(routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
				if (co.frame == FrameCount || Time.time < co.resumeAt || (co.waitFor != null && !co.waitFor.done)) continue;
				Advance(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		static void Advance(Coroutine co)
		{
			co.waitFor = null;
			co.frame = FrameCount;
			while (co.stack.Count > 0)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e)
				{
					Errors.Add(e);
					Debug.LogError(co.owner.GetType().Name + " coroutine: " + e);
					co.done = true;
					return;
				}
				if (!more) { co.stack.Pop(); continue; }
				object y = top.Current;
				if (y is WaitForSeconds) { co.resumeAt = Time.time + ((WaitForSeconds)y).seconds; return; }
				if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
				if (y is Coroutine) { co.waitFor = (Coroutine)y; return; }
				return;
			}
			co.done = true;
		}
	}
}
