/*
 * Keeps the shared scene objects alive across floor loads, loads a floor scene asynchronously by
 * build index, and shows a percentage on a loading panel while it runs. OnLoadFloor sets the
 * loading flags. Update then reports progress, hides the panel above 95 %, and once progress
 * reaches 1 switches the text layers and places the person on the new floor. GetIsLoadindFloor
 * exposes the panel flag that the camera and buttons use to ignore input during a load.
 */
using UnityEngine;
using System.Collections;

public class MainScript : MonoBehaviour {
		public static int curFloor = 1;//记录当前加载楼层
		public int role = 3; //第三人称 ：3 第一人称：1

		public AsyncOperation asyncLoadingFloor;
		/// <summary>
		/// 头像
		/// </summary>
		public GameObject Person;
		/// <summary>
		/// 一人称摄像机
		/// </summary>
		public Camera MainCamera1;
		/// <summary>
		/// 三人称摄像机
		/// </summary>
		public Camera MainCamera3;

		/// <summary>
		/// Rootui.unity对象
		/// </summary>
		public GameObject rootUi;
		/// <summary>
		/// Light.unity对象
		/// </summary>
		public GameObject lightItem;
		/// <summary>
		/// Person1.unity对象
		/// </summary>
		public GameObject personObject1t;
		/// <summary>
		/// Person3.unity对象
		/// </summary>
		public GameObject personObject3;

		public int CurrentFloor;
		public bool isAgentStart = false;
		/// <summary>
		///低人称视角目标
		/// BG.gameObject
		/// </summary>
		public GameObject viewPoint_3rd;
		/// <summary>
		/// 一人称视角目标
		/// mainCamera.gameObject
		/// </summary>
		public GameObject viewPoint_1st;
		/// <summary>
		/// AreaPrefab.gameObject 
		/// </summary>
		public GameObject CameraRange;
		/// <summary>
		/// NavMeshObject.gameObject
		/// </summary>
		public GameObject NavMeshObjec;//3Dmap_Agent.unity对象
	
		 private static MainScript instance;

	public static MainScript GetInstance ()
	{
		if(null == instance) {
			instance = (MainScript)FindObjectOfType(typeof(MainScript));
			if (null == instance) {
				Debug.LogError("There needs to be one active MyClass script on a GameObject in your scene.");
			}
		}
		return instance;
	}
		public UIPanel LoadingPanel;/// <summary>
		/// Floor进度
		/// </summary>
		private bool isLoadingVisible = false;
			/// <summary>
		/// Loading进度
		/// </summary>
		public UILabel PerLoading;
		
		public bool isChangedTextLayerDisplay=false;
		/// <summary>
		/// 对三人称的摄像机进行还原
		/// </summary>
		private Vector3 camera3rdPosition;
		private Quaternion  camera3rdOuaternion;
		private float camerFieldOfView ;

		void Start () {
				DontdestroyComponent ();
				LoadingPanel.gameObject.SetActive (false);
				// The third-person camera pose captured here is what CameraRestoration puts back.
				camera3rdPosition =MainCamera3.transform.position;
				camera3rdOuaternion= MainCamera3.transform.rotation;
				camerFieldOfView = MainCamera3.fieldOfView;
		}
		/**
		 * 让物体 不要被 destroy
		 * */
		private void DontdestroyComponent(){
				// The object is deactivated around the DontDestroyOnLoad calls and reactivated at
				// the end, which fires its components' OnDisable and OnEnable.
				this.gameObject.SetActive(false);
				DontDestroyOnLoad (MainCamera1);
				DontDestroyOnLoad (MainCamera3);
				DontDestroyOnLoad (rootUi);
				DontDestroyOnLoad(lightItem);
				DontDestroyOnLoad(this.gameObject);		
				DontDestroyOnLoad(this.viewPoint_1st);
				DontDestroyOnLoad(this.viewPoint_3rd);
				DontDestroyOnLoad(this.CameraRange);
				DontDestroyOnLoad(this.NavMeshObjec);
				DontDestroyOnLoad(this.Person);
				this.gameObject.SetActive(true);	
		}		
		
		/// <summary>
		/// 加载一个楼层
		/// </summary>
		/// <param name="floor">楼层</param>
		/// <param name="personPlace">楼层初始位置</param>
		public IEnumerator OnLoadFloor(int floor ,Vector3 personPlace){
			PersonControl.GetInstance().StopNavigation();
			isChangedTextLayerDisplay=true;
			isAgentStart=false;
			this.LoadingPanel.gameObject.SetActive (true);
			isLoadingVisible=true;
			curFloor = floor;
			// The floor number is passed straight through as the scene build index.
			asyncLoadingFloor=Application.LoadLevelAsync(floor);
			// Resumes after the scene has loaded, so isAgentStart is true only from then on.
			yield return asyncLoadingFloor;		
			isAgentStart=true;
		}

	// Update is called once per frame
	void Update () {	
		if(isLoadingVisible){
			// For example, a progress of 0.427 shows "42 %".
			PerLoading.text=((int)(((asyncLoadingFloor.progress)*100))).ToString() +" %";
			// Hiding at over 95 % also clears the loading flag, so input resumes slightly before
			// the load reports 1.
			if(asyncLoadingFloor.progress*100>95){
					LoadingPanel.gameObject.SetActive (false);
					isLoadingVisible=false;
			}
		}
		// Runs once per load: the flag set in OnLoadFloor is cleared after the text layers and the
		// person's position are applied for curFloor.
		if(isChangedTextLayerDisplay&&asyncLoadingFloor!=null&&asyncLoadingFloor.progress==1)
		   {
				MainCameraControl.GetInstance().TextLayerSwitchDisplayFloorSwitch();
				isChangedTextLayerDisplay=false;
				PersonControl.GetInstance().ChangeFloorSetPersonPosition(curFloor);
			}
	}	

	public bool GetIsLoadindFloor(){
			return isLoadingVisible;
	}
	public void CameraRestoration(){
		MainCamera3.transform.position=camera3rdPosition;
		MainCamera3.transform.rotation=camera3rdOuaternion;
		MainCamera3.fieldOfView=camerFieldOfView;
	}
}
