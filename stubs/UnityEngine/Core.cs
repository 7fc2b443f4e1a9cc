// Stand-in for the Unity engine (UnityEngine): objects, components, transforms, the frame loop and scene
// loading. Plain: nothing is drawn. The host (example/) registers scene builders and calls Engine.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		[NonSerialized] internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static Object Alive(Object o) { return ReferenceEquals(o, null) || o.destroyed ? null : o; }
		public static bool operator ==(Object a, Object b) { return ReferenceEquals(Alive(a), Alive(b)); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original) { return Engine.Copy(original, null); }
		/// <summary>
		/// The rotation is ignored in this stub, unlike Unity, which applies it to the copy.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Copy(original, position); }
		/// <summary>
		/// Destroyed objects get no OnDisable or OnDestroy call in this stub, unlike Unity, which
		/// calls both when the object goes at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj) { Engine.doomed.Add(obj); }

		/// <summary>
		/// This stub marks the root of target's hierarchy as kept even when target is a child,
		/// unlike Unity, which keeps only root GameObjects and warns for a child.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? ((Component)target).gameObject;
			while (go.transform.parent != null) go = go.transform.parent.gameObject;
			go.keep = true;
		}

		public static T FindObjectOfType<T>() where T : Object { return Engine.All<T>().FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object { return Engine.All<T>().ToArray(); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keep;
		internal bool active = true;
		public int layer;
		public Transform transform { get; private set; }

		public GameObject(string name = "New Game Object", params Type[] components)
		{
			this.name = name;
			transform = (Transform)Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Activating an object here runs only Awake on components not yet awakened. OnEnable and
		/// OnDisable are never called, unlike in Unity.
		/// </summary>
		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			if (activeInHierarchy && !Engine.building) Engine.AwakeTree(this);
		}

		public T AddComponent<T>() where T : Component { return (T)Attach((T)Activator.CreateInstance(typeof(T), true)); }

		internal Component Attach(Component c)
		{
			c.go = this;
			components.Add(c);
			c.OnAttached();
			if (c is MonoBehaviour && activeInHierarchy && !Engine.building) Engine.Awake((MonoBehaviour)c);
			return c;
		}

		public T GetComponent<T>() { return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault(); }

		/// <summary>
		/// The name is matched whole in this stub, while Unity reads a name containing '/' as a
		/// path down the hierarchy.
		/// </summary>
		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name); }

		/// <summary>Calls the named method, public or not, on each component that has it.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			// With no receiver this stub does nothing, unlike Unity, whose default options log an
			// error.
			foreach (var c in components.ToList()) Engine.Call(c, methodName, value == null ? new object[0] : new[] { value });
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		internal virtual void OnAttached() { }
		internal virtual void OnCopied() { }
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awakened, started;

		public void Invoke(string methodName, float time) { Engine.invokes.Add(Tuple.Create(this, methodName, Time.time + time)); }
		public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.Item1 == this && i.Item2 == methodName); }
	}

	public class Transform : Component, IEnumerable
	{
		[NonSerialized] Transform parentTransform;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); } }

		/// <summary>World position: the parent's world position plus the parent's scale times localPosition.</summary>
		public Vector3 position
		{
			// Rotation is ignored here, unlike Unity, whose world position also turns
			// localPosition by the parents' rotation.
			get { return parentTransform == null ? localPosition : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPosition); }
			set
			{
				if (parentTransform == null) { localPosition = value; return; }
				Vector3 d = value - parentTransform.position, s = parentTransform.lossyScale;
				localPosition = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
			}
		}

		/// <summary>Setting the parent keeps the world position.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = world;
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		[Obsolete("FindChild has been deprecated. Use Find instead")]
		public Transform FindChild(string name) { return children.FirstOrDefault(c => c.name == name); }

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	public class RectTransform : Transform
	{
		public Vector2 anchorMin, anchorMax, sizeDelta;
		/// <summary>
		/// This stub takes the pivot as centred and ignores anchors, unlike Unity, whose rect
		/// depends on the pivot and, for size, on the anchors.
		/// </summary>
		public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }
	}

	/// <summary>The host's side of the engine: scene builders, the frame loop, key presses and a reset.</summary>
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>>();
		internal static readonly List<Object> doomed = new List<Object>();
		internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		internal static bool building;
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly Dictionary<int, string> sceneNames = new Dictionary<int, string>();
		static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
		static Tuple<string, bool> pendingLoad;

		/// <summary>True once Application.Quit was called.</summary>
		public static bool quit;

		public static void RegisterScene(string name, int buildIndex, Action build)
		{
			builders[name] = build;
			sceneNames[buildIndex] = name;
		}

		/// <summary>Back to a fresh state: no objects, empty PlayerPrefs, time at zero. Builders stay.</summary>
		public static void Reset()
		{
			foreach (var go in objects.ToList()) Kill(go);
			invokes.Clear();
			doomed.Clear();
			pressed.Clear();
			pendingLoad = null;
			quit = false;
			PlayerPrefs.UseFile(null);
			Time.time = Time.fixedTime = Time.deltaTime = 0;
			Time.timeScale = 1;
			AudioListener.volume = 1;
			Application.platform = RuntimePlatform.Android;
			Random.InitState(0);
			Physics2D.touching.Clear();
		}

		/// <summary>Loads the scene of this build index at once, then runs one frame.</summary>
		public static void Boot(int buildIndex)
		{
			LoadNow(sceneNames[buildIndex], false);
			Frame();
		}

		public static void Press(KeyCode key) { pressed.Add(key); }

		public static void Frame()
		{
			Time.deltaTime = Time.timeScale / 60f;
			Time.time += Time.deltaTime;
			Time.fixedTime += Time.deltaTime;
			StartPending();
			if (Time.timeScale > 0) {
				Each("FixedUpdate");
				Physics2D.Step(Time.deltaTime);
			}
			Each("Update");
			foreach (var due in invokes.Where(i => i.Item3 <= Time.time).OrderBy(i => i.Item3).ToList()) {
				if (!invokes.Remove(due) || due.Item1 == null) continue;
				Call(due.Item1, due.Item2, new object[0]);
			}
			foreach (var obj in doomed.ToList()) {
				if (obj is GameObject) Kill((GameObject)obj);
				else obj.destroyed = true;
			}
			doomed.Clear();
			if (pendingLoad != null) {
				var load = pendingLoad;
				pendingLoad = null;
				LoadNow(load.Item1, load.Item2);
				StartPending();
			}
			pressed.Clear();
		}

		/// <summary>Sends a message to every MonoBehaviour on an active object.</summary>
		public static void Broadcast(string message, params object[] args)
		{
			foreach (var mb in All<MonoBehaviour>().ToList()) Call(mb, message, args);
		}

		internal static void Load(string name, bool additive) { pendingLoad = Tuple.Create(name, additive); }
		internal static void Load(int buildIndex, bool additive) { Load(sceneNames[buildIndex], additive); }

		static void LoadNow(string name, bool additive)
		{
			if (!additive) {
				foreach (var go in objects.Where(g => g.transform.parent == null && !g.keep).ToList()) Kill(go);
			}
			int before = objects.Count;
			building = true;
			try {
				builders[name]();
			} finally {
				building = false;
			}
			Console.WriteLine("scene: " + name);
			foreach (var go in objects.Skip(before).ToList()) {
				if (go.activeInHierarchy) {
					foreach (var mb in go.components.OfType<MonoBehaviour>().ToList()) Awake(mb);
				}
			}
			Broadcast("OnLevelWasLoaded", sceneNames.First(p => p.Value == name).Key);
		}

		internal static IEnumerable<T> All<T>()
		{
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.Where(c => !c.destroyed).OfType<T>());
		}

		static void Each(string message)
		{
			foreach (var mb in All<MonoBehaviour>().Where(m => m.started).ToList()) {
				if (!mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, message, new object[0]);
			}
		}

		static void StartPending()
		{
			List<MonoBehaviour> pending;
			while ((pending = All<MonoBehaviour>().Where(m => m.awakened && !m.started).ToList()).Count > 0) {
				foreach (var mb in pending) {
					if (mb.started || !mb.gameObject.activeInHierarchy) continue;
					mb.started = true;
					Call(mb, "Start", new object[0]);
				}
			}
		}

		internal static void Awake(MonoBehaviour mb)
		{
			if (mb.awakened) return;
			mb.awakened = true;
			Call(mb, "Awake", new object[0]);
		}

		internal static void AwakeTree(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (var mb in go.components.OfType<MonoBehaviour>().ToList()) Awake(mb);
			foreach (var child in go.transform.children.ToList()) AwakeTree(child.gameObject);
		}

		/// <summary>Calls a method by name, public or not, declared on the component's type or a base type.</summary>
		internal static void Call(Component target, string name, object[] args)
		{
			var key = Tuple.Create(target.GetType(), name);
			MethodInfo method;
			if (!methods.TryGetValue(key, out method)) {
				for (var t = target.GetType(); t != null && method == null; t = t.BaseType) {
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
				}
				methods[key] = method;
			}
			if (method == null || target.destroyed) return;
			try {
				method.Invoke(target, method.GetParameters().Length == args.Length ? args : new object[0]);
			} catch (TargetInvocationException e) {
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		static void Kill(GameObject go)
		{
			foreach (var child in go.transform.children.ToList()) Kill(child.gameObject);
			go.destroyed = true;
			foreach (var c in go.components) c.destroyed = true;
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			objects.Remove(go);
			invokes.RemoveAll(i => i.Item1.gameObject == go);
		}

		/// <summary>Instantiate: copies the whole tree, each component field by field, references inside the tree
		/// pointing at the copies; the copy is active and awake at once.</summary>
		internal static Object Copy(Object original, Vector3? position)
		{
			var root = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			var copy = CopyTree(root, null, map);
			copy.name = root.name + "(Clone)";
			copy.transform.localPosition = position ?? root.transform.position;
			foreach (var pair in map) {
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			}
			copy.active = true;
			if (!building) AwakeTree(copy);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var t = source.transform;
			var copy = new GameObject(source.name, t.GetType()) { layer = source.layer, active = false };
			map[source] = copy;
			map[t] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.localPosition = t.localPosition;
			copy.transform.localScale = t.localScale;
			foreach (var c in source.components.Where(c => !(c is Transform))) {
				map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType(), true));
			}
			foreach (var child in t.children) CopyTree(child.gameObject, copy.transform, map);
			copy.active = source.active;
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (var type = from.GetType(); type != typeof(Component); type = type.BaseType) {
				foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (!f.IsDefined(typeof(NonSerializedAttribute), false)) f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
			to.OnCopied();
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object mapped;
			if (value is Object && map.TryGetValue((Object)value, out mapped)) return mapped;
			var array = value as Array;
			if (array == null || !typeof(Object).IsAssignableFrom(array.GetType().GetElementType())) return value;
			var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
			for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
			return copy;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	/// <summary>Loads take effect at the end of the frame.</summary>
	public static class SceneManager
	{
		/// <summary>
		/// In this stub, an unregistered name throws KeyNotFoundException at the end of the frame,
		/// unlike Unity, which logs an error that the scene cannot be loaded.
		/// </summary>
		public static void LoadScene(string sceneName) { Engine.Load(sceneName, false); }
		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) { Engine.Load(sceneBuildIndex, mode == LoadSceneMode.Additive); }
	}
}
