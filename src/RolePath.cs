/*
 * Moves a trail renderer's transform over the ground to trace a route. SetRoadStartPosition places
 * the trail where a ray through a screen point hits layer 0, and SetRoadEndtPosition stores the
 * end point. While playerSelected is true, MovedOnGround runs every frame: it builds a NavMesh
 * path from the trail to the end point and moves the trail onto the ground under each corner. The
 * single instance is found lazily through GetInstance.
 */
using UnityEngine;

public class RolePath : MonoBehaviour
{
    static RolePath instance;

    public SplineTrailRenderer trailReference;

    public bool playerSelected ;    //玩家选中了角色
    public bool isStartDrawRoad ;   //开始绘制路线
    public bool isDelete ;          //是否删除纹理

    public string targetStr = string.Empty;                  //要去的目标地方的名称
    public Vector3 roadStartPos = Vector3.zero;              //绘制路线的开始位置
    public Vector3 roadEndPos = Vector3.zero;                //绘制路线的结束位置

    ///   <summary>单例模式</summary>
    ///   <returns></returns>
    public static RolePath GetInstance()
    {
        if (null == instance)
        {
            instance = (RolePath)FindObjectOfType(typeof(RolePath));
            if (null == instance)
            {
                Debug.LogError("There needs to be one active MyClass script on a GameObject in your scene.");
            }
        }
        return instance;
    }

    // Use this for initialization
    void Start()
    {
        // Keeps the trail alive across floor scene loads.
        DontDestroyOnLoad(trailReference);
        trailReference.maxLength = 300;
    }

    // Update is called once per frame
    void Update()
    {
        if (playerSelected)
        {
            MovedOnGround();
        }
        if (isStartDrawRoad)
        { 
        }
        if (isDelete)
        { 
        }
    }

    private void MovedOnGround()
    {
        // The path is rebuilt every frame from where the trail currently stands, through
        // NavigationControl's snapping and path search.
        NavMeshPath path = NavigationControl.GetInstance().GetNavData(trailReference.transform.position, roadEndPos);
        int num = path.corners.Length;
        Debug.Log("coreners-num" + num);
        // All corners are handled within one frame, so the trail ends the frame at the last corner
        // whose ray hit something. Corners that miss leave the trail where it was.
        for (int i = 0; i < num; i++)
        {
            Vector3 screenP = Camera.main.WorldToScreenPoint(path.corners[i]);
            RaycastHit hit;
            // Each corner is projected to the screen and cast back from the main camera, so the
            // trail lands on the first layer-0 collider in view, not necessarily on the corner
            // itself.
            if (Physics.Raycast(Camera.main.ScreenPointToRay(screenP), out hit, float.MaxValue, 1))
            {
                trailReference.transform.position = hit.point;
            }
        }
    }

    /// <summary>
    /// 设置绘制路线的起点
    /// </summary>
    /// <param name="pos"></param>
    public void SetRoadStartPosition(Vector3 pos)
    {
        roadStartPos = pos;
        Vector3 p = roadStartPos;
        RaycastHit hit;
        // pos is read as a screen point. On a miss, roadStartPos is still stored but the trail
        // does not move.
        if (Physics.Raycast(Camera.main.ScreenPointToRay(new Vector3(p.x, p.y, p.z)), out hit, float.MaxValue, 1))
        {
            trailReference.transform.position = hit.point;
        }
    }

    /// <summary>
    /// 设置绘制路线的终点
    /// </summary>
    /// <param name="pos"></param>
    public void SetRoadEndtPosition(Vector3 pos)
    {
        // Stored as is and later passed to GetNavData as a world position.
        roadEndPos = pos;
    }
}
