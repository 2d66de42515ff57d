/*
 * Singleton that draws a navigation path. It copies a NavMeshPath's corners into the LineRenderer
 * on the scene object "Line", and it spawns an "Arrow" prefab from Resources at each corner,
 * parented under that object.
 */
using UnityEngine;


public class LineManger : MonoBehaviour {
 
	GameObject LineRenderGameObject;

	GameObject TriangleRenderGameObject;
	private LineRenderer lineRenderer;
	private static LineManger instance = null;
	private int lineLength = 2;
	public static Vector3 v0 = new Vector3(0, 0, 0); 
	public static Vector3 v1 = new Vector3(3, 3, 3);
	
	public  static LineManger GetInstance ()
	{
		if (null == instance) {
			instance = (LineManger)FindObjectOfType (typeof(LineManger));
			if (null == instance) {
				Debug.LogError ("There needs to be one active NavigationControl script on a GameObject in your scene.");
			}
		}
		
		return instance;
	}
	
	// Use this for initialization
	void Start () {
		
		// Requires an active object named "Line" with a LineRenderer; DrawLine relies on both
		// being cached here.
		LineRenderGameObject = GameObject.Find ("Line");
		
		
		lineRenderer = (LineRenderer)LineRenderGameObject.GetComponent ("LineRenderer");
		
		lineRenderer.SetVertexCount (lineLength);
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	 
	public void DrawLine(NavMeshPath navMeshPath)
	{
		// The vertex count follows the path, so a path with 4 corners makes a 3-segment line and
		// spawns 4 arrows.
		lineLength = navMeshPath.corners.Length;
		
		lineRenderer.SetVertexCount (lineLength);
		
		
		for(int i = 0; i <lineLength ; i ++)
		{
			lineRenderer.SetPosition (i , navMeshPath.corners [i]);
			
			DrawTriangle(navMeshPath.corners [i]);
		}
	}
	
	
	void DrawTriangle(Vector3 pos)
	{
		// Loaded from Resources by name on every corner, so "Arrow" must exist in a Resources
		// folder.
		Transform naviArrowTransform =(Instantiate(Resources.Load("Arrow")) as GameObject).transform;
		naviArrowTransform.position = pos;
		naviArrowTransform.localScale = new Vector3 (1, 1, 1);
		// Parented after scaling. Assigning parent keeps the world transform, so each arrow keeps
		// world scale 1 under "Line".
		naviArrowTransform.parent = LineRenderGameObject.transform;
		if(null != naviArrowTransform)
			Debug.Log("NaviArrowTransform!!!");
	}
}
