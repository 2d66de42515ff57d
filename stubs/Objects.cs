// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform): the members that the scripts in src/ call. The scene and
// the frame loop that drives it are in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// As in Unity, a destroyed object compares equal to null and converts to false.
		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>A deep copy of a GameObject, as a root of the scene; Awake runs on the copies.</summary>
		public static Object Instantiate(Object original) { return Engine.Copy((GameObject)original); }

		/// <summary>The object goes at the end of the frame.</summary>
		public static void Destroy(Object obj) { Engine.pendingDestroy.Add(obj); }

		public static void DestroyImmediate(Object obj)
		{
			if (obj is Component component)
			{
				component.gameObject.components.Remove(component);
				component.destroyed = true;
				return;
			}
			GameObject go = (GameObject)obj;
			go.transform.Siblings.Remove(go.transform);
			Engine.MarkDestroyed(go);
		}

		/// <summary>Keeps the root GameObject of target through level loads; prefabs are left be.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			if (target == null) return;
			GameObject root = target is Component c ? c.transform.root.gameObject : ((GameObject)target).transform.root.gameObject;
			if (!root.prefab) root.kept = true;
		}

		/// <summary>The first component of that type on an active object of the scene.</summary>
		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.ActiveObjects())
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c)) return c;
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept, prefab, active = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.roots.Add(transform);
		}

		/// <summary>
		/// Stand-in only: makes this object an asset, as a prefab is in Unity. It leaves the scene,
		/// so Find, the FindXxx calls and the frame loop skip it; Instantiate gives scene copies.
		/// </summary>
		public GameObject AsPrefab()
		{
			prefab = true;
			Engine.roots.Remove(transform);
			return this;
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null ? !prefab : transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			active = value;
			if (activeInHierarchy) Engine.AwakeTree(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			if (activeInHierarchy) Engine.Awake(component);
			return component;
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public T[] GetComponents<T>() where T : Component { return components.OfType<T>().ToArray(); }

		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }

		/// <summary>
		/// Calls methodName, public or private, on every component that has it; a method that
		/// returns IEnumerator is started as a coroutine.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				var method = Engine.FindMethod(c.GetType(), methodName);
				if (method == null) continue;
				received = true;
				object result = Engine.Invoke(method, c, method.GetParameters().Length == 0 ? null : new[] { value });
				if (result is IEnumerator routine) ((MonoBehaviour)c).StartCoroutine(routine);
			}
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name) { return Engine.ActiveObjects().FirstOrDefault(g => g.name == name); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.ActiveObjects().Where(g => g.tag == tag).ToArray(); }
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.ActiveObjects().FirstOrDefault(g => g.tag == tag); }
	}

	public class Component : Object
	{
		internal bool awoken, started;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject == null ? null : gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		internal Component Copy() { return (Component)MemberwiseClone(); }
		/// <summary>Gives a copy made by Instantiate its own mutable state.</summary>
		internal virtual void OnCopied() { }
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Runs routine at once up to its first yield; the frame loop resumes it.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine((IEnumerator)Engine.Invoke(Engine.FindMethod(GetType(), methodName), this, null));
		}
	}

	/// <summary>Position, rotation and scale relative to the parent; the world pose is derived.</summary>
	public sealed class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		internal Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		internal List<Transform> Siblings { get { return parentTransform == null ? Engine.roots : parentTransform.children; } }
		internal Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		internal Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); } }

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPosition); }
			set { localPosition = parentTransform == null ? value : Divide(Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position), parentTransform.lossyScale); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		/// <summary>Setting it keeps the world position, rotation and scale.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				Siblings.Remove(this);
				parentTransform = value;
				Siblings.Add(this);
				position = p;
				rotation = r;
				localScale = value == null ? s : Divide(s, value.lossyScale);
			}
		}

		static Vector3 Divide(Vector3 a, Vector3 b) { return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z); }

		/// <summary>A direct child by name, inactive ones too.</summary>
		public Transform Find(string childName) { return children.FirstOrDefault(c => c.name == childName); }
		public Transform GetChild(int index) { return children[index]; }
		public int childCount { get { return children.Count; } }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		/// <summary>Moves along relativeTo's axes, or the world's when it is null.</summary>
		public void Translate(float x, float y, float z, Transform relativeTo)
		{
			Vector3 move = new Vector3(x, y, z);
			position += relativeTo == null ? move : relativeTo.TransformDirection(move);
		}

		/// <summary>Turns about the local axes, in degrees.</summary>
		public void Rotate(float xAngle, float yAngle, float zAngle) { localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle); }

		public void LookAt(Transform target)
		{
			Vector3 forward = target.position - position;
			if (forward != Vector3.zero) rotation = Quaternion.LookRotation(forward);
		}

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
	}
}
