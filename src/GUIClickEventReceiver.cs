/*
 * Routes UI button clicks to the camera, menu, floor-loading and navigation singletons according
 * to the button's configured ClikType. Floor buttons start the MainScript.OnLoadFloor coroutine
 * with a floor number and spawn position, close the menu, highlight the matching floor button and
 * record the floor in Api.mapFloor. MyPlace does the same for Api.currentFloor. Clicks are dropped
 * while MainScript reports that a floor load is in progress.
 */
using UnityEngine;

public class GUIClickEventReceiver : MonoBehaviour {
		/// <summary>
		/// Set per button; selects which branch OnClick takes.
		/// </summary>
		public ClikType clickType;
		/// <summary>
		/// Nothing shown assigns this after its zero initializer, so a button whose clickType is
		/// the enum's zero value returns from OnClick without acting.
		/// </summary>
		private static ClikType clickTypeSta=0;
		void Start () {
		}		
		void Update () {
		}
		/// <summary>
		/// ui button click
		/// </summary>	
		public void OnClick(){
				// Ignores clicks from the start of OnLoadFloor until the loading panel hides at
				// over 95 % progress, so a second load cannot begin during a load.
				if (MainScript.GetInstance ().GetIsLoadindFloor ()) {
						return;
				}
			if(clickTypeSta.Equals(clickType)){
				return;				
			}
			switch (clickType) {
			case ClikType.OpenMenu:	
				GUIManager.instance.showGUI(GUIStates.OpenMenu);
				break;
			case ClikType.CloseMenu:
				GUIManager.instance.showGUI(GUIStates.CloseMenu);
				break;		
			case ClikType.Reset:	
				MainCameraControl.GetInstance().CameraRestoration();
				GUIManager.instance.showGUI(GUIStates.CloseMenu);
				break;		
			case ClikType.Floor_One:	
				// The coroutine runs on this component, so it stops if this GameObject is disabled
				// or destroyed before the load finishes. The floor number is also the scene build
				// index that OnLoadFloor passes to LoadLevelAsync.
				StartCoroutine(MainScript.GetInstance().OnLoadFloor(1,new Vector3(25.5434f, 2f, -1.757f)));
				GUIManager.instance.showGUI(GUIStates.CloseMenu);
				GUIManager.instance.SetButtonBackgrounColor(1);
				Api.GetInstance().mapFloor=1;
				break;
			case ClikType.Floor_Two:
				StartCoroutine(MainScript.GetInstance().OnLoadFloor(2,new Vector3(25.5434f, 2f, -1.757f)));
				GUIManager.instance.showGUI(GUIStates.CloseMenu);
				GUIManager.instance.SetButtonBackgrounColor(2);
				Api.GetInstance().mapFloor=2;
				break;	
			case ClikType.Floor_Three:	
				StartCoroutine(MainScript.GetInstance().OnLoadFloor(3,new Vector3(25.5434f, 2f, -1.757f)));
				GUIManager.instance.showGUI(GUIStates.CloseMenu);
				GUIManager.instance.SetButtonBackgrounColor(3);
				Api.GetInstance().mapFloor=3;
				break;
			case ClikType.Floor_Four:	
				StartCoroutine(MainScript.GetInstance().OnLoadFloor(4,new Vector3(44.10291f, 2f, 14.23675f)));
				GUIManager.instance.showGUI(GUIStates.CloseMenu);
				GUIManager.instance.SetButtonBackgrounColor(4);
				Api.GetInstance().mapFloor=4;
				break;
			case ClikType.Floor_Five:	
				StartCoroutine(MainScript.GetInstance().OnLoadFloor(5,new Vector3(44.10291f, 2f, 14.23675f)));
				GUIManager.instance.showGUI(GUIStates.CloseMenu);
				GUIManager.instance.SetButtonBackgrounColor(5);
				Api.GetInstance().mapFloor=5;
				break;
			case ClikType.Floor_Six:	
				StartCoroutine(MainScript.GetInstance().OnLoadFloor(6,new Vector3(-1.5434f, 2f, -1.757f)));
				GUIManager.instance.showGUI(GUIStates.CloseMenu);
				GUIManager.instance.SetButtonBackgrounColor(6);
				Api.GetInstance().mapFloor=6;
				break;
			case ClikType.Floor_Seven:	
				StartCoroutine(MainScript.GetInstance().OnLoadFloor(7,new Vector3(44.10291f, 2f, 14.23675f)));
				GUIManager.instance.showGUI(GUIStates.CloseMenu);
				GUIManager.instance.SetButtonBackgrounColor(7);
				Api.GetInstance().mapFloor=7;
				break;
			// This case and Floor_Night load floors 8 and 9.
			case ClikType.Floor_Agient:	
				StartCoroutine(MainScript.GetInstance().OnLoadFloor(8,new Vector3(44.10291f, 2f, 14.23675f)));
				GUIManager.instance.showGUI(GUIStates.CloseMenu);
				GUIManager.instance.SetButtonBackgrounColor(8);
				Api.GetInstance().mapFloor=8;
				break;

				case ClikType.Floor_Night:
				StartCoroutine(MainScript.GetInstance().OnLoadFloor(9,new Vector3(44.10291f, 2f, 14.23675f)));
				GUIManager.instance.showGUI(GUIStates.CloseMenu);
				GUIManager.instance.SetButtonBackgrounColor(9);
				Api.GetInstance().mapFloor=9;
				break;
			case ClikType.MyPlace:		
				// Reloads only when the user's floor is within 1 to 9 and differs from the floor
				// on show. For example, mapFloor 2 and currentFloor 5 loads floor 5, while
				// currentFloor 0 or equal floors do nothing.
				if(Api.GetInstance().mapFloor!=Api.GetInstance().currentFloor && Api.GetInstance().currentFloor>0 && Api.GetInstance().currentFloor<=9){
					StartCoroutine(MainScript.GetInstance().OnLoadFloor(Api.GetInstance().currentFloor,new Vector3(44.10291f, 2f, 14.23675f)));
						
					GUIManager.instance.showGUI(GUIStates.CloseMenu);
					 GUIManager.instance.SetButtonBackgrounColor(Api.GetInstance().currentFloor);
					Api.GetInstance().mapFloor = Api.GetInstance().currentFloor;
				}
				break;
			case ClikType.ZoomIn:	
				MainCameraControl.GetInstance().ZoomAmount_In();
				break;
			case ClikType.ZoomOut:	
				MainCameraControl.GetInstance().ZoomAmount_Out();
				break;
			case ClikType.FindWashRoom:
				NavigationControl.GetInstance().NavToBuild("WashRoom");
				break;
			case ClikType.FindLift:
				NavigationControl.GetInstance().NavToBuild("Lift");
				break;
				}
							
		}
}
