/*
 * Singleton that keeps the camera, UI and light across scene loads and switches floors by loading
 * the scene whose build index equals the floor number. OnLoadFloor shows or hides personObject
 * depending on whether FirstPersonControl's floor matches the new one. It optionally places the
 * person and waits for the load. While loading, isAgentStart is false, and it is set back to true
 * afterwards.
 */
using UnityEngine;
using System.Collections;

public class FirstMainScript : MonoBehaviour
{
		
		public AsyncOperation asyncLoadingFloor;
		public Camera MainCamera;
		public GameObject rootUi;
		public GameObject viewPoint_1st;
		public GameObject lightItem;
		public GameObject personObject;
		public int CurrentFloor;

		public bool isAgentStart = false;
	
		private static FirstMainScript instance = null;

	public static FirstMainScript GetInstance ()
		{
		if (null == instance) {
						instance = (FirstMainScript)FindObjectOfType (typeof(FirstMainScript));
						if (null == instance) {
								Debug.LogError ("There needs to be one active MyClass script on a GameObject in your scene.");
						}
				}
		
				return instance;
		}
		
		// Use this for initialization
		void Start ()
		{
			
				DontdestroyComponent ();
				asyncLoadingFloor = new AsyncOperation ();
		}

		/// <summary>
		/// Marks the camera, UI root, light, this object and the first-person viewpoint to survive
		/// scene loads. This object is switched off and back on around those calls.
		/// </summary>
		void DontdestroyComponent ()
		{ 
		gameObject.SetActive (false);
		DontDestroyOnLoad (MainCamera);
		DontDestroyOnLoad (rootUi);
		DontDestroyOnLoad (lightItem);
		DontDestroyOnLoad (gameObject); 
		DontDestroyOnLoad (viewPoint_1st);

		gameObject.SetActive (true);
		} 
		/**
	 * Load Floor By Number eg:1 | 2 | 3
	 */
		public IEnumerator OnLoadFloor (int floor, Vector3 personPlace)
		{  
		isAgentStart = false;
				// Visibility is only re-evaluated when the floor actually changes; reloading the
				// same floor keeps the current state.
				if (CurrentFloor != floor) {
						CurrentFloor = floor;
						if(FirstPersonControl.GetInstance().PersonFloor == CurrentFloor)
						{
							personObject.SetActive(true);
						}
						else
						{
							personObject.SetActive(false);
						}
			
				}  
				// A zero vector means no position, so the person is placed only when a nonzero
				// point is passed.
				if (personPlace != new Vector3()) {
						FirstPersonControl.GetInstance().SetPersonPositon (personPlace, floor);
				}
		
		
				// The floor number is the build index, so floor 2 loads scene 2.
				asyncLoadingFloor = Application.LoadLevelAsync (floor);
				yield return asyncLoadingFloor;
		isAgentStart = true;
		// The nav target is updated after every load, including loads of the same floor.
		FirstPersonControl.GetInstance().UpdatePersonPositon(new Vector3(500.0f,0.0f,0.0f));
		}
	/**
	 * Set Main Camera Is Enable
	 */
	public void SetMainCameraIsEnable (bool isEnable)
	{
		MainCamera.enabled = isEnable;
	}
}
