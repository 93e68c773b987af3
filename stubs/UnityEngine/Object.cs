// Stand-in for UnityEngine's object model: Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour. A plain scene graph with Unity's rules: destroyed objects compare == null,
// Instantiate copies a whole hierarchy with its components' serialized fields, Destroy waits for
// the end of the frame, messages are sent by method name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public class Object
	{
		internal bool destroyed;
		string _name = "";
		public virtual string name { get { return _name; } set { _name = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : (o == null && IsNull(this)); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name; }

		public static void Destroy(Object obj) { EngineLoop.Destroy(obj); }

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in EngineLoop.SceneObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		public static Object Instantiate(Object original)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = original as GameObject ?? ((Component)original).gameObject;
			GameObject clone = EngineLoop.Clone(go);
			clone.name = go.name + "(Clone)";
			return original is GameObject ? clone : clone.GetComponent(original.GetType());
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf_ = true;
		internal bool prefab;
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			EngineLoop.Register(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelf_; } }
		public bool activeInHierarchy
		{
			get { return activeSelf_ && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (activeSelf_ == value) return;
			bool was = activeInHierarchy;
			activeSelf_ = value;
			if (was != activeInHierarchy) EngineLoop.ActiveChanged(this, !was);
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			EngineLoop.Added(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }
		public Component[] GetComponents(Type type) { return components.FindAll(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray(); }

		/// <summary>
		/// Unity's GameObject.Find treats a name containing '/' as a path through the hierarchy.
		/// This stub only matches the whole name against each active object's own name, so a path
		/// finds nothing unless an object is named exactly that.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in EngineLoop.SceneObjects())
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) EngineLoop.Call(c, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) { return EngineLoop.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = EngineLoop.FindMethod(GetType(), methodName);
			return StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { null }));
		}
	}

	public class Transform : Component
	{
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				bool was = gameObject.activeInHierarchy;
				if (_parent != null) _parent.children.Remove(this);
				_parent = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
				localScale = Divide(s, value == null ? Vector3.one : value.lossyScale);
				if (was != gameObject.activeInHierarchy) EngineLoop.ActiveChanged(gameObject, !was);
			}
		}

		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }
		static Vector3 Divide(Vector3 a, Vector3 b) { return new Vector3(Div(a.x, b.x), Div(a.y, b.y), Div(a.z, b.z)); }

		public Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }
		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}
		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p) { return Divide(Quaternion.Inverse(rotation) * (p - position), lossyScale); }

		public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }

		public int childCount { get { return children.Count; } }
		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException here, where Unity
		/// throws a UnityException saying the child is out of bounds.
		/// </summary>
		public Transform GetChild(int index) { return children[index]; }

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform found = null;
				foreach (Transform c in t.children)
					if (c.name == part && !c.destroyed) { found = c; break; }
				if (found == null) return null;
				t = found;
			}
			return t;
		}

		public void DetachChildren()
		{
			foreach (Transform c in children.ToArray()) c.parent = null;
		}
	}
}
