// Stand-in for the engine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour, Transform),
// written for this project from the calls in src/. The scene they live in is kept by Engine (Runtime.cs).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object compares equal to null, as the engine's do.
		static bool Dead(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object x, Object y) { return Dead(x) || Dead(y) ? Dead(x) && Dead(y) : ReferenceEquals(x, y); }
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>"name (Type)", e.g. "Stave_2 (UnityEngine.GameObject)"; scripts parse it.</summary>
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		/// <summary>Takes effect at the end of the frame (or t seconds later).</summary>
		public static void Destroy(Object obj) { Engine.Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) { Engine.Destroy(obj, t); }

		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Instantiate(original); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			T copy = Instantiate(original);
			Transform t = copy is GameObject g ? g.tr : ((Component)(Object)copy).go.tr;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal readonly Transform tr;

		internal GameObject(string name)
		{
			this.name = name;
			tr = new Transform { go = this };
			components.Add(tr);
			Engine.objects.Add(this);
		}

		/// <summary>The live object of that name; when the scene has none, a blank one is made, but for
		/// the names the scene lacks (EngineHost.Lacking): null, as the engine's Find gives.</summary>
		public static GameObject Find(string name) { return Engine.Find(name) ?? (Engine.lacking.Contains(name) ? null : new GameObject(name)); }

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { Engine.Check(this); return tr; } }
		public T GetComponent<T>() { return (T)(object)Engine.GetComponent(this, typeof(T)); }
		public Component GetComponent(string type) { return Engine.GetComponent(this, Engine.TypeNamed(type)); }
		public T GetComponentInChildren<T>() { return (T)(object)Engine.InChildren(this, typeof(T)); }
		public Component GetComponentInChildren(Type type) { return Engine.InChildren(this, type); }
		public T[] GetComponentsInChildren<T>() { return Engine.AllInChildren(this, typeof(T)).ConvertAll(c => (T)(object)c).ToArray(); }
	}

	public class Component : Object
	{
		internal GameObject go;
		internal bool awake, started;

		public override string name { get { return go.name; } set { go.name = value; } }
		public GameObject gameObject { get { Engine.Check(this); return go; } }
		public Transform transform { get { Engine.Check(this); return go.tr; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public Component GetComponentInChildren(Type type) { return gameObject.GetComponentInChildren(type); }
		public T[] GetComponents<T>() { return Engine.Own(gameObject, typeof(T)).ConvertAll(c => (T)(object)c).ToArray(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		bool on = true;

		/// <summary>Only enabled behaviours get Start and Update; a change sends OnEnable / OnDisable.</summary>
		public bool enabled
		{
			get { return on; }
			set
			{
				if (on == value) return;
				on = value;
				if (awake && !destroyed) Engine.Send(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Runs the routine to its first yield now; the frames step it on (see Engine.Step).</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = this };
			c.stack.Push(routine);
			Engine.Step(c);
			if (!c.done) Engine.routines.Add(c);
			return c;
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform up;
		internal readonly List<Transform> children = new List<Transform>();
		Quaternion localRot = Quaternion.identity;

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

		/// <summary>An all-zero quaternion (new Quaternion()) counts as no rotation.</summary>
		public Quaternion localRotation
		{
			get { return localRot; }
			set { localRot = value.x == 0 && value.y == 0 && value.z == 0 && value.w == 0 ? Quaternion.identity : value; }
		}
		public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

		/// <summary>Re-parenting keeps the world position, rotation and scale.</summary>
		public Transform parent
		{
			get { return up; }
			set
			{
				Vector3 pos = position, s = lossyScale;
				Quaternion rot = rotation;
				if ((object)up != null) up.children.Remove(this);
				up = value;
				if ((object)up != null) up.children.Add(this);
				position = pos;
				rotation = rot;
				Vector3 ps = (object)up == null ? new Vector3(1, 1, 1) : up.lossyScale;
				localScale = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
			}
		}

		public Vector3 position
		{
			get { return (object)up == null ? localPosition : up.TransformPoint(localPosition); }
			set { localPosition = (object)up == null ? value : up.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return (object)up == null ? localRot : up.rotation * localRot; }
			set { localRotation = (object)up == null ? value : Inverse(up.rotation) * value; }
		}

		internal Vector3 lossyScale
		{
			get
			{
				Vector3 s = localScale, p = (object)up == null ? new Vector3(1, 1, 1) : up.lossyScale;
				return new Vector3(s.x * p.x, s.y * p.y, s.z * p.z);
			}
		}

		internal Vector3 TransformPoint(Vector3 v)
		{
			Vector3 s = lossyScale;
			return position + rotation * new Vector3(v.x * s.x, v.y * s.y, v.z * s.z);
		}

		public Vector3 InverseTransformPoint(Vector3 v)
		{
			Vector3 d = Inverse(rotation) * (v - position), s = lossyScale;
			return new Vector3(Div(d.x, s.x), Div(d.y, s.y), Div(d.z, s.z));
		}

		public void Rotate(Vector3 eulers) { localRotation = localRot * Quaternion.Euler(eulers); }
		public void Rotate(Vector3 axis, float angle) { localRotation = localRot * Quaternion.AngleAxis(angle, axis); }

		/// <summary>The child of that name; when there is none, a blank child is made.</summary>
		public Transform Find(string n)
		{
			Transform t = children.Find(c => c.go.name == n);
			if ((object)t != null) return t;
			t = new GameObject(n).tr;
			t.up = this;
			children.Add(t);
			return t;
		}

		public Transform GetChild(int index) { return children[index]; }
		public int childCount { get { return children.Count; } }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }
		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }
	}
}
