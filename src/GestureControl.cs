/*
 * Turns screen taps into actions. A tap is raycast into the scene, the hit object's name is
 * logged, and the object's tag is switched on. Only a ChangeFloorBtn hit acts: it starts
 * MainScript's floor load for Api's destinationFloor.
 */
using UnityEngine;
using System.Collections.Generic;


public class GestureControl : MonoBehaviour
{
		
		public static GestureControl instance;  
		private static Dictionary<string, int> ai;
		public GestureControl ()
		{
				
		}
		
		public void Awake ()
		{
				// Set in Awake so other scripts can reach the handler before any Start runs.
				instance = this;
		}
		
		// Use this for initialization
		void Start ()
		{
				
		}
		
		// Update is called once per frame
		void Update ()
		{ 
				
		
		}

		public void TapEventHandler (Vector3 position)
		{
				ScreenRaycaster raycaster = GetComponent<ScreenRaycaster> ();
				RaycastHit hit;

				// Uses the ScreenRaycaster on this same GameObject; a tap that hits nothing does
				// nothing.
				if (raycaster.Raycast (position, out hit)) {
						 
						GameObject obj = hit.collider.gameObject;
						Debug.Log (obj.name);
						switch (obj.tag) {
						case "Shop":
								break;
						case "Detail":
								break;
						case  "Floor":
								break; 
						case "Button":
								if ("ZoomOut" == obj.name) {						 
				             
								} else if ("ZoomIn" == obj.name) {
								} else if ("WashRoom" == obj.name) {

								} 
								break;
					case "Character Controls":
						break;
						 
					case "OpenMenu":
						break;
		    case "ChangeFloorBtn":
						 
			// The coroutine runs on this component, so disabling or destroying this object stops
			// the load's follow-up steps.
			StartCoroutine (MainScript.GetInstance().OnLoadFloor(Api.GetInstance().destinationFloor,new Vector3(0,0,0)));
			 
			break;
						default:
								
								break;
     }
 
		}

		}
} 
