// Stand-in for the engine's runtime, written for this project (not an engine API): it keeps the scene's
// objects, adds the components asked for, sends the scripts' messages, steps coroutines, copies objects and
// applies Destroy and scene loads. EngineHost (EngineHost.cs) drives it.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		internal static readonly Stopwatch clock = Stopwatch.StartNew();
		internal static int frame;
		internal static string scene = "", nextScene;
		internal static readonly HashSet<string> lacking = new HashSet<string>();

		static readonly Dictionary<string, Type> named = new Dictionary<string, Type>();
		static readonly HashSet<Assembly> scanned = new HashSet<Assembly>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		static readonly Type[] parts = { typeof(Renderer), typeof(Animator), typeof(Animation), typeof(AudioSource),
			typeof(ParticleSystem), typeof(TextMesh), typeof(Collider2D) };

		internal static GameObject Find(string name) { return objects.Find(g => !g.destroyed && g.name == name); }

		internal static void Check(Object o)
		{
			if (o.destroyed) throw new MissingReferenceException("The " + o.GetType().Name + " has been destroyed but is still used.");
		}

		/// <summary>The first component that is a t; else one is added: the project class named like the
		/// object when it is a t, else t itself (Renderer: SpriteRenderer, Collider2D: BoxCollider2D).</summary>
		internal static Component GetComponent(GameObject g, Type t)
		{
			Check(g);
			Component found = g.components.Find(c => t.IsInstanceOfType(c) && !c.destroyed);
			if ((object)found != null || t == null) return found;
			Type kind = ProjectType(g.name.Replace("(Clone)", "").Trim());
			if (kind == null || kind.IsAbstract || !t.IsAssignableFrom(kind))
				kind = t == typeof(Renderer) ? typeof(SpriteRenderer) : t == typeof(Collider2D) ? typeof(BoxCollider2D) : t;
			return kind.IsAbstract || !typeof(Component).IsAssignableFrom(kind) ? null : Add(g, kind);
		}

		internal static Component Add(GameObject g, Type kind)
		{
			Component c = (Component)Activator.CreateInstance(kind, true);
			c.go = g;
			g.components.Add(c);
			Wake(c);
			return c;
		}

		static void Wake(Component c)
		{
			Send(c, "Awake");
			c.awake = true;
			if (c is Behaviour b && b.enabled) Send(c, "OnEnable");
		}

		internal static List<Component> Own(GameObject g, Type t) { return g.components.FindAll(c => t.IsInstanceOfType(c) && !c.destroyed); }

		static void Collect(GameObject g, Type t, List<Component> into)
		{
			into.AddRange(Own(g, t));
			foreach (Transform child in g.tr.children) Collect(child.go, t, into);
		}

		/// <summary>What exists in the object and below it; an engine part none of them has is added first.</summary>
		internal static List<Component> AllInChildren(GameObject g, Type t)
		{
			List<Component> all = new List<Component>();
			Collect(g, t, all);
			if (all.Count == 0 && parts.Any(p => p.IsAssignableFrom(t))) all.Add(GetComponent(g, t));
			return all;
		}

		internal static Component InChildren(GameObject g, Type t) { return AllInChildren(g, t).FirstOrDefault(); }

		/// <summary>An engine type of that name, else a project class.</summary>
		internal static Type TypeNamed(string name) { return typeof(Component).Assembly.GetType("UnityEngine." + name) ?? ProjectType(name); }

		/// <summary>The class of that name in the global namespace of a loaded assembly that uses this one.</summary>
		internal static Type ProjectType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (!scanned.Add(a) || (a != typeof(Engine).Assembly && !a.GetReferencedAssemblies().Any(n => n.Name == typeof(Engine).Assembly.GetName().Name)))
					continue;
				Type[] types;
				try { types = a.GetTypes(); }
				catch (ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
				foreach (Type t in types)
					if (t.Namespace == null && !t.IsNested && !t.IsGenericType && typeof(Component).IsAssignableFrom(t)) named[t.Name] = t;
			}
			return named.TryGetValue(name, out Type r) ? r : null;
		}

		/// <summary>Calls the most derived declaration of a message (public or not) if the script has one.</summary>
		internal static bool Send(Component c, string message)
		{
			Type type = c.GetType();
			if (!messages.TryGetValue((type, message), out MethodInfo m))
			{
				for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
					m = t.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				messages[(type, message)] = m;
			}
			if (m == null) return false;
			try { m.Invoke(c, null); }
			catch (TargetInvocationException e) { Report(e.InnerException, c + "." + message); }
			return true;
		}

		/// <summary>A script's exception is logged and the frame goes on, as in the engine.</summary>
		internal static void Report(Exception e, string where)
		{
			EngineHost.Errors.Add(e);
			Console.Error.WriteLine("Exception in " + where + ": " + e);
		}

		/// <summary>Steps a coroutine as far as it can go this frame.</summary>
		internal static void Step(Coroutine c)
		{
			while (!c.done)
			{
				if (c.owner.destroyed || c.owner.go.destroyed) { c.done = true; return; }
				if (frame < c.resumeFrame || Time.time < c.resumeTime || (c.waitOn != null && !c.waitOn.done)) return;
				c.waitOn = null;
				System.Collections.IEnumerator top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Report(e, c.owner + " coroutine"); c.done = true; return; }
				if (!more)
				{
					c.stack.Pop();
					c.done = c.stack.Count == 0;
					continue;
				}
				object y = top.Current;
				if (y is System.Collections.IEnumerator nested) c.stack.Push(nested);
				else if (y is Coroutine other) c.waitOn = other;
				else if (y is AsyncOperation) continue;
				else
				{
					c.resumeFrame = frame + 1;
					if (y is WaitForSeconds w) c.resumeTime = Time.time + w.seconds;
				}
			}
		}

		internal static void Destroy(Object obj, float t)
		{
			if ((object)obj != null) doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		internal static void Kill(Object obj)
		{
			if (obj.destroyed || obj is Transform) return;
			if (obj is GameObject g)
			{
				foreach (Transform child in g.tr.children.ToArray()) Kill(child.go);
				foreach (Component c in g.components.ToArray()) Retire(c);
				objects.Remove(g);
				if ((object)g.tr.up != null) g.tr.up.children.Remove(g.tr);
			}
			else if (obj is Component c)
			{
				Retire(c);
				c.go.components.Remove(c);
			}
			obj.destroyed = true;
		}

		static void Retire(Component c)
		{
			if (c.destroyed) return;
			if (c.awake && c is Behaviour b && b.enabled) Send(c, "OnDisable");
			if (c.awake) Send(c, "OnDestroy");
			c.destroyed = true;
		}

		/// <summary>One frame: Start where due, FixedUpdate and Update on enabled behaviours, coroutines,
		/// then this frame's Destroy calls and scene load.</summary>
		internal static void Frame()
		{
			frame++;
			Time.time = (float)clock.Elapsed.TotalSeconds;
			Input.NextFrame();
			for (int pass = 0; pass < 10; pass++)
			{
				List<MonoBehaviour> due = Behaviours().FindAll(b => !b.started && b.enabled);
				if (due.Count == 0) break;
				foreach (MonoBehaviour b in due)
					if (!b.destroyed && !b.started) { b.started = true; Send(b, "Start"); }
			}
			foreach (string message in new[] { "FixedUpdate", "Update" })
				foreach (MonoBehaviour b in Behaviours())
					if (b.started && b.enabled && !b.destroyed) Send(b, message);
			foreach (Coroutine c in routines.ToArray()) Step(c);
			routines.RemoveAll(c => c.done);
			List<KeyValuePair<Object, float>> now = doomed.FindAll(d => d.Value <= Time.time);
			doomed.RemoveAll(d => d.Value <= Time.time);
			foreach (KeyValuePair<Object, float> d in now) Kill(d.Key);
			if (nextScene != null) LoadScene(nextScene);
			Input.EndFrame();
		}

		static List<MonoBehaviour> Behaviours()
		{
			return objects.ToArray().SelectMany(g => g.components.ToArray()).OfType<MonoBehaviour>().ToList();
		}

		/// <summary>Destroys every scene object, makes name the active scene and tells the host.</summary>
		internal static void LoadScene(string name)
		{
			foreach (GameObject g in objects.ToArray()) Kill(g);
			routines.Clear();
			doomed.Clear();
			scene = name;
			nextScene = null;
			lacking.Clear();
			EngineHost.SceneLoaded?.Invoke(name);
		}

		/// <summary>Copies the object and its children with their components' field values; references to
		/// parts of the original point at the copy's parts. Copies get Awake now and Start next frame.</summary>
		internal static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(source, map);
			copy.name = source.name + "(Clone)";
			copy.tr.localPosition = source.tr.position;
			copy.tr.localRotation = source.tr.rotation;
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
			foreach (Object o in map.Values.ToList())
				if (o is Component c && !(c is Transform)) Wake(c);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.tr.localPosition = source.tr.localPosition;
			copy.tr.localRotation = source.tr.localRotation;
			copy.tr.localScale = source.tr.localScale;
			map[source] = copy;
			map[source.tr] = copy.tr;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = copy;
				copy.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in source.tr.children)
			{
				GameObject cc = CopyTree(child.go, map);
				cc.tr.up = copy.tr;
				copy.tr.children.Add(cc.tr);
			}
			return copy;
		}

		/// <summary>Engine components keep all their state; scripts keep their public fields, as the
		/// engine's serialisation does (delegates and unserialisable classes keep their initial value).</summary>
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					bool engine = t.Assembly == typeof(Engine).Assembly;
					if (!engine && (!f.IsPublic || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType))) continue;
					if (!engine && f.FieldType.IsClass && f.FieldType != typeof(string) && !typeof(Object).IsAssignableFrom(f.FieldType)
						&& !f.FieldType.IsArray && !typeof(System.Collections.IList).IsAssignableFrom(f.FieldType) && !f.FieldType.IsDefined(typeof(SerializableAttribute), false)) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			switch (v)
			{
				case Object o: return map.TryGetValue(o, out Object m) ? m : o;
				case Array a:
					Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
					return na;
				case System.Collections.IList l:
					System.Collections.IList nl = (System.Collections.IList)Activator.CreateInstance(l.GetType());
					foreach (object e in l) nl.Add(CopyValue(e, map));
					return nl;
				case System.Collections.IDictionary d:
					System.Collections.IDictionary nd = (System.Collections.IDictionary)Activator.CreateInstance(d.GetType());
					foreach (System.Collections.DictionaryEntry e in d) nd[e.Key] = e.Value;
					return nd;
				case string _: return v;
			}
			return v == null || v.GetType().IsValueType ? v : typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
		}

		internal static Bounds UnitBounds(Transform t)
		{
			Vector3 s = t.lossyScale;
			return new Bounds(t.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), 0));
		}

		/// <summary>Forgets every object, coroutine, asset and pending call; the clock starts again.</summary>
		internal static void Reset()
		{
			foreach (GameObject g in objects) { g.destroyed = true; g.components.ForEach(c => c.destroyed = true); }
			objects.Clear();
			routines.Clear();
			doomed.Clear();
			assets.Clear();
			frame = 0;
			scene = "";
			nextScene = null;
			lacking.Clear();
			clock.Restart();
			Time.time = 0;
			Input.Clear();
		}
	}
}
