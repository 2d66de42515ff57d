/*
 * Switches between the first-person and third-person cameras and loads the first floor scene at
 * start. Holding P or O, or setting the static role together with isChangedRole (as RoleFirst
 * does), hides both cameras, enables one, and tells GUIManager to open or close the direction
 * keys. After the floor load finishes, MainCameraControl is asked once to switch its text layer
 * display.
 */
using UnityEngine;
using System.Collections;

public class ViewPointSwitch : MonoBehaviour
{
    public GameObject Obj_3rd;
    public GameObject cam_3rd;
    public GameObject gobj_3rd;

    public GameObject Obj_1fs;
    public GameObject cam_1fs;
    public GameObject gobj_1fs;

    public GameObject CameraRange;
    public GameObject UIRoot;
    public GameObject Line;
    public static int role =0;

    private float pre1fsAngle;
    private float cur1fsAngle;

    public AsyncOperation asyncLoadingFloor;  //加载楼层场景参数 
    private bool isChangedTextLayerDisplay;
    public static bool isChangedRole;

    // Use this for initialization
    void Start()
    {
        DontdestroyComponent();

        // OnLoadFloor ignores its arguments and always loads scene build index 1.
        StartCoroutine(OnLoadFloor(1,default(Vector3)));
        isChangedTextLayerDisplay = true;
        // Both cameras are hidden first, and then only the third-person camera is enabled, so
        // third-person view is what shows at start.
        onActiveFalse();//第一次进入把所有的视角都隐藏掉
        cam_3rd.SetActive(true);//再把3rd的显示出来，保证初次显示为3rd
        GUIManager.instance.SetButtonBackgrounColor(13);
        GUIManager.instance.SetButtonBackgrounColor(1);
    }

    // Update is called once per frame
    void Update()
    {
        // GetKey is true on every frame the key is held, so this block repeats while P is down.
        // Clearing isChangedRole makes a role request act only once.
        if (Input.GetKey(KeyCode.P) || (role==1 && isChangedRole))
        {          
            onActiveFalse();
            cam_1fs.SetActive(true);
            GUIManager.instance.showGUI(GUIStates.DireKeyOpen);
            isChangedRole = false;
        }
        // role 3 selects the third-person camera and closes the direction keys.
        if (Input.GetKey(KeyCode.O) || (role==3 && isChangedRole))
        {
            onActiveFalse();
            cam_3rd.SetActive(true);
            GUIManager.instance.showGUI(GUIStates.DireKeyClose);
            isChangedRole = false;
        }
        if (isChangedTextLayerDisplay)
        {
            // Runs once, on the first frame the load reports full progress, because the flag is
            // then cleared.
            if (asyncLoadingFloor != null && asyncLoadingFloor.progress == 1)
            {
                MainCameraControl.GetInstance().TextLayerSwitchDisplayFloorSwitch();
                isChangedTextLayerDisplay = false;
            }
        }

    }

    public IEnumerator OnLoadFloor(int floor,Vector3 personPlace)
    {
        Debug.LogError("load Foor1");
            asyncLoadingFloor = Application.LoadLevelAsync(1);
            yield return asyncLoadingFloor;
    }

    private void DontdestroyComponent()
    {
        DontDestroyOnLoad(gameObject);
        DontDestroyOnLoad(Obj_3rd);
        DontDestroyOnLoad(cam_3rd);
        DontDestroyOnLoad(gobj_3rd);
        DontDestroyOnLoad(Obj_1fs);
        DontDestroyOnLoad(cam_1fs);
        DontDestroyOnLoad(gobj_1fs);

        DontDestroyOnLoad(CameraRange);
        DontDestroyOnLoad(UIRoot);
        DontDestroyOnLoad(Line);
    }

    private void onActiveFalse()
    {
        // Hiding both cameras first means only the camera enabled afterwards is active.
        cam_3rd.SetActive(false);
        cam_1fs.SetActive(false);
    }
}
