/*
 * Draws navigation routes on the NavMesh. StartPersonNavgation and NavToBuild first clear old
 * lines, then pick a target: either a named object or the nearest object with a given tag, found
 * by GetBuildPosition. They build the route with GetNavData, and DrawNavLine renders it as a line
 * of child points with looping arrows along it. When the destination floor differs from the
 * current floor, the route runs in two legs: first to the nearest Lift, where the change-floor
 * button is shown and the person is moved, then from there to the target. The single instance is
 * found lazily through GetInstance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NavigationControl:MonoBehaviour
{
    public bool isAgentStart;
    /// <summary>
    /// Cached by GetInstance after the first scene search.
    /// </summary>
    static NavigationControl instance;
    /// <summary>用户布局导航对象</summary>
    public GameObject NavigationCurve;
    public GameObject NavigationCurveSon;
    public GameObject NavgationButton;
    /// <summary>尾迹对象</summary>
    public GameObject Trail;
    public Vector3 tempLiftPosition;

    ///   <summary>单例模式</summary>
    ///   <returns></returns>
    public static NavigationControl GetInstance()
    {
        // If no active NavigationControl exists, the error is logged and null is returned. A later
        // call searches again.
        if (null == instance)
        {
            instance = (NavigationControl)FindObjectOfType(typeof(NavigationControl));
            if (null == instance)
            {
                Debug.LogError("There needs to be one active NavigationControl script on a GameObject in your scene.");
            }
        }
        return instance;
    }

    Dictionary<int, int> floorDic = new Dictionary<int, int>();
    // Use this for initialization
    void Start()
    {
        // Keeps the template objects alive across floor scene loads, because DrawNavLine
        // instantiates them after such loads.
        DontDestroyOnLoad(NavigationCurve);
        DontDestroyOnLoad(NavigationCurveSon);
        DontDestroyOnLoad(Trail);
    }

    // Update is called once per frame
    void Update()
    {

    }


    public void BeginFindPath()
    {
        Vector3 playerPos = FirstPersonControl.GetInstance().GetPersonPositon();
        playerPos.x += 0.1f;
    }


    /// <summary>
    /// 开始导航
    /// </summary>
    /// <param name="U3dName">导航点传过来的标志名称</param>
    public void StartPersonNavgation(string U3dName)
    {
        // Old lines are destroyed first, so only the route drawn by this call remains.
        StopPersonNavgation();
        NavMeshPath path = null;

        // GameObject.Find returns null when no active object has that name. In that case only the
        // lift leg is drawn, and only on a floor change.
        GameObject der = GameObject.Find(U3dName);
        
        //判断区域
        if (Api.GetInstance().destinationFloor != Api.GetInstance().currentFloor)//楼层导航
        {
            //获取就近的电梯点
            Vector3 tempLiftPosition = GetBuildPosition(PersonControl.GetInstance().GetPersonPosition(), "Lift");
            // First leg: from the person to the nearest Lift-tagged object.
            path = GetNavData(PersonControl.GetInstance().GetPersonPosition(), tempLiftPosition);
            DrawNavLine(path);
            //让电梯按键显示出来
            UnityEvents.GetInstance().ChangeFloorButton.SetActive(true);
            //设置电梯按键的位置 
            UnityEvents.GetInstance().ChangeFloorButton.transform.position = tempLiftPosition + new Vector3(0, 2, 0);
            //改变人的起始位置为 当前电梯的点

            PersonControl.GetInstance().SetPersonPositon(tempLiftPosition, Api.GetInstance().currentFloor);
        }

        //重绘导航（楼层,目的地址判断）
        if (null != der)
        {
            // On a floor change, the person now stands at the lift point, so this second leg
            // starts there.
            path = GetNavData(PersonControl.GetInstance().GetPersonPosition(), der.transform.position);
            DrawNavLine(path);
        }
    }

    /// <summary>
    /// 导航到模型
    /// </summary>
    /// <param name="buildName"></param>
    public void NavToBuild(string buildName)
    {
        //清除上一次的autolyNav
        StopPersonNavgation();
        //查询模型的位置
        Vector3 navLocation = GetBuildPosition(PersonControl.GetInstance().GetPersonPosition(), buildName);
        //防止自寻路
        if (navLocation.Equals(PersonControl.GetInstance().GetPersonPosition()))
            return;

        NavMeshPath path = null;
        // A path is still drawn when the person is not on the map floor; only the agent target
        // update below depends on that check.
        path = GetNavData(PersonControl.GetInstance().GetPersonPosition(), navLocation);
        DrawNavLine(path);
        //目标点的位置一定会在重点绘制导航线

        if (Api.GetInstance().currentFloor == Api.GetInstance().mapFloor)
            PersonControl.GetInstance().UpdatePersonPositon(navLocation);


    }


    /// <summary>
    /// 通过摁钮名称获取对应位置给List赋值
    /// </summary>
    public Vector3 GetBuildPosition(Vector3 personPos, string buildStr)
    {
        // Linear search for the nearest object with the tag. For example, distances 30, 12 and 20
        // leave d = 1. Since d starts at 0, the first object is returned when none is nearer than
        // 100000. An empty result makes the indexing below throw IndexOutOfRangeException.
        float Minfloat = 100000;
        int d = 0;
        GameObject[] BuildPostion = GameObject.FindGameObjectsWithTag(buildStr);
        for (int j = 0; j < BuildPostion.Length; j++)
        {
            float tempfloat = Vector3.Distance(personPos, BuildPostion[j].transform.position);
            if (tempfloat < Minfloat)
            {
                Minfloat = tempfloat;
                d = j;
            }
        }
        return BuildPostion[d].transform.position;
    }

    /// <summary>
    /// 获取导航数据
    /// </summary>
    /// <param name="StartPosition">起始位置</param>
    /// <param name="EndPsition">目标位置</param>
    /// <returns>自动导航数据</returns>
    public UnityEngine.NavMeshPath GetNavData(Vector3 StartPosition, Vector3 EndPsition)
    {

        UnityEngine.NavMeshPath navData = new UnityEngine.NavMeshPath();
        UnityEngine.NavMeshHit myHit;
        // Both ends are snapped to the nearest NavMesh point within 10 units, using area mask 1.
        // An end with no NavMesh nearby keeps its raw position, and the computed path may then
        // have no corners.
        if (UnityEngine.NavMesh.SamplePosition(StartPosition, out myHit, 10f, 1))
        {
            StartPosition = myHit.position;
        }
        if (UnityEngine.NavMesh.SamplePosition(EndPsition, out myHit, 10f, 1))
        {
            EndPsition = myHit.position;
        }
        UnityEngine.NavMesh.CalculatePath(StartPosition, EndPsition, 1, navData);
        return navData;
    }

    /// <summary>
    /// 画导航线
    /// </summary>
    /// <param name="NavPath">导航路径数据</param>
    public void DrawNavLine(UnityEngine.NavMeshPath NavPath)
    {

        // The line and all its arrows share one new material built from the NavigationLine shader,
        // colored opaque red.
        Transform NavigationLine = (Instantiate(NavigationCurve.gameObject) as GameObject).transform;//导航线
        UnityEngine.Material Mat = new UnityEngine.Material(UnityEngine.Shader.Find("NavigationLine"));
        NavigationLine.renderer.material = Mat;
        NavigationLine.renderer.material.color = new Color32(255, 0, 0, 255);
        if (NavPath == null) return;
        for (int i = 0; i < NavPath.corners.Length; i++)
        {
            Transform NavigationSub = (Instantiate(NavigationCurveSon.gameObject) as GameObject).transform;
            // Each path corner becomes a child named by its 1-based index and raised 3 units above
            // the NavMesh.
            NavigationSub.name = NavigationSub.name.Replace("NavigationCurveSon(Clone)", (i + 1) + "");
            NavigationSub.parent = NavigationLine;
            NavigationSub.position = NavPath.corners[i] + UnityEngine.Vector3.up * 3.0f;

        }
        int arrowCount = 0;
        float pathDis = PathDistance(NavPath.corners);
        // Arrow count scales with route length. Under 50 units it is 3. At 50 or more it is the
        // length divided by 12 and truncated, so 130 units gives 10. One more arrow is created
        // just below, outside the coroutine.
        if (pathDis < 50)
        {
            arrowCount = 3;
        }
        else
        {
            arrowCount = (int)(pathDis / 12);
        }
        // The coroutine releases the arrows 1.5 seconds apart so they spread out along the looping
        // line.
        StartCoroutine(CreateNavArrow(NavigationLine, Mat, arrowCount));


        //创建导航
        Transform NavigationArrow = (Instantiate(Resources.Load("Arrow")) as GameObject).transform;
        //设置初识位置
        NavigationArrow.position = PersonControl.GetInstance().GetPersonPosition();
        //设置父物体
        NavigationArrow.parent = NavigationLine;

        //获取SplineAnimator Component
        SplineAnimator NavgationArrowAnimal = NavigationArrow.gameObject.AddComponent<SplineAnimator>();
        // This first arrow moves at speed 0.1, while the arrows from CreateNavArrow move at 0.08.
        NavgationArrowAnimal.transform.localScale = new Vector3(3f, 3f, 4f);
        //设置材质
        NavgationArrowAnimal.renderer.material = Mat;

        //设置Spline对象
        NavgationArrowAnimal.spline = NavigationLine.GetComponent<Spline>();
        NavgationArrowAnimal.renderer.material.color = new Color32(255, 0, 0, 255);
        //循环执行
        NavgationArrowAnimal.wrapMode = UnityEngine.WrapMode.Loop;
        NavgationArrowAnimal.speed = 0.1f;
    }

    private IEnumerator CreateNavArrow(Transform NavigationLine, Material Mat, int arrowCount)
    {
        // The Unity null check stops the loop once the line has been destroyed, for example by
        // StopPersonNavgation, so no arrow is attached to a removed line.
        for (int i = 0; i < arrowCount && NavigationLine != null; i++)
        {
            //创建导航
            Transform NavigationArrow = (Instantiate(Resources.Load("Arrow")) as GameObject).transform;
            //设置初识位置
            NavigationArrow.position = PersonControl.GetInstance().GetPersonPosition();
            //设置父物体
            NavigationArrow.parent = NavigationLine;

            //获取SplineAnimator Component
            SplineAnimator NavgationArrowAnimal = NavigationArrow.gameObject.AddComponent<SplineAnimator>();
            NavgationArrowAnimal.transform.localScale = new Vector3(3f, 3f, 4f);
            //设置材质
            NavgationArrowAnimal.renderer.material = Mat;

            //设置Spline对象
            NavgationArrowAnimal.spline = NavigationLine.GetComponent<Spline>();
            NavgationArrowAnimal.renderer.material.color = new Color32(255, 0, 0, 255);
            //循环执行
            NavgationArrowAnimal.wrapMode = UnityEngine.WrapMode.Loop;
            NavgationArrowAnimal.speed = 0.08f;
            yield return new WaitForSeconds(1.5f);
        }
    }

    /// <summary>
    /// 计算线路长度
    /// </summary>
    /// <param name="Parameter"></param>
    /// <returns>path</returns>
    private float PathDistance(UnityEngine.Vector3[] Parameter)
    {
        float path = 0;
        // Sums the distances between neighbouring corners, giving 0 for zero or one corner. For
        // example, (0,0,0), (3,0,4), (3,0,10) gives 5 + 6 = 11.
        for (int i = 0; i < Parameter.Length - 1; i++)
        {
            path += Vector3.Distance(Parameter[i], Parameter[i + 1]);
        }
        return path;
    }

    /// <summary>
    /// 停止导航
    /// </summary>
    public void StopPersonNavgation()
    {
        // Removes every object tagged NavLine, as a route to another floor draws two.
        // DestroyImmediate makes sure a search later in the same frame no longer finds them.
        foreach (GameObject currentNavGameobj in GameObject.FindGameObjectsWithTag("NavLine"))
            DestroyImmediate(currentNavGameobj);
    }
}
