/*
 * Manages the menu UI. It opens and closes the menu and direction-key panels by playing their
 * animators forward or in reverse, and it highlights one of nine floor buttons. A static instance
 * set in Awake lets other scripts, such as Api after a floor switch, call SetButtonBackgrounColor
 * with a floor number. When the menu opens, showGUI re-applies the highlight for the stored
 * clickType, so the selected button matches whatever was last chosen.
 */
using UnityEngine;

public class GUIManager : MonoBehaviour
{
	 


		/// <summary>
		/// Set in Awake to the GUIManager that woke last. Other scripts read it directly, and it is
		/// null until some instance has woken.
		/// </summary>
		public static GUIManager instance;

		public UILabel BtnLable;

		public GameObject openMenuPanel;
		public GameObject menuPanel;
		public GameObject direKeyPanel;
		public GameObject compassPanel;

		/// <summary>
		/// Nine floor buttons, one per floor. SetButtonBackgrounColor tints exactly one with the
		/// highlight colour and the other eight white.
		/// </summary>
		public UIWidget floor1_Btn;
		public UIWidget floor2_Btn;
		public UIWidget floor3_Btn;
		public UIWidget floor4_Btn;
		public UIWidget floor5_Btn;
		public UIWidget floor6_Btn;
		public UIWidget floor7_Btn;
		public UIWidget floor8_Btn;
		public UIWidget floor9_Btn;
		
		/// <summary>
		/// Labels paired with the buttons above. Their colour is inverted relative to their button:
		/// white on the highlighted one, black on the white ones.
		/// </summary>
		public UILabel floor1_Label;
		public UILabel floor2_Label;
		public UILabel floor3_Label;
		public UILabel floor4_Label;
		public UILabel floor5_Label;
		public UILabel floor6_Label;
		public UILabel floor7_Label;
		public UILabel floor8_Label;
		public UILabel floor9_Label;
			
		public UILabel floorLable;
		public UIAtlas atlas;
		public UILabel perlabel;
		public UIWidget perFloorBtn;
		
		/// <summary>
		/// Last state passed to showGUI. It is recorded even for states that no case handles.
		/// </summary>
		private GUIStates guiState;
	
	
	/// <summary>
	/// Cast to int and passed to SetButtonBackgrounColor whenever the menu opens, which chooses the
	/// highlighted button.
	/// </summary>
	public ClikType clickType;
	public ClikType floor;
	
	/// <summary>
	/// True after OpenMenu and false after CloseMenu or Reset. The direction-key states leave it
	/// unchanged.
	/// </summary>
	public bool isMenuOpen = false;
	
		public GUIManager ()
		{
	
		
		} 
	 
		
		public void ChangedUI ()
		{ 
				GameObject btnFatherObject = GameObject.Find ("FloorBtnPerabs");
				foreach (Transform t in btnFatherObject.transform) {
				}
		}

		/// <summary>
		/// Awake runs before any Start, so instance is already set when other scripts reach it from
		/// their Start.
		/// </summary>
		public void Awake ()
		{
				instance = this;

		}
	
		/// <summary>
		/// Initial layout: only the open-menu panel is visible. The menu and direction keys stay
		/// hidden until showGUI activates them.
		/// </summary>
		void Start ()
		{

				openMenuPanel.SetActive (true);
				menuPanel.SetActive (false);
				direKeyPanel.SetActive (false); 
		}
	
		// Update is called once per frame
		void Update ()
		{
		}
	
	 
		/// <summary>
		/// Each handled state activates its panel and replays the panel animator's state 0. Speed 1
		/// plays it forward and speed -1 plays it backward. The panel is left active after a close.
		/// </summary>
		public void showGUI (GUIStates state)
		{  
				switch (state) {
				case GUIStates.OpenMenu: 
						menuPanel.SetActive (true); 
						Animator amAnimator = menuPanel.GetComponent<Animator> (); 
						amAnimator.speed = 1; 
						amAnimator.Play (0); 
						// Re-applies the stored selection so the opened menu shows the current
						// floor highlighted.
						SetButtonBackgrounColor ((int)clickType);        
			isMenuOpen = true;

						break; 
				// CloseMenu and Reset share one path: the same menu animation played backward.
				case GUIStates.CloseMenu:
				case GUIStates.Reset:
					isMenuOpen = false;
						// Activated even when closing, so the animator can run on a panel that may
						// have been inactive.
						menuPanel.SetActive (true);
						Animator foAnimator = menuPanel.GetComponent<Animator> ();
						foAnimator.speed = -1;
						foAnimator.Play (0); 
						break;
				// The direction-key panel uses the same forward and reverse trick as the menu,
				// without touching isMenuOpen.
				case GUIStates.DireKeyClose:
						direKeyPanel.SetActive (true);
						Animator foAnimatorr = direKeyPanel.GetComponent<Animator> ();
						foAnimatorr.speed = -1;
						foAnimatorr.Play (0);
						break;
			case GUIStates.DireKeyOpen:
						direKeyPanel.SetActive (true);
						Animator foAnimatorrr = direKeyPanel.GetComponent<Animator> ();
						foAnimatorrr.speed = 1;
						foAnimatorrr.Play (0);
						break;
				}  
				// Stored after the switch, so even states with no matching case become the current
				// guiState.
				guiState = state;
		}  
 
		/// <summary>
		/// Highlights one floor. The chosen button gets the coloured background and a white label,
		/// the other eight get white backgrounds and black labels, and floorLable shows the floor's
		/// name. ct is compared against ClikType values cast to int, so a value matching no case
		/// changes nothing.
		/// </summary>
		public 		void SetButtonBackgrounColor (int ct)
		{
				Color buttonBackgroundTrue = new Color (0.09803922f, 0.70980394f, 0.5686275f, 1);
				Color buttonBackgroundFalse = new Color (1, 1, 1, 1);
		
				// The naming is inverted: labelBackgroundFalse (white) goes on the selected label,
				// and labelBackgroundTrue (black) on the other eight.
				Color labelBackgroundFalse = new Color (1, 1, 1, 1); 
				Color labelBackgroundTrue = new Color (0,0,0,1);

				// Every case assigns all nine buttons and all nine labels, so the result does not
				// depend on the previous selection.
				switch (ct) {
				case (int)ClikType.Floor_1: {
						// floorLable receives the selected floor's name as Chinese text.
						floorLable.text = "一层";
		
			floor1_Btn.color = buttonBackgroundTrue;
						floor2_Btn.color = buttonBackgroundFalse;
						floor3_Btn.color = buttonBackgroundFalse;
						floor4_Btn.color = buttonBackgroundFalse;
						floor5_Btn.color = buttonBackgroundFalse;
						floor6_Btn.color = buttonBackgroundFalse;
						floor7_Btn.color = buttonBackgroundFalse;
						floor8_Btn.color = buttonBackgroundFalse;
						floor9_Btn.color = buttonBackgroundFalse;
						
			floor1_Label.color = labelBackgroundFalse;
						floor2_Label.color = labelBackgroundTrue;
						floor3_Label.color = labelBackgroundTrue;
						floor4_Label.color = labelBackgroundTrue;
						floor5_Label.color = labelBackgroundTrue;
						floor6_Label.color = labelBackgroundTrue;
						floor7_Label.color = labelBackgroundTrue;
						floor8_Label.color = labelBackgroundTrue;
						floor9_Label.color = labelBackgroundTrue;
 

						break;
				}
				// Same pattern as the first case. This and the cases below differ only in the
				// highlighted index and the floor name.
				case (int)ClikType.Floor_2: {
						floorLable.text = "二层";
			floor2_Btn.color = buttonBackgroundTrue;
						floor1_Btn.color = buttonBackgroundFalse;
						floor3_Btn.color = buttonBackgroundFalse;
						floor4_Btn.color = buttonBackgroundFalse;
						floor5_Btn.color = buttonBackgroundFalse;
						floor6_Btn.color = buttonBackgroundFalse;
						floor7_Btn.color = buttonBackgroundFalse;
						floor8_Btn.color = buttonBackgroundFalse;
						floor9_Btn.color = buttonBackgroundFalse;
						
			floor1_Label.color = labelBackgroundTrue;
						floor2_Label.color = labelBackgroundFalse;
						floor3_Label.color = labelBackgroundTrue;
						floor4_Label.color = labelBackgroundTrue;
						floor5_Label.color = labelBackgroundTrue;
						floor6_Label.color = labelBackgroundTrue;
						floor7_Label.color = labelBackgroundTrue;
						floor8_Label.color = labelBackgroundTrue;
						floor9_Label.color = labelBackgroundTrue;
						break;
				}
				case (int)ClikType.Floor_3: {
						floorLable.text = "三层";
			floor3_Btn.color = buttonBackgroundTrue;
						floor1_Btn.color = buttonBackgroundFalse;
						floor2_Btn.color = buttonBackgroundFalse;
						floor4_Btn.color = buttonBackgroundFalse;
						floor5_Btn.color = buttonBackgroundFalse;
						floor6_Btn.color = buttonBackgroundFalse;
						floor7_Btn.color = buttonBackgroundFalse;
						floor8_Btn.color = buttonBackgroundFalse;
						floor9_Btn.color = buttonBackgroundFalse;

						
			floor1_Label.color = labelBackgroundTrue;
						floor2_Label.color = labelBackgroundTrue;
						floor3_Label.color = labelBackgroundFalse;
						floor4_Label.color = labelBackgroundTrue;
						floor5_Label.color = labelBackgroundTrue;
						floor6_Label.color = labelBackgroundTrue;
						floor7_Label.color = labelBackgroundTrue;
						floor8_Label.color = labelBackgroundTrue;
						floor9_Label.color = labelBackgroundTrue;
						break;
				}
				case (int)ClikType.Floor_4: {
						floorLable.text = "四层";
			floor4_Btn.color = buttonBackgroundTrue;
						floor1_Btn.color = buttonBackgroundFalse;
						floor2_Btn.color = buttonBackgroundFalse;
						floor3_Btn.color = buttonBackgroundFalse;
						floor5_Btn.color = buttonBackgroundFalse;
						floor6_Btn.color = buttonBackgroundFalse;
						floor7_Btn.color = buttonBackgroundFalse;
						floor8_Btn.color = buttonBackgroundFalse;
						floor9_Btn.color = buttonBackgroundFalse;

						
			floor1_Label.color = labelBackgroundTrue;
						floor2_Label.color = labelBackgroundTrue;
						floor3_Label.color = labelBackgroundTrue;
						floor4_Label.color = labelBackgroundFalse;
						floor5_Label.color = labelBackgroundTrue;
						floor6_Label.color = labelBackgroundTrue;
						floor7_Label.color = labelBackgroundTrue;
						floor8_Label.color = labelBackgroundTrue;
						floor9_Label.color = labelBackgroundTrue;
						break;
				}
				case (int)ClikType.Floor_5: {
						floorLable.text = "五层";
			floor5_Btn.color = buttonBackgroundTrue;
						floor1_Btn.color = buttonBackgroundFalse;
						floor2_Btn.color = buttonBackgroundFalse;
						floor3_Btn.color = buttonBackgroundFalse;
						floor4_Btn.color = buttonBackgroundFalse;
						floor6_Btn.color = buttonBackgroundFalse;
						floor7_Btn.color = buttonBackgroundFalse;
						floor8_Btn.color = buttonBackgroundFalse;
						floor9_Btn.color = buttonBackgroundFalse;

						
			floor1_Label.color = labelBackgroundTrue;
						floor2_Label.color = labelBackgroundTrue;
						floor3_Label.color = labelBackgroundTrue;
						floor4_Label.color = labelBackgroundTrue;
						floor5_Label.color = labelBackgroundFalse;
						floor6_Label.color = labelBackgroundTrue;
						floor7_Label.color = labelBackgroundTrue;
						floor8_Label.color = labelBackgroundTrue;
						floor9_Label.color = labelBackgroundTrue;
						break;
				}
				case (int)ClikType.Floor_6: {
						floorLable.text = "六层";
			floor6_Btn.color = buttonBackgroundTrue;
						floor1_Btn.color = buttonBackgroundFalse;
						floor2_Btn.color = buttonBackgroundFalse;
						floor3_Btn.color = buttonBackgroundFalse;
						floor4_Btn.color = buttonBackgroundFalse;
						floor5_Btn.color = buttonBackgroundFalse;
						floor7_Btn.color = buttonBackgroundFalse;
						floor8_Btn.color = buttonBackgroundFalse;
						floor9_Btn.color = buttonBackgroundFalse;

						
			floor1_Label.color = labelBackgroundTrue;
						floor2_Label.color = labelBackgroundTrue;
						floor3_Label.color = labelBackgroundTrue;
						floor4_Label.color = labelBackgroundTrue;
						floor5_Label.color = labelBackgroundTrue;
						floor6_Label.color = labelBackgroundFalse;
						floor7_Label.color = labelBackgroundTrue;
						floor8_Label.color = labelBackgroundTrue;
						floor9_Label.color = labelBackgroundTrue;
						break;
				}	 
				case (int)ClikType.Floor_7: {
						floorLable.text = "七层";
			floor7_Btn.color = buttonBackgroundTrue;
						floor1_Btn.color = buttonBackgroundFalse;
						floor2_Btn.color = buttonBackgroundFalse;
						floor3_Btn.color = buttonBackgroundFalse;
						floor4_Btn.color = buttonBackgroundFalse;
						floor5_Btn.color = buttonBackgroundFalse;
						floor6_Btn.color = buttonBackgroundFalse;
						floor8_Btn.color = buttonBackgroundFalse;
						floor9_Btn.color = buttonBackgroundFalse;

						
			floor1_Label.color = labelBackgroundTrue;
						floor2_Label.color = labelBackgroundTrue;
						floor3_Label.color = labelBackgroundTrue;
						floor4_Label.color = labelBackgroundTrue;
						floor5_Label.color = labelBackgroundTrue;
						floor6_Label.color = labelBackgroundTrue;
						floor7_Label.color = labelBackgroundFalse;
						floor8_Label.color = labelBackgroundTrue;
						floor9_Label.color = labelBackgroundTrue;
						break;
				}
				case (int)ClikType.Floor_8: {
						floorLable.text = "八层";
			floor8_Btn.color = buttonBackgroundTrue;
						floor1_Btn.color = buttonBackgroundFalse;
						floor2_Btn.color = buttonBackgroundFalse;
						floor3_Btn.color = buttonBackgroundFalse;
						floor4_Btn.color = buttonBackgroundFalse;
						floor5_Btn.color = buttonBackgroundFalse;
						floor6_Btn.color = buttonBackgroundFalse;
						floor7_Btn.color = buttonBackgroundFalse;
						floor9_Btn.color = buttonBackgroundFalse;

						
			floor1_Label.color = labelBackgroundTrue;
						floor2_Label.color = labelBackgroundTrue;
						floor3_Label.color = labelBackgroundTrue;
						floor4_Label.color = labelBackgroundTrue;
						floor5_Label.color = labelBackgroundTrue;
						floor6_Label.color = labelBackgroundTrue;
						floor7_Label.color = labelBackgroundTrue;
						floor8_Label.color = labelBackgroundFalse;
						floor9_Label.color = labelBackgroundTrue;
						break;
				}
				case (int)ClikType.Floor_9: {
						floorLable.text = "九层";
			floor9_Btn.color = buttonBackgroundTrue;
						floor1_Btn.color = buttonBackgroundFalse;
						floor2_Btn.color = buttonBackgroundFalse;
						floor3_Btn.color = buttonBackgroundFalse;
						floor4_Btn.color = buttonBackgroundFalse;
						floor5_Btn.color = buttonBackgroundFalse;
						floor6_Btn.color = buttonBackgroundFalse;
						floor7_Btn.color = buttonBackgroundFalse;
						floor8_Btn.color = buttonBackgroundFalse;

			// Here the selected label is assigned first. The order has no effect because each
			// label is set exactly once.
			floor9_Label.color= labelBackgroundFalse;
						floor1_Label.color = labelBackgroundTrue;
						floor2_Label.color = labelBackgroundTrue;
						floor3_Label.color = labelBackgroundTrue;
						floor4_Label.color = labelBackgroundTrue;
						floor5_Label.color = labelBackgroundTrue;
						floor6_Label.color = labelBackgroundTrue;
						floor7_Label.color = labelBackgroundTrue;
						floor8_Label.color = labelBackgroundTrue;
						break;
				} 						
				}
		}
		/// <summary>
		/// The GUIText is added to a new GameObject, which is placed at the first-person
		/// visitor's position.
		/// </summary>
		public void ShowFont ()
		{
		// Each call adds a new GameObject that holds the text component.
		GUIText gui = new GameObject ().AddComponent<GUIText> ();

		gui.text = "ceshishishdidhfsdfsd";
		// The position is read through FirstPersonControl's singleton, so that object must exist
		// when this runs.
		gui.transform.position = FirstPersonControl.GetInstance().GetPersonPositon();
		 
		}
}
