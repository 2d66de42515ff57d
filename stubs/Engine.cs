// Stand-in for the Unity player's runtime: the scene, the frame loop, coroutines, level loading,
// Time, Input, Debug's console and Resources. Engine itself, AsPrefab, Application.RegisterLevel
// and the Input setters are stand-in only: they let a program play the player's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	/// <summary>Stand-in only: runs frames as Unity's player does, and resets the world.</summary>
	public static class Engine
	{
		internal static readonly List<Transform> roots = new List<Transform>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		internal static readonly Dictionary<int, Action> levels = new Dictionary<int, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static int frameCount;

		/// <summary>
		/// One frame: a pending level load moves on, then Start for each behaviour not yet started,
		/// FixedUpdate, Update, the coroutines whose yield is done, and the Destroy'ed objects go.
		/// </summary>
		public static void Frame()
		{
			frameCount++;
			Time.time = frameCount * Time.deltaTime;
			if (loads.Count > 0) loads[0].Advance();
			CallAll("Start", false);
			CallAll("FixedUpdate", true);
			CallAll("Update", true);
			foreach (Coroutine co in coroutines.ToArray())
				if (co.owner.destroyed) coroutines.Remove(co);
				else if (co.steppedFrame != frameCount && co.Ready) Step(co);
			foreach (Object obj in pendingDestroy.ToArray())
				if (!obj.destroyed) Object.DestroyImmediate(obj);
			pendingDestroy.Clear();
			Input.Clear();
		}

		/// <summary>Destroys everything and sets time, input and levels back.</summary>
		public static void Reset()
		{
			foreach (Transform root in roots.ToArray()) Object.DestroyImmediate(root.gameObject);
			pendingDestroy.Clear();
			coroutines.Clear();
			loads.Clear();
			levels.Clear();
			frameCount = 0;
			Time.time = 0;
			Input.Clear();
		}

		static void CallAll(string method, bool started)
		{
			foreach (GameObject go in ActiveObjects())
				foreach (Component c in go.components.ToArray())
				{
					if (c.destroyed || c.started != started || !go.activeInHierarchy || c is Behaviour b && !b.enabled) continue;
					c.started = true;
					Call(c, method);
				}
		}

		static void Call(Component c, string name)
		{
			MethodInfo method = FindMethod(c.GetType(), name);
			if (method == null) return;
			try { Invoke(method, c, null); }
			catch (Exception e) { LogException(e); }
		}

		internal static void Awake(Component c)
		{
			if (c.awoken) return;
			c.awoken = true;
			Call(c, "Awake");
		}

		internal static void AwakeTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) Awake(c);
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) AwakeTree(child.gameObject);
		}

		/// <summary>The active objects of the scene, parents before their children; inactiveToo adds the others.</summary>
		public static List<GameObject> ActiveObjects(bool inactiveToo = false)
		{
			var list = new List<GameObject>();
			foreach (Transform root in roots.ToArray()) Collect(root, list, inactiveToo);
			return list;
		}

		static void Collect(Transform t, List<GameObject> list, bool inactiveToo)
		{
			if (!t.gameObject.activeSelf && !inactiveToo) return;
			list.Add(t.gameObject);
			foreach (Transform child in t.children) Collect(child, list, inactiveToo);
		}

		internal static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
		}

		internal static GameObject Copy(GameObject original)
		{
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(original, null, map);
			copy.name = original.name + "(Clone)";
			foreach (Object made in map.Values)
				if (made is Component c && !(c is Transform)) Remap(c, map);
			if (copy.activeInHierarchy) AwakeTree(copy);
			return copy;
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
			map[source] = copy;
			map[source.transform] = copy.transform;
			if (parent == null)
			{
				copy.transform.position = source.transform.position;
				copy.transform.rotation = source.transform.rotation;
				copy.transform.localScale = source.transform.lossyScale;
			}
			else
			{
				copy.transform.parent = parent;
				copy.transform.localPosition = source.transform.localPosition;
				copy.transform.localRotation = source.transform.localRotation;
				copy.transform.localScale = source.transform.localScale;
			}
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component k = c.Copy();
				k.gameObject = copy;
				k.awoken = k.started = false;
				k.OnCopied();
				copy.components.Add(k);
				map[c] = k;
			}
			foreach (Transform child in source.transform.children) CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		/// <summary>Fields that point into the original hierarchy point into the copy, as in Unity.</summary>
		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
		}

		/// <summary>An instance method by name, public or private, on the type or a base type.</summary>
		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name);
			return methods[(type, name)] = found;
		}

		/// <summary>Invokes the method and throws what it threw, not the reflection wrapper.</summary>
		internal static object Invoke(MethodInfo method, object target, object[] args)
		{
			try { return method.Invoke(target, args); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
		}

		/// <summary>Prints an exception as Unity's console does: its type and message.</summary>
		internal static void LogException(Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message); }

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine(owner, routine);
			Step(co);
			if (!co.finished) coroutines.Add(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			co.steppedFrame = frameCount;
			try { co.Step(); }
			catch (Exception e) { LogException(e); co.finished = true; }
			if (co.finished) coroutines.Remove(co);
		}
	}

	public sealed class Coroutine
	{
		internal readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		object waitingFor;
		float resumeAt;
		internal int steppedFrame;
		internal bool finished;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push(routine);
		}

		internal bool Ready
		{
			get
			{
				if (waitingFor is WaitForSeconds) return Time.time + 1e-4f >= resumeAt;
				if (waitingFor is AsyncOperation op) return op.isDone;
				return true;
			}
		}

		/// <summary>Runs up to the next yield; a yielded IEnumerator runs nested first.</summary>
		internal void Step()
		{
			while (stack.Count > 0)
			{
				IEnumerator top = stack.Peek();
				if (!top.MoveNext()) { stack.Pop(); continue; }
				if (top.Current is IEnumerator nested) { stack.Push(nested); continue; }
				waitingFor = top.Current;
				if (waitingFor is WaitForSeconds wait) resumeAt = Time.time + wait.seconds;
				return;
			}
			finished = true;
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation
	{
		internal int level;

		public float progress { get; private set; }
		public bool isDone { get; private set; }

		/// <summary>
		/// Progress rises a quarter a frame; then the roots not kept go, the level is built, and
		/// progress is exactly 1.
		/// </summary>
		internal void Advance()
		{
			if (progress < 0.75f) { progress += 0.25f; return; }
			Engine.loads.Remove(this);
			foreach (Transform root in Engine.roots.ToArray())
				if (!root.gameObject.kept) Object.DestroyImmediate(root.gameObject);
			if (Engine.levels.TryGetValue(level, out Action build)) build();
			else Debug.LogError("Level " + level + " couldn't be loaded because it has not been added to the build settings.");
			progress = 1;
			isDone = true;
		}
	}

	public static class Application
	{
		public static bool isLoadingLevel { get { return Engine.loads.Count > 0; } }

		public static AsyncOperation LoadLevelAsync(int index)
		{
			var op = new AsyncOperation { level = index };
			Engine.loads.Add(op);
			return op;
		}

		/// <summary>Stand-in only: the builder of the level with this build index.</summary>
		public static void RegisterLevel(int index, Action build) { Engine.levels[index] = build; }
	}

	public static class Time
	{
		public static float deltaTime { get { return 0.02f; } }
		public static float time { get; internal set; }
		public static int frameCount { get { return Engine.frameCount; } }
	}

	public static class Debug
	{
		static readonly List<string> lines = new List<string>();
		static readonly Dictionary<string, int> counts = new Dictionary<string, int>();

		public static void Log(object message) { Print(message + ""); }
		public static void LogError(object message) { Print(message + ""); }

		// Like the console's Collapse, a message that comes again is counted, not printed again.
		static void Print(string line)
		{
			if (counts.TryGetValue(line, out int count)) { counts[line] = count + 1; return; }
			counts[line] = 1;
			lines.Add(line);
		}

		/// <summary>Stand-in only: prints the messages collected since the last flush, each once with its count.</summary>
		public static void Flush()
		{
			foreach (string line in lines) Console.WriteLine(counts[line] > 1 ? line + "  (x" + counts[line] + ")" : line);
			lines.Clear();
			counts.Clear();
		}
	}

	public enum TouchPhase { Began, Moved }

	public enum KeyCode { O = 111, P = 112 }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static readonly List<Touch> touches = new List<Touch>();
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float value) ? value : 0; }

		// Stand-in only: input for the next frame, cleared after it.
		public static void AddTouch(Touch touch) { touches.Add(touch); }
		public static void PressKey(KeyCode key) { keys.Add(key); }
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

		internal static void Clear()
		{
			touches.Clear();
			keys.Clear();
			axes.Clear();
		}
	}

	public static class Resources
	{
		/// <summary>A prefab named path with a MeshRenderer, when Resources/path.prefab ships beside the program.</summary>
		public static Object Load(string path)
		{
			if (!File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".prefab"))) return null;
			GameObject prefab = new GameObject(path).AsPrefab();
			prefab.AddComponent<MeshRenderer>();
			return prefab;
		}
	}
}
