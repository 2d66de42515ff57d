/*
 * Moves the person with a NavMeshAgent. SetPersonPositon teleports the person, and
 * UpdatePersonPositon stores a new target in PersonNavLocation. FixedUpdate passes
 * PersonNavLocation to the agent on each physics step while no level is loading. Vector3.zero is
 * the "no target" value, which StopNavigation restores while also clearing the agent's path. The
 * single instance is found lazily through GetInstance.
 */
using UnityEngine;

public class PersonControl : MonoBehaviour
{
    public SplineTrailRenderer trailReference;
    public GameObject personGameObject;
    public GameObject personLogo;

    static PersonControl instance;

    NavMeshAgent m_agent;
    /// <summary>楼层数据</summary>
    public int PersonFloor = 1;
    /// <summary>导航地址</summary>
    public Vector3 PersonNavLocation = Vector3.zero;
    ///   <summary>单例模式</summary>
    ///   <returns></returns>
    public static PersonControl GetInstance()
    {
        if (null == instance)
        {
            instance = (PersonControl)FindObjectOfType(typeof(PersonControl));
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
        // FixedUpdate and StopNavigation both rely on this agent, so the NavMeshAgent must be on
        // the same object.
        m_agent = gameObject.GetComponent<NavMeshAgent>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void FixedUpdate()
    {
        // While a level loads, the agent is not given a destination.
        if (!Application.isLoadingLevel)
            if (!PersonNavLocation.Equals(Vector3.zero))
            {
                
                // The destination is reapplied on every physics step, even when it has not
                // changed.
                m_agent.SetDestination(PersonNavLocation);
                Debug.Log("Destination"+PersonNavLocation);
            }   
    }

    /// <summary>
    /// 设置人位置
    /// </summary>
    /// <param name="position"></param>
    /// <param name="floorID"></param>
    public void SetPersonPositon(Vector3 position, int floorID)
    {
        PersonFloor = floorID;
        transform.position = position;
        // The target is set to the teleport point, so the agent stays put until
        // UpdatePersonPositon gives it a new goal.
        PersonNavLocation = position;
        gameObject.SetActive(true);
        
    }

    /// <summary>
    /// 改变目标位置
    /// </summary>
    /// <param name="position"></param>
    public void UpdatePersonPositon(Vector3 position)
    {
        PersonNavLocation = position;
    }

    /// <summary>
    /// 获取人的位置
    /// </summary>
    /// <returns>人的位置</returns>
    public Vector3 GetPersonPosition()
    {
        return transform.position;
    }

    /// <summary>
    /// 摁钮改变楼层
    /// </summary>
    public void ChangeFloorSetPersonPosition(int currentFloor)
    {
        // Uses the first Lift-tagged object found, not the nearest. With no lift, neither the
        // floor nor the position changes.
        GameObject[] liftPos = GameObject.FindGameObjectsWithTag("Lift");
        if (liftPos != null && liftPos.Length > 0)
        {
            PersonFloor = currentFloor;
            transform.position = liftPos[0].transform.position;
            gameObject.SetActive(true);
        }
    }

    public void StopNavigation()
    {
        // Zero is the value FixedUpdate checks, so after this the agent gets no new destination.
        PersonNavLocation = Vector3.zero;
        m_agent.ResetPath();
    }
}
