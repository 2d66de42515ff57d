/*
 * Builds the guide map's main scene and registers a builder for each of the nine floors, as build
 * indexes 1 to 9. Build creates every object of the main scene and wires its script fields. It
 * then marks all of them, inactive ones included, to survive level loads. A floor is built only
 * when a LoadLevelAsync for its index finishes: AsyncOperation.Advance first destroys the roots
 * not kept, then calls the registered builder, so each load swaps the previous floor's objects for
 * a new set.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The main scene (build index 0) as the Unity scene holds it, with every script's fields wired
/// as the Inspector would, and the nine floor levels registered as build indexes 1 to 9.
/// </summary>
public static class GuideScene
{
	/// <summary>
	/// Sets the parent before the position, so position is a world position; Person_1st at (-5,0,5)
	/// and its camera at (-5,1,5) put the camera one unit above the figure. A null parent leaves
	/// the object a root.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, Vector3 position = default(Vector3), string tag = "Untagged")
	{
		GameObject go = new GameObject(name) { tag = tag };
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.position = position;
		return go;
	}

	/// <summary>
	/// Puts a UI widget of type T on a new child named name, and returns the widget rather than the
	/// child object.
	/// </summary>
	static T Widget<T>(GameObject parent, string name) where T : UIWidget, new()
	{
		return Make(name, parent).AddComponent<T>();
	}

	public static void Build()
	{
		// Each builder is stored under its index; loading any index outside 1 to 9 only logs the
		// build-settings error.
		for (int n = 1; n <= 9; n++)
		{
			// The loop variable is shared by all iterations, so without this copy every lambda
			// would see its final value 10 and build floor 10.
			int floor = n;
			Application.RegisterLevel(floor, () => BuildFloor(floor));
		}

		GameObject lightItem = Make("Light");
		lightItem.AddComponent<InfiniteRunnerStarterPackUtility>();
		GameObject viewPoint3rd = Make("ViewPoint_3rd");
		GameObject viewPoint1st = Make("ViewPoint_1st");
		GameObject cameraRange = Make("CameraRange");
		GameObject navMeshObject = Make("NavMeshObject");

		// The third-person camera, high above the map and looking straight down.
		GameObject camera3rd = Make("MainCamera_T", null, new Vector3(0, 100, 5), "MainCamera");
		camera3rd.transform.rotation = Quaternion.Euler(90, 0, 0);
		Camera mainCamera3 = camera3rd.AddComponent<Camera>();
		MainCameraControl cameraControl = camera3rd.AddComponent<MainCameraControl>();
		cameraControl.cameraObject = mainCamera3;
		cameraControl.targetObject = viewPoint3rd;
		cameraControl.minZoomAmount = -20;
		cameraControl.maxZoomAmount = 40;
		camera3rd.AddComponent<GestureControl>();
		camera3rd.AddComponent<ScreenRaycaster>();
		GameObject gesture3rd = Make("GestureControl3rd");
		gesture3rd.AddComponent<GestureControl3rd>();
		gesture3rd.AddComponent<ScreenRaycaster>();

		// The first-person figure with its camera.
		GameObject person1st = Make("Person_1st", null, new Vector3(-5, 0, 5));
		FirstPersonControl firstPersonControl = person1st.AddComponent<FirstPersonControl>();
		firstPersonControl.Person = person1st;
		person1st.AddComponent<CharacterController>();
		person1st.AddComponent<FirstPersonRotateMove>();
		person1st.AddComponent<FirstPesronMove>();
		// Both cameras carry the "MainCamera" tag, so Camera.main returns whichever enabled camera
		// on an active object comes first in the scene.
		GameObject camera1st = Make("MainCamera_F", person1st, new Vector3(-5, 1, 5), "MainCamera");
		Camera mainCamera1 = camera1st.AddComponent<Camera>();

		GameObject person3rd = Make("Person_3rd", null, new Vector3(5, 0, 5));
		person3rd.AddComponent<ThreePersonControl>();
		person3rd.AddComponent<NavMeshAgent>();

		GameObject trail = Make("Trail");
		SplineTrailRenderer trailRenderer = trail.AddComponent<SplineTrailRenderer>();
		// RolePath and PersonControl get the same SplineTrailRenderer, so both work on one trail.
		Make("RolePath").AddComponent<RolePath>().trailReference = trailRenderer;

		GameObject person = Make("Person", null, new Vector3(10, 0, -10));
		PersonControl personControl = person.AddComponent<PersonControl>();
		personControl.trailReference = trailRenderer;
		personControl.personGameObject = person;
		person.AddComponent<NavMeshAgent>();

		// The UI: the tool bar, the floor menu, the direction keys, the compass, the loading panel.
		GameObject rootUi = Make("UIRoot");
		GUIManager gui = rootUi.AddComponent<GUIManager>();
		gui.openMenuPanel = Make("OpenMenuPanel", rootUi);
		gui.floorLable = Widget<UILabel>(gui.openMenuPanel, "FloorLabel");
		// Each button object takes its enum member's name, such as "ZoomIn", which is the name
		// Program's click command looks up.
		foreach (ClikType type in new[] { ClikType.OpenMenu, ClikType.Reset, ClikType.MyPlace, ClikType.ZoomIn, ClikType.ZoomOut, ClikType.FindWashRoom, ClikType.FindLift })
			Make(type.ToString(), gui.openMenuPanel).AddComponent<GUIClickEventReceiver>().clickType = type;
		gui.menuPanel = Make("MenuPanel", rootUi);
		gui.menuPanel.AddComponent<Animator>();
		Make("CloseMenu", gui.menuPanel).AddComponent<GUIClickEventReceiver>().clickType = ClikType.CloseMenu;
		var buttons = new List<UIWidget>();
		var labels = new List<UILabel>();
		// OpenMenu is 10, so Floor_One to Floor_Night are the nine values 13 to 21 in declaration
		// order. This loop depends on them staying contiguous. Floor_1 to Floor_9, numbered 1 to
		// 9, fall outside the range.
		for (ClikType type = ClikType.Floor_One; type <= ClikType.Floor_Night; type++)
		{
			GameObject button = Make(type.ToString(), gui.menuPanel);
			buttons.Add(button.AddComponent<UISprite>());
			button.AddComponent<GUIClickEventReceiver>().clickType = type;
			labels.Add(Widget<UILabel>(button, "Label"));
		}
		// The lists were filled in enum order, so index i holds the button and label of floor i +
		// 1.
		gui.floor1_Btn = buttons[0]; gui.floor2_Btn = buttons[1]; gui.floor3_Btn = buttons[2];
		gui.floor4_Btn = buttons[3]; gui.floor5_Btn = buttons[4]; gui.floor6_Btn = buttons[5];
		gui.floor7_Btn = buttons[6]; gui.floor8_Btn = buttons[7]; gui.floor9_Btn = buttons[8];
		gui.floor1_Label = labels[0]; gui.floor2_Label = labels[1]; gui.floor3_Label = labels[2];
		gui.floor4_Label = labels[3]; gui.floor5_Label = labels[4]; gui.floor6_Label = labels[5];
		gui.floor7_Label = labels[6]; gui.floor8_Label = labels[7]; gui.floor9_Label = labels[8];
		gui.direKeyPanel = Make("DireKeyPanel", rootUi);
		gui.direKeyPanel.AddComponent<Animator>();
		gui.direKeyPanel.AddComponent<OperationDireKey>();
		gui.compassPanel = Make("CompassPanel", rootUi);
		gui.compassPanel.AddComponent<CompassManger>().spridCompass = Widget<UISprite>(gui.compassPanel, "Compass");
		Make("RoleFirst", rootUi).AddComponent<RoleFirst>();
		UIAtlas atlas = Make("Atlas", rootUi).AddComponent<UIAtlas>();
		// The atlas is shared by GUIManager and the image button script, and starts with these
		// three named sprites.
		foreach (string sprite in new[] { "button_normal", "button_hover", "button_pressed" })
			atlas.spriteList.Add(new UIAtlas.Sprite { name = sprite });
		gui.atlas = atlas;
		GameObject imageButton = Make("ImageButton", rootUi);
		ceshi imageButtonScript = imageButton.AddComponent<ceshi>();
		imageButtonScript.btn = imageButton.AddComponent<UIImageButton>();
		imageButtonScript.imageBtnLable = Widget<UILabel>(imageButton, "Label");
		imageButtonScript.atlas = atlas;
		GameObject loadingPanel = Make("LoadingPanel", rootUi);

		MainScript main = Make("MainScript").AddComponent<MainScript>();
		main.MainCamera1 = mainCamera1;
		main.MainCamera3 = mainCamera3;
		main.rootUi = rootUi;
		main.lightItem = lightItem;
		main.personObject1t = person1st;
		main.personObject3 = person3rd;
		main.Person = person;
		main.viewPoint_1st = viewPoint1st;
		main.viewPoint_3rd = viewPoint3rd;
		main.CameraRange = cameraRange;
		main.NavMeshObjec = navMeshObject;
		// Program's status line looks up LoadingPanel by name and, while it exists, prints this
		// PerLoading label's text.
		main.LoadingPanel = loadingPanel.AddComponent<UIPanel>();
		main.PerLoading = Widget<UILabel>(loadingPanel, "PerLoading");

		Make("Api").AddComponent<Api>();

		GameObject line = Make("Line");
		line.AddComponent<LineRenderer>();
		line.AddComponent<LineManger>();

		// The switch gets both figures, both cameras, both view points, the camera range, the UI
		// root and the line object.
		ViewPointSwitch viewPointSwitch = Make("ViewPointSwitch").AddComponent<ViewPointSwitch>();
		viewPointSwitch.Obj_3rd = person3rd;
		viewPointSwitch.cam_3rd = camera3rd;
		viewPointSwitch.gobj_3rd = viewPoint3rd;
		viewPointSwitch.Obj_1fs = person1st;
		viewPointSwitch.cam_1fs = camera1st;
		viewPointSwitch.gobj_1fs = viewPoint1st;
		viewPointSwitch.CameraRange = cameraRange;
		viewPointSwitch.UIRoot = rootUi;
		viewPointSwitch.Line = line;

		// The route: a line prefab with its spline, a prefab for each of its points, the trail.
		GameObject navigationCurve = new GameObject("NavigationCurve") { tag = "NavLine" }.AsPrefab();
		navigationCurve.AddComponent<LineRenderer>();
		navigationCurve.AddComponent<Spline>();
		NavigationControl navigation = Make("NavigationControl").AddComponent<NavigationControl>();
		navigation.NavigationCurve = navigationCurve;
		navigation.NavigationCurveSon = new GameObject("NavigationCurveSon").AsPrefab();
		navigation.Trail = trail;

		// The 4 by 1 by 4 box lets Physics.Raycast hit the button. Physics.Raycast only scans
		// active objects, so the button can't be hit until something activates it. Program's send
		// and show commands still find it, because they search inactive objects too.
		GameObject changeFloorButton = Make("ChangeFloorButton", null, default(Vector3), "ChangeFloorBtn");
		changeFloorButton.AddComponent<BoxCollider>().size = new Vector3(4, 1, 4);
		changeFloorButton.SetActive(false);
		Make("UnityEvents").AddComponent<UnityEvents>().ChangeFloorButton = changeFloorButton;

		// The first-person and third-person scripts share the light and the UI root, but each gets
		// its own camera, view point and figure.
		FirstMainScript firstMain = Make("FirstMainScript").AddComponent<FirstMainScript>();
		firstMain.MainCamera = mainCamera1;
		firstMain.rootUi = rootUi;
		firstMain.viewPoint_1st = viewPoint1st;
		firstMain.lightItem = lightItem;
		firstMain.personObject = person1st;
		ThreeMainScript threeMain = Make("ThreeMainScript").AddComponent<ThreeMainScript>();
		threeMain.MainCamera = mainCamera3;
		threeMain.rootUi = rootUi;
		threeMain.viewPoint_3rd = viewPoint3rd;
		threeMain.lightItem = lightItem;
		threeMain.personObject = person3rd;

		// Everything of the main scene lives on through the floor loads.
		foreach (GameObject go in Engine.ActiveObjects(true)) Object.DontDestroyOnLoad(go);
	}

	/// <summary>
	/// Floor n: its ground, two lifts (the first right under the camera), two washrooms, the shops
	/// "{n}A" to "{n}C", two label layers, a logo and a highlight. No target stands at the origin,
	/// which PersonControl takes for no destination.
	/// </summary>
	static void BuildFloor(int n)
	{
		Make("Ground", null, new Vector3(0, -0.5f, 0)).AddComponent<BoxCollider>().size = new Vector3(120, 1, 120);
		Make("Lift1", null, new Vector3(0, 0, 5), "Lift");
		Make("Lift2", null, new Vector3(30, 0, 20), "Lift");
		Make("WashRoom1", null, new Vector3(-25, 0, 10), "WashRoom");
		Make("WashRoom2", null, new Vector3(20, 0, -25), "WashRoom");
		string[] shops = { "A", "B", "C" };
		Vector3[] shopPlaces = { new Vector3(-15, 0, -15), new Vector3(15, 0, 15), new Vector3(-30, 0, 25) };
		for (int i = 0; i < shops.Length; i++)
		{
			// Shop names join the floor number and the letter; floor 3 gives "3A", "3B" and "3C".
			BoxCollider box = Make(n + shops[i], null, shopPlaces[i], "Shop").AddComponent<BoxCollider>();
			// With this center, the 6 by 4 by 6 box spans heights 0 to 4 above the shop's
			// position, so a ray cast down from above the floor hits the shop before the ground.
			box.center = new Vector3(0, 2, 0);
			box.size = new Vector3(6, 4, 6);
		}
		foreach (string layer in new[] { "TextLayer1", "TextLayer2" })
		{
			GameObject textLayer = Make(layer);
			Make("Icon", textLayer).AddComponent<MeshRenderer>();
			// Each text layer gets the label text "{n}F", such as "3F" on floor 3.
			Widget<UILabel>(Make("Label", textLayer), "Text").text = n + "F";
		}
		Make("Logo", null, new Vector3(10, 5, 10)).AddComponent<LogoControl>();
		GameObject highlight = Make("Highlight", null, new Vector3(15, 0, 15));
		highlight.AddComponent<ColorTimer>();
		highlight.AddComponent<MeshRenderer>();
	}
}
