// Stand-in for the spline assets: a Spline through its child nodes, a SplineAnimator that moves
// its object along one, and the SplineTrailRenderer's length setting. Nothing is drawn.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Spline : MonoBehaviour
{
	/// <summary>
	/// The nodes are the transform's children, in order; an object riding the spline is
	/// parented under it too, but is no node.
	/// </summary>
	List<Vector3> Nodes
	{
		get { return transform.children.Where(c => c.GetComponent<SplineAnimator>() == null).Select(c => c.position).ToList(); }
	}

	/// <summary>The point at that share of the length along the polyline through the nodes.</summary>
	internal Vector3 PointAt(float share, bool loop)
	{
		List<Vector3> nodes = Nodes;
		if (nodes.Count == 0) return transform.position;
		float length = 0;
		for (int i = 1; i < nodes.Count; i++) length += Vector3.Distance(nodes[i - 1], nodes[i]);
		float distance = (loop ? share % 1 : Mathf.Clamp(share, 0, 1)) * length;
		for (int i = 1; i < nodes.Count; i++)
		{
			float segment = Vector3.Distance(nodes[i - 1], nodes[i]);
			if (distance <= segment) return nodes[i - 1] + (nodes[i] - nodes[i - 1]) * (segment > 0 ? distance / segment : 0);
			distance -= segment;
		}
		return nodes[nodes.Count - 1];
	}
}

public class SplineAnimator : MonoBehaviour
{
	public Spline spline;
	public WrapMode wrapMode;
	public float speed;
	float passed;

	/// <summary>Moves speed of the spline's length a second along it, from its first node; Loop starts it over.</summary>
	void Update()
	{
		if (spline == null) return;
		passed += speed * Time.deltaTime;
		transform.position = spline.PointAt(passed, wrapMode == WrapMode.Loop);
	}
}

public class SplineTrailRenderer : MonoBehaviour
{
	public float maxLength;
}
