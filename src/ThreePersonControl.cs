/*
 * Drives a person that survives scene loads using a NavMeshAgent. While MainScript's isAgentStart
 * is true, each physics step sets the agent's destination to PersonNavLocation and also nudges it
 * forward along its facing. SetPersonPositon teleports the person and records its floor;
 * UpdatePersonPositon changes only the target.
 */
using UnityEngine;

public class ThreePersonControl : MonoBehaviour
{
    static ThreePersonControl instance;
    Transform m_transform;

    PlayerPrefs m_player;
    NavMeshAgent m_agent;

    public Vector3 PersonNavLocation;
    float m_movSpeed = 0.5f;
    public int PersonFloor =1;
    ///   <summary>单例模式</summary>
    ///   <returns></returns>
    public static ThreePersonControl GetInstance()
    {
        if (null == instance)
        {
            instance = (ThreePersonControl)FindObjectOfType(typeof(ThreePersonControl));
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
        m_transform = transform;
        // Survives floor scene loads, so ThreeMainScript.OnLoadFloor can still reach it after a
        // load.
        DontDestroyOnLoad(gameObject);
        m_agent = gameObject.GetComponent<NavMeshAgent>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void FixedUpdate()
    {
        if (MainScript.GetInstance().isAgentStart)
        {
            m_agent.SetDestination(PersonNavLocation);
            // Speed is 0.5 units per second. With a physics step of 0.02 s, that is a nudge of
            // 0.01 units per step.
            float MoveSpeed = m_movSpeed * Time.deltaTime;
            // TransformDirection turns local forward into world space, so the nudge follows the
            // person's facing.
            m_agent.Move(m_transform.TransformDirection(new Vector3(0, 0, MoveSpeed)));
        }
    }

    /// <summary>
    /// 设置人位置
    /// </summary>
    /// <param name="position"></param>
    /// <param name="floorID"></param>
    public void SetPersonPositon(Vector3 position,int floorID)
    {
        PersonFloor = floorID;
        transform.position = position;
        PersonNavLocation = position;
        gameObject.SetActive(true);
    }
    public void UpdatePersonPositon(Vector3 position)
    {
        PersonNavLocation = position;
    }

    public void SetIsEnable(bool isEnable)
    {
        // A disabled component gets no FixedUpdate calls, so the agent is no longer driven.
        enabled = isEnable;
    }
}
