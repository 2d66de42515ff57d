// Stand-in for the Unity engine's built-in components and services that the scripts in src/
// call: cameras and the screen, renderers and materials, the animator, GUIText, physics with box
// colliders, and a navmesh that is the plane y = 0. Nothing is drawn.
using System;
using System.Linq;

namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get { return 800; } }
		public static int height { get { return 600; } }
	}

	/// <summary>A perspective camera: rays and screen points follow its pose and field of view.</summary>
	public sealed class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public bool orthographic;
		public float orthographicSize = 5;

		/// <summary>The first enabled camera tagged "MainCamera" on an active object.</summary>
		public static Camera main
		{
			get { return Engine.ActiveObjects().Where(g => g.tag == "MainCamera").SelectMany(g => g.components.OfType<Camera>()).FirstOrDefault(c => c.enabled); }
		}

		float TanHalf { get { return MathF.Tan(fieldOfView * MathF.PI / 360f); } }
		static float Aspect { get { return (float)Screen.width / Screen.height; } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 local = new Vector3((2 * position.x / Screen.width - 1) * TanHalf * Aspect, (2 * position.y / Screen.height - 1) * TanHalf, 1);
			return new Ray(transform.position, transform.rotation * local);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3((l.x / (l.z * TanHalf * Aspect) + 1) * Screen.width / 2, (l.y / (l.z * TanHalf) + 1) * Screen.height / 2, l.z);
		}
	}

	public sealed class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = new Color(1, 1, 1, 1);

		public Material(Shader shader) { this.shader = shader; }
	}

	public class Renderer : Component
	{
		Material own;

		/// <summary>This renderer's own material.</summary>
		public Material material { get { return own ?? (own = new Material(Shader.Find("Diffuse"))); } set { own = value; } }

		internal override void OnCopied() { if (own != null) own = new Material(own.shader) { color = own.color }; }
	}

	public class MeshRenderer : Renderer { }

	public sealed class LineRenderer : Renderer
	{
		/// <summary>Stand-in only: the vertices that SetPosition kept.</summary>
		public Vector3[] positions { get; private set; } = new Vector3[0];

		public void SetVertexCount(int count)
		{
			Vector3[] kept = positions;
			Array.Resize(ref kept, count);
			positions = kept;
		}

		public void SetPosition(int index, Vector3 position) { positions[index] = position; }

		internal override void OnCopied() { base.OnCopied(); positions = (Vector3[])positions.Clone(); }
	}

	public sealed class Animator : Behaviour
	{
		public float speed = 1;
		/// <summary>Stand-in only: the state last played, -1 before any.</summary>
		public int playedState = -1;

		public void Play(int stateNameHash) { playedState = stateNameHash; }
	}

	public sealed class GUIText : Behaviour
	{
		public string text;
	}

	public sealed class Rigidbody : Component
	{
		public bool freezeRotation;
	}

	public class Collider : Component { }

	public sealed class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public sealed class CharacterController : Collider
	{
		/// <summary>Moves by motion, but stands on the top of a box collider under the object.</summary>
		public void Move(Vector3 motion)
		{
			RaycastHit hit;
			if (motion.y < 0 && Physics.Raycast(new Ray(transform.position, new Vector3(0, -1, 0)), out hit))
				motion.y = Mathf.Max(motion.y, hit.point.y - transform.position.y);
			transform.position += motion;
		}
	}

	public class PlayerPrefs { }

	public enum WrapMode { Default = 0, Loop = 2 }

	public static class Physics
	{
		const int DefaultRaycastLayers = ~(1 << 2);

		/// <summary>The nearest box collider on an active object in layerMask that the ray enters.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (GameObject go in Engine.ActiveObjects())
			{
				if ((layerMask & (1 << go.layer)) == 0) continue;
				foreach (BoxCollider box in go.components.OfType<BoxCollider>())
				{
					Vector3 half = Vector3.Scale(box.size, go.transform.lossyScale) / 2, middle = go.transform.position + box.center;
					float t = Enter(ray, middle - half, middle + half);
					if (t < 0 || t > maxDistance) continue;
					maxDistance = t;
					hitInfo = new RaycastHit { point = ray.origin + ray.direction * t, collider = box };
					found = true;
				}
			}
			return found;
		}

		/// <summary>Where the ray enters the box, or -1 when it misses it or starts inside.</summary>
		static float Enter(Ray ray, Vector3 min, Vector3 max)
		{
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			for (int i = 0; i < 3; i++)
			{
				if (MathF.Abs(d[i]) < 1e-8f)
				{
					if (o[i] < lo[i] || o[i] > hi[i]) return -1;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = MathF.Max(near, MathF.Min(t1, t2));
				far = MathF.Min(far, MathF.Max(t1, t2));
			}
			return near <= far && near >= 0 ? near : -1;
		}
	}

	public struct NavMeshHit
	{
		public Vector3 position;
	}

	public sealed class NavMeshPath
	{
		public Vector3[] corners { get; internal set; } = new Vector3[0];
	}

	/// <summary>The walkable mesh is the plane y = 0, with nothing on it to walk around.</summary>
	public static class NavMesh
	{
		public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int allowedMask)
		{
			hit = new NavMeshHit { position = new Vector3(sourcePosition.x, 0, sourcePosition.z) };
			return MathF.Abs(sourcePosition.y) <= maxDistance;
		}

		public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int passableMask, NavMeshPath path)
		{
			path.corners = new[] { sourcePosition, targetPosition };
			return true;
		}
	}

	/// <summary>Walks its object straight toward the destination at speed units a second.</summary>
	public sealed class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		Vector3? destination;

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			return true;
		}

		public void Move(Vector3 offset) { transform.position += offset; }

		public void ResetPath() { destination = null; }

		void Update()
		{
			if (destination == null) return;
			Vector3 left = destination.Value - transform.position;
			float step = speed * Time.deltaTime;
			transform.position = left.magnitude <= step ? destination.Value : transform.position + left.normalized * step;
		}
	}
}
