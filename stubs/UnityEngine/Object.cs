// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform), which can't be had here. It renders and simulates nothing: it keeps the
// objects, their hierarchy and their state, and runs the behaviours' messages as the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string _name = "";
		internal bool destroyed;

		public virtual string name { get { return _name; } set { _name = value; } }

		// The engine's rule: a destroyed object reads as false and equals null.
		public static implicit operator bool (Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator == (Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object o) { return o is Object x ? this == x : (o == null && !this); }
		public override int GetHashCode () { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString () { return name + " (" + GetType().Name + ")"; }

		internal Object CloneShallow () { return (Object)MemberwiseClone(); }
		internal virtual void OnCloned () {}

		public static void Destroy (Object obj)
		{
			if (!obj) return;
			// Here destruction takes effect at once, children first, so the object already reads
			// as null on the next line. Unity waits to destroy it until the current frame's update
			// loop has finished.
			if (obj is GameObject go) go.DestroyTree();
			else if (obj is Component c) c.DestroyComponent();
			else obj.destroyed = true;
		}

		/// <summary>
		/// This stub's body is empty. In Unity the call keeps the object alive when a new scene
		/// loads.
		/// </summary>
		public static void DontDestroyOnLoad (Object obj) {}

		/// <summary>A copy of the original's GameObject with its components and children, placed where
		/// the original is; references inside the copied tree point at the copies. Returns the copy's
		/// counterpart of what was passed.</summary>
		public static Object Instantiate (Object original)
		{
			GameObject source = original is GameObject g ? g : ((Component)original).gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = source.CloneTree(map);
			foreach (object o in map.Values)
				if (o is Component c && !(o is Transform)) Engine.Remap(c, map);
			copy.transform.localPosition = source.transform.position;
			copy.transform.localRotation = source.transform.rotation;
			copy.transform.localScale = source.transform.localScale;
			copy.isPrefab = false;
			copy.AwakeTree();
			return (Object)map[original];
		}

		public static Object FindObjectOfType (Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		/// <summary>Live components of the type on active scene objects; the array is of that type.</summary>
		public static Object[] FindObjectsOfType (Type type)
		{
			var found = new List<Object>();
			foreach (GameObject go in GameObject.all.ToArray())
				if (go && go.active && go.inScene)
					foreach (Component c in go.components)
						if (type.IsInstanceOfType(c)) found.Add(c);
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
			return (Object[])result;
		}
	}

	public sealed class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		bool _active = true;
		public int layer;
		public string tag = "Untagged";
		/// <summary>Stand-in flag: an asset (prefab) that is not in the scene; it gets no messages and
		/// is not found, but Instantiate makes a scene copy of it.</summary>
		public bool isPrefab;

		public GameObject () : this("New Game Object") {}
		public GameObject (string name)
		{
			this.name = name;
			all.Add(this);
			AddComponent<Transform>();
		}

		public Transform transform { get { return (Transform)components[0]; } }

		internal bool inScene
		{
			get
			{
				Transform t = transform;
				while (t.parent) t = t.parent;
				return !t.gameObject.isPrefab;
			}
		}

		public bool active
		{
			get { return _active; }
			set
			{
				// Turning an object off calls no OnDisable here, while Unity calls OnDisable on
				// its behaviours when it is deactivated.
				bool wake = value && !_active;
				_active = value;
				// Made active again: Awake for behaviours that have had none, OnEnable for all.
				if (wake) AwakeTree(false);
			}
		}

		public void SetActiveRecursively (bool state)
		{
			active = state;
			foreach (Transform child in transform) child.gameObject.SetActiveRecursively(state);
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent (Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(req.type) == null) AddComponent(req.type == typeof(Collider) ? typeof(BoxCollider) : req.type);
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			// The engine runs Awake at once on an active scene object.
			if (c is MonoBehaviour mb && _active && inScene) mb.Wake();
			return c;
		}

		public T GetComponent<T> () where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponent (Type type)
		{
			foreach (Component c in components) if (c && type.IsInstanceOfType(c)) return c;
			return null;
		}

		/// <summary>
		/// Here a message that nothing receives is dropped without a word. Unity's SendMessage
		/// reports an error by default when no receiver takes it.
		/// </summary>
		public void SendMessage (string methodName, object value)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && c) Engine.Call(c, methodName, value);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		internal void DestroyTree ()
		{
			Transform t = transform;
			foreach (Transform child in t) child.gameObject.DestroyTree();
			foreach (Component c in components.ToArray()) if (c != t) c.DestroyComponent();
			if (t.parent) t.parent.children.Remove(t);
			t.destroyed = true;
			destroyed = true;
			all.Remove(this);
		}

		internal GameObject CloneTree (Dictionary<object, object> map)
		{
			var copy = (GameObject)CloneShallow();
			map[this] = copy;
			copy.components = new List<Component>();
			all.Add(copy);
			foreach (Component c in components)
			{
				var cc = (Component)c.CloneShallow();
				cc.gameObject = copy;
				cc.OnCloned();
				copy.components.Add(cc);
				map[c] = cc;
			}
			copy.transform.children = new List<Transform>();
			copy.transform.parentTransform = null;
			foreach (Transform child in transform.children)
			{
				GameObject childCopy = child.gameObject.CloneTree(map);
				childCopy.transform.parentTransform = copy.transform;
				copy.transform.children.Add(childCopy.transform);
			}
			return copy;
		}

		internal void AwakeTree (bool recurse = true)
		{
			if (!_active || !inScene) return;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb && c) mb.Wake();
			if (recurse) foreach (Transform child in transform) child.gameObject.AwakeTree();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }
		public Renderer renderer { get { return gameObject.renderer; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Collider collider { get { return gameObject.collider; } }
		public Camera camera { get { return gameObject.camera; } }
		public Light light { get { return gameObject.light; } }
		public Animation animation { get { return gameObject.animation; } }
		public GUIText guiText { get { return gameObject.guiText; } }
		public ParticleEmitter particleEmitter { get { return gameObject.particleEmitter; } }

		internal void DestroyComponent ()
		{
			if (destroyed) return;
			// Only OnDestroy is called here. Unity calls OnDisable first on an enabled behaviour.
			if (this is MonoBehaviour && ((MonoBehaviour)this).awoken) Engine.Call(this, "OnDestroy", Engine.NoArg);
			destroyed = true;
			gameObject.components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal List<Coroutine> routines = new List<Coroutine>();

		internal override void OnCloned ()
		{
			awoken = started = false;
			routines = new List<Coroutine>();
		}

		internal void Wake ()
		{
			if (!awoken)
			{
				awoken = true;
				Engine.Call(this, "Awake", Engine.NoArg);
			}
			if (!destroyed && enabled) Engine.Call(this, "OnEnable", Engine.NoArg);
		}

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			var co = new Coroutine { routine = routine };
			routines.Add(co);
			co.Step();
			return co;
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// <summary>Setting the parent keeps the world position and rotation, as the engine does.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				Vector3 s = lossyScale;
				if (parentTransform) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value) value.children.Add(this);
				position = p;
				rotation = r;
				Vector3 ps = value ? value.lossyScale : Vector3.one;
				localScale = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
			}
		}

		public Vector3 position
		{
			get { return parent ? parent.TransformPoint(localPosition) : localPosition; }
			set { localPosition = parent ? parent.InverseTransformPoint(value) : value; }
		}

		public Quaternion rotation
		{
			get { return parent ? parent.rotation * localRotation : localRotation; }
			set { localRotation = parent ? Quaternion.Inverse(parent.rotation) * value : value; }
		}

		public Vector3 lossyScale
		{
			get { return parent ? Vector3.Scale(parent.lossyScale, localScale) : localScale; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Transform GetChild (int index) { return children[index]; }

		public Vector3 TransformPoint (Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

		public Vector3 InverseTransformPoint (Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(rotation) * (p - position);
			Vector3 s = lossyScale;
			return new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
		}

		public IEnumerator GetEnumerator () { return children.ToArray().GetEnumerator(); }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent (Type type) { this.type = type; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute {}

	public class YieldInstruction {}

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class Coroutine : YieldInstruction
	{
		internal IEnumerator routine;
		internal float resumeAt;
		internal int steppedFrame;
		internal bool done;

		internal void Step ()
		{
			// A coroutine goes on at a later frame than the one it yielded in, as the engine's do.
			steppedFrame = Engine.frameCount;
			if (!routine.MoveNext()) { done = true; return; }
			// Any other yielded value, a Coroutine included, resumes on the next frame here. Unity
			// waits until a yielded Coroutine has finished.
			resumeAt = routine.Current is WaitForSeconds w ? Time.time + w.seconds : Time.time;
		}
	}

	/// <summary>The engine's part that the stand-in plays: it runs frames and calls the messages.</summary>
	public static class Engine
	{
		internal static readonly object NoArg = new object();
		/// <summary>Seconds of one frame, before Time.timeScale.</summary>
		public static float frameTime = 0.02f;
		internal static int frameCount;

		/// <summary>Runs one frame: Start once before a behaviour's first update, FixedUpdate, Update,
		/// the coroutines, LateUpdate, OnGUI; Time advances first.</summary>
		public static void Frame ()
		{
			frameCount++;
			Time.deltaTime = frameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.fixedTime += Time.deltaTime;
			MonoBehaviour[] live = Live();
			foreach (MonoBehaviour b in live)
				if (Runs(b) && !b.started)
				{
					b.started = true;
					object r = Call(b, "Start", NoArg);
					if (r is IEnumerator routine) b.StartCoroutine(routine);
				}
			// Each behaviour gets one FixedUpdate per frame here, whatever the frame time. Unity
			// runs FixedUpdate on its own fixed step, so it may run zero or several times in one
			// frame.
			foreach (string message in new[] { "FixedUpdate", "Update", null, "LateUpdate", "OnGUI" })
				foreach (MonoBehaviour b in live)
				{
					if (!Runs(b) || !b.started) continue;
					if (message != null) { Call(b, message, NoArg); continue; }
					foreach (Coroutine co in b.routines.ToArray())
						if (!co.done && co.steppedFrame < frameCount && Time.time >= co.resumeAt && Runs(b)) co.Step();
					b.routines.RemoveAll(co => co.done);
				}
		}

		/// <summary>Runs frames for that many seconds of game time.</summary>
		public static void RunFor (float seconds)
		{
			float end = Time.time + seconds;
			while (Time.time < end - 1e-4f) Frame();
		}

		/// <summary>Forgets the scene, the prefs and the clock: a fresh start of the program.</summary>
		public static void Reset ()
		{
			foreach (GameObject go in GameObject.all.ToArray()) if (go && !go.transform.parent) go.DestroyTree();
			GameObject.all.Clear();
			PlayerPrefs.DeleteAll();
			Time.time = Time.fixedTime = 0;
			Time.timeScale = 1;
		}

		static bool Runs (MonoBehaviour b) { return b && b.enabled && b.gameObject.active && b.awoken; }

		static MonoBehaviour[] Live ()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in GameObject.all.ToArray())
				if (go && go.inScene)
					foreach (Component c in go.components) if (c is MonoBehaviour mb) list.Add(mb);
			return list.ToArray();
		}

		/// <summary>Calls a message by name, as the engine does: any access, no parameter or one.</summary>
		internal static object Call (object target, string method, object arg)
		{
			for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != method) continue;
					int n = m.GetParameters().Length;
					if (n == 0) return m.Invoke(target, null);
					if (n == 1 && arg != NoArg) return m.Invoke(target, new[] { arg });
				}
			return null;
		}

		/// <summary>After Instantiate: a copied component's references into the copied tree point at the
		/// copies, and its arrays are its own.</summary>
		internal static void Remap (Component c, Dictionary<object, object> map)
		{
			for (Type t = c.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					if (v is Array a)
					{
						var copy = (Array)a.Clone();
						for (int i = 0; i < copy.Length; i++)
							if (copy.GetValue(i) is Object o && map.TryGetValue(o, out object mapped)) copy.SetValue(mapped, i);
						f.SetValue(c, copy);
					}
					else if (v is Object o && map.TryGetValue(o, out object mapped)) f.SetValue(c, mapped);
				}
		}
	}
}
