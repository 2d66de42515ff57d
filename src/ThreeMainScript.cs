/*
 * Keeps the main camera, UI root, light and third-person viewpoint objects alive across scene
 * loads, and loads floor scenes. The OnLoadFloor coroutine turns isAgentStart off, shows the
 * person only if it is on the new floor, and may place the person. It then loads the scene whose
 * build index equals the floor number. Once the load finishes, it turns isAgentStart back on and
 * gives ThreePersonControl a new target. The single instance is found lazily through GetInstance.
 */
using UnityEngine;
using System.Collections;

public class ThreeMainScript : MonoBehaviour
{
    /// <summary>
    ///<summary/>一楼场景参数<summary/>
    ///</summary>
    public AsyncOperation asyncLoadingFloor;

    /// <summary>
    ///<summary/>默认相机</summary>
    ///<summary/>
    public Camera MainCamera;
    /// <summary>
    ///<summary/>默认GUI相机</summary>
    ///<summary/>
    public GameObject rootUi;
    public GameObject viewPoint_3rd;
    public GameObject lightItem;
    public GameObject personObject;
    /// <summary>
    ///<summary/>当前应该显示第几层</summary>
    ///<summary/>
    public int CurrentFloor;
    /// <summary>
    ///<summary/>是否允许寻路</summary>
    ///<summary/>
    public bool isAgentStart;
    static ThreeMainScript instance;

    ///   <summary>单例模式</summary>
    ///   <returns></returns>
    public static ThreeMainScript GetInstance()
    {
        if (null == instance)
        {
            instance = (ThreeMainScript)FindObjectOfType(typeof(ThreeMainScript));
            if (null == instance)
            {
                Debug.LogError("There needs to be one active MyClass script on a GameObject in your scene.");
            }
        }
        return instance;
    }

    void Start()
    {
        DontdestroyComponent();
        asyncLoadingFloor = new AsyncOperation();
    }

    /// <summary>已场景切换后相机的对象清空</summary>
    private void DontdestroyComponent()
    {
        gameObject.SetActive(false);
        DontDestroyOnLoad(gameObject);
        DontDestroyOnLoad(MainCamera);
        DontDestroyOnLoad(rootUi);
        DontDestroyOnLoad(lightItem);
        DontDestroyOnLoad(viewPoint_3rd);
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 切换场景
    /// </summary>
    /// <param name="floor">楼层信息</param>
    /// <param name="personPlace">人的位置</param>
    /// <returns></returns>
    public IEnumerator OnLoadFloor(int floor, Vector3 personPlace)
    {

        isAgentStart = false;
        // Person visibility is only updated when the floor actually changes; reloading the same
        // floor leaves it as it was.
        if (CurrentFloor != floor)
        {
            CurrentFloor = floor;
            if (CurrentFloor == ThreePersonControl.GetInstance().PersonFloor)
            {
                personObject.SetActive(true);
            }
            else
            {
                personObject.SetActive(false);
            }
        }

        // The zero vector means "leave the person where it is", so the world origin cannot be
        // requested as a placement.
        if(personPlace!=default(Vector3))
            ThreePersonControl.GetInstance().SetPersonPositon(personPlace,floor);
        // The floor number is used directly as the scene build index, so floor 2 loads scene index
        // 2.
        asyncLoadingFloor = Application.LoadLevelAsync(floor);
        yield return asyncLoadingFloor;

        // Reached only after the asynchronous load has completed.
        isAgentStart = true;
        // Sets the target to the fixed point (0, 500, 0).
        ThreePersonControl.GetInstance().UpdatePersonPositon(new Vector3(0,500,0));
    }
    public void SetMainCameraIsEnable(bool isEnable)
    {
        // Turns rendering of the persistent main camera on or off.
        MainCamera.enabled = isEnable;
    }
}
