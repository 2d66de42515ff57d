/*
 * Each test starts from the state GuideMapTest's constructor leaves: the engine is reset, the
 * scene is built and six frames have run, so floor 1 is loaded. The tests then drive the scene in
 * one of three ways: clicks (an OnClick message plus one frame), synthetic touches and key
 * presses, or direct calls on the scripts' singletons. They check the outcome on transforms,
 * cameras, widgets and materials. The frame counts given to Frames are the waits each test allows
 * for coroutines and movement to finish before it asserts.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>One short test for each thing a visitor or the phone app does with the map.</summary>
public class JobTests : GuideMapTest
{
	[Fact]
	public void StartUpShowsFloorOneFromAbove()
	{
		// Checks the state right after the constructor's six frames: the top-down camera is
		// Camera.main, floor 1's button has the Teal highlight, and the menu and direction-key
		// panels are hidden.
		Assert.NotNull(GameObject.Find("1A"));
		Assert.Equal("MainCamera_T", Camera.main.name);
		Assert.Equal(Teal, GUIManager.instance.floor1_Btn.color);
		Assert.Equal("一层", GUIManager.instance.floorLable.text);
		Assert.False(GUIManager.instance.menuPanel.activeSelf);
		Assert.False(GUIManager.instance.direKeyPanel.activeSelf);
	}

	[Fact]
	public void MenuOpensAndCloses()
	{
		GUIManager gui = GUIManager.instance;
		// After CloseMenu the close is checked only through the Animator, whose speed turns from 1
		// to -1 with playedState 0, and through isMenuOpen, not through the panel's active flag.
		Animator menu = gui.menuPanel.GetComponent<Animator>();
		Click("OpenMenu");
		Assert.True(gui.menuPanel.activeSelf);
		Assert.Equal(1, menu.speed);
		Click("CloseMenu");
		Assert.Equal(-1, menu.speed);
		Assert.Equal(0, menu.playedState);
		Assert.False(gui.isMenuOpen);
	}

	[Fact]
	public void FloorButtonLoadsTheFloorWithAPercent()
	{
		GUIManager gui = GUIManager.instance;
		// The third-person figure's position is kept so the test can later check that loading
		// floor 3 moves it.
		Vector3 thirdPerson = Find("Person_3rd").transform.position;
		// A wash-room route is drawn before the floor change, so the load happens with a route in
		// place.
		Click("FindWashRoom");
		Click("OpenMenu");
		Click("Floor_Three");
		// One frame after the floor button, the loading panel is shown and the percent label reads
		// 25 %. Three more frames end the load, so changing the load's steps changes these counts.
		Assert.True(Find("LoadingPanel").activeSelf);
		Assert.Equal("25 %", MainScript.GetInstance().PerLoading.text);
		Frames(3);
		Assert.False(Find("LoadingPanel").activeSelf);
		Assert.NotNull(GameObject.Find("3A"));
		Assert.Null(GameObject.Find("1A"));
		// The chosen floor's button turns Teal with a white label, while floor 1's button goes
		// back to white with a black label.
		Assert.Equal(Teal, gui.floor3_Btn.color);
		Assert.Equal(new Color(1, 1, 1, 1), gui.floor3_Label.color);
		Assert.Equal(new Color(1, 1, 1, 1), gui.floor1_Btn.color);
		Assert.Equal(new Color(0, 0, 0, 1), gui.floor1_Label.color);
		Assert.Equal("三层", gui.floorLable.text);
		Assert.Equal(3, Api.GetInstance().mapFloor);
		Frames(5);
		// Five more frames let the figure be placed; on the new floor it stands at the first
		// object tagged Lift.
		Assert.Equal(GameObject.FindGameObjectsWithTag("Lift")[0].transform.position, PersonControl.GetInstance().GetPersonPosition());
		Assert.NotEqual(thirdPerson, Find("Person_3rd").transform.position);
	}

	[Fact]
	public void MyPlaceBringsBackTheVisitorsFloor()
	{
		// ChooseFloor opens the menu, clicks the button and waits four frames, so floor 3 is
		// loaded before MyPlace is clicked; three frames after MyPlace, floor 1 is back.
		ChooseFloor("Floor_Three");
		Click("MyPlace");
		Frames(3);
		Assert.NotNull(GameObject.Find("1A"));
		Assert.Equal(1, Api.GetInstance().mapFloor);
		Assert.Equal("一层", GUIManager.instance.floorLable.text);
	}

	[Fact]
	public void ResetPutsTheCameraBack()
	{
		Transform camera = Find("MainCamera_T").transform;
		// A one-finger pan and one zoom step move the camera and narrow the field of view, so
		// Reset has both to undo. Position (0, 100, 5) and 60 degrees are the values the camera
		// starts with.
		Touch((new Vector2(400, 300), new Vector2(20, 10)));
		Click("ZoomIn");
		Click("Reset");
		Near(new Vector3(0, 100, 5), camera.position);
		Assert.Equal(60, Camera.main.fieldOfView);
	}

	[Fact]
	public void ZoomButtonsStepTheFieldOfViewAndBlendTheLabels()
	{
		UILabel far = Find("TextLayer1").transform.GetChild(1).GetChild(0).GetComponent<UILabel>();
		Material near = Find("TextLayer2").transform.GetChild(0).renderer.material;
		// At 60 degrees the far-layer label is fully transparent and the near-layer material fully
		// opaque. Five further ZoomIn clicks, each seen above as a 2-degree step, make the first
		// fade in and the second fade out.
		Click("ZoomIn");
		Assert.Equal(58, Camera.main.fieldOfView);
		Click("ZoomOut");
		Assert.Equal(60, Camera.main.fieldOfView);
		Assert.Equal(0, far.color.a);
		Assert.Equal(1, near.color.a);
		for (int i = 0; i < 5; i++) Click("ZoomIn");
		Assert.True(far.color.a > 0);
		Assert.True(near.color.a < 1);
	}

	[Fact]
	public void FindWashRoomDrawsTheRouteAndWalksThereThenFindLift()
	{
		Click("FindWashRoom");
		GameObject route = Route();
		// The route is found by its NavLine tag; apart from its arrows it has exactly two
		// children, named 1 and 2, in that order.
		Assert.Equal(new[] { "1", "2" }, route.transform.Cast<Transform>().Select(c => c.name).Where(n => n != "Arrow(Clone)"));
		Assert.Equal(2, Arrows(route).Length);
		// 300 frames let the figure walk to the wash room at (20, 0, -25), by which time the route
		// holds four arrows.
		Frames(300);
		Near(new Vector3(20, 0, -25), PersonControl.GetInstance().GetPersonPosition());
		Assert.Equal(1 + 3, Arrows(route).Length);
		Vector3 start = new Vector3(10, 3, -10);
		Vector3[] arrows = Arrows(route);
		Assert.True(arrows.Max(a => Vector3.Distance(start, a)) > 6);
		// Assert.Single inside Assert.All requires each arrow to have only itself within one unit,
		// so no two arrows overlap; the line before requires at least one arrow more than 6 units
		// from (10, 3, -10).
		Assert.All(arrows, a => Assert.Single(arrows, b => Vector3.Distance(a, b) < 1));
		// Clicking FindLift twice must still leave a single NavLine route. After 600 frames the
		// figure stands at the lift at (0, 0, 5), and the whole scene still holds four arrows.
		Click("FindLift");
		Click("FindLift");
		Assert.Single(GameObject.FindGameObjectsWithTag("NavLine"));
		Frames(600);
		Near(new Vector3(0, 0, 5), PersonControl.GetInstance().GetPersonPosition());
		Assert.Equal(1 + 3, Engine.ActiveObjects().Count(g => g.name == "Arrow(Clone)"));
	}

	[Fact]
	public void OneFingerPansAndTwoFingersSpreadToZoomIn()
	{
		// A one-finger drag of 10 pixels to the right moves the top camera from (0, 100, 5) to x =
		// -3.5, and the third-person view point to (-3.5, 0, 0).
		Touch((new Vector2(400, 300), new Vector2(10, 0)));
		Near(new Vector3(-3.5f, 100, 5), Find("MainCamera_T").transform.position);
		Near(new Vector3(-3.5f, 0, 0), Find("ViewPoint_3rd").transform.position);
		// Two touches 200 pixels apart with no movement are enough to zoom in one step, from 60 to
		// 58 degrees.
		Touch((new Vector2(300, 300), default), (new Vector2(500, 300), default));
		Assert.Equal(58, Camera.main.fieldOfView);
	}

	[Fact]
	public void PhoneAppPlaceLoadsItsFloorThenWalksThere()
	{
		GameObject api = Find("Api");
		// The first terminalUpdateMyPlace, for a place on floor 5, loads that floor within four
		// frames. The second, sent once the floor is loaded, makes the figure walk to 5A within
		// 400 frames.
		api.SendMessage("terminalUpdateMyPlace", "5A");
		Frames(4);
		Assert.NotNull(GameObject.Find("5A"));
		Assert.Equal(Teal, GUIManager.instance.floor5_Btn.color);
		api.SendMessage("terminalUpdateMyPlace", "5A");
		Frames(400);
		Near(GameObject.Find("5A").transform.position, PersonControl.GetInstance().GetPersonPosition());
	}

	[Fact]
	public void RouteToAnotherFloorLeadsToALiftWhoseButtonLoadsThatFloor()
	{
		// destinationFloor is set before StartPersonNavgation, so the route on floor 1 ends at a
		// lift. With no frame run yet, the change-floor button is shown at (0, 2, 5), the route's
		// second child is at (0, 3, 5) and the figure already stands at (0, 0, 5).
		Api.GetInstance().destinationFloor = 5;
		NavigationControl.GetInstance().StartPersonNavgation("5A");
		GameObject button = UnityEvents.GetInstance().ChangeFloorButton;
		Assert.True(button.activeSelf);
		Near(new Vector3(0, 2, 5), button.transform.position);
		Near(new Vector3(0, 3, 5), Route().transform.GetChild(1).position);
		Near(new Vector3(0, 0, 5), PersonControl.GetInstance().GetPersonPosition());
		Input.AddTouch(new Touch { position = OnScreen(button.transform.position), phase = TouchPhase.Began });
		Frames(5);
		Assert.NotNull(GameObject.Find("5A"));
	}

	[Fact]
	public void KeysAndRoleButtonSwitchTheViewAndTheDirectionKeys()
	{
		GameObject keys = GUIManager.instance.direKeyPanel;
		// P switches to the first-person camera and shows the direction keys with Animator speed
		// 1. O switches back to the top camera but leaves the panel active, playing backwards at
		// speed -1.
		Input.PressKey(KeyCode.P);
		Frames(1);
		Assert.Equal("MainCamera_F", Camera.main.name);
		Assert.True(keys.activeSelf);
		Assert.Equal(1, keys.GetComponent<Animator>().speed);
		Input.PressKey(KeyCode.O);
		Frames(1);
		Assert.Equal("MainCamera_T", Camera.main.name);
		Assert.True(keys.activeSelf);
		Assert.Equal(-1, keys.GetComponent<Animator>().speed);
		// The RoleFirst button reaches the same first-person camera as the P key.
		Click("RoleFirst");
		Assert.Equal("MainCamera_F", Camera.main.name);
		Assert.True(keys.activeSelf);
	}

	[Fact]
	public void DirectionKeysWalkAndTurnTheFirstPersonFigure()
	{
		GameObject keys = Find("DireKeyPanel");
		Transform figure = Find("Person_1st").transform;
		float startZ = figure.position.z;
		// Ten frames of forward move the figure more than 0.3 along z and keep y at 0; the
		// first-person camera follows two units above it, within 0.1.
		keys.SendMessage("forward");
		Frames(10);
		Assert.True(figure.position.z > startZ + 0.3f);
		Assert.Equal(0, figure.position.y);
		Near(figure.position + new Vector3(0, 2, 0), Find("MainCamera_F").transform.position, 0.1f);
		// Ten frames of left leave the figure's yaw between 340 and 345 degrees, a turn of 15 to
		// 20 degrees to the left. The compass holds the same quaternion with y and z swapped and
		// the new z negated, (x, z, -y, w).
		keys.SendMessage("left");
		Frames(10);
		Quaternion turn = figure.rotation;
		Assert.InRange(turn.eulerAngles.y, 340, 345);
		Assert.Equal(new Quaternion(turn.x, turn.z, -turn.y, turn.w), Find("Compass").transform.rotation);
		// After release the figure stays exactly where it was for five frames and still stands at
		// y = 0.
		keys.SendMessage("release");
		Vector3 stopped = figure.position;
		Frames(5);
		Assert.Equal(stopped, figure.position);
		Assert.Equal(0, figure.position.y);
	}

	[Fact]
	public void TapOnTheMapClosesTheMenuButNotOnAShop()
	{
		// TapEventHandler is called directly with screen points: a tap on shop 1A leaves the menu
		// open, while a tap on the map at (40, 0, -40) closes it.
		var gesture = (GestureControl3rd)Object.FindObjectOfType(typeof(GestureControl3rd));
		Click("OpenMenu");
		gesture.TapEventHandler(OnScreen(GameObject.Find("1A").transform.position));
		Assert.True(GUIManager.instance.isMenuOpen);
		gesture.TapEventHandler(OnScreen(new Vector3(40, 0, -40)));
		Assert.False(GUIManager.instance.isMenuOpen);
	}

	[Fact]
	public void LogoFacesTheCameraAndShakesBackToItsPlace()
	{
		LogoControl logo = Find("Logo").GetComponent<LogoControl>();
		Vector3 start = logo.transform.position;
		// The logo's forward axis, its rotation applied to (0, 0, 1), points towards the top
		// camera. ShakingLogo raises the logo within five frames, and it is back at its start
		// within a further hundred. ResetLogo restores the start exactly, even after the logo is
		// moved to (1, 2, 3).
		Near((Find("MainCamera_T").transform.position - start).normalized, logo.transform.rotation * new Vector3(0, 0, 1));
		logo.ShakingLogo();
		Frames(5);
		Assert.True(logo.transform.position.y > start.y);
		Frames(100);
		Near(start, logo.transform.position);
		logo.transform.position = new Vector3(1, 2, 3);
		logo.ResetLogo();
		Assert.Equal(start, logo.transform.position);
	}

	[Fact]
	public void HighlightIsTransparentThenOpaqueThenFades()
	{
		ColorTimer timer = Find("Highlight").GetComponent<ColorTimer>();
		Material material = timer.renderer.material;
		// The highlight starts fully transparent. A timer of 0.5 makes it opaque after one frame,
		// and a negative timer leaves alpha at 155/255, about 0.608, compared to three decimals.
		Assert.Equal(0, material.color.a);
		timer.timer = 0.5f;
		Frames(1);
		Assert.Equal(1, material.color.a);
		timer.timer = -1;
		Frames(1);
		Assert.Equal(155 / 255f, material.color.a, 3);
	}

	[Fact]
	public void DrawLineSetsAPointAndAnArrowPerCorner()
	{
		// For a path from (1, 0, 2) to (8, 0, 2), the Line's LineRenderer must hold exactly the
		// path's corners in order, and the line must carry two arrows.
		NavMeshPath path = NavigationControl.GetInstance().GetNavData(new Vector3(1, 0, 2), new Vector3(8, 0, 2));
		LineManger.GetInstance().DrawLine(path);
		GameObject line = Find("Line");
		Assert.Equal(path.corners, line.GetComponent<LineRenderer>().positions);
		Assert.Equal(2, Arrows(line).Length);
	}

	[Fact]
	public void RoadStartPutsTheTrailUnderAScreenPointAndTheSelectedRoleTakesItToTheRoadEnd()
	{
		RolePath role = RolePath.GetInstance();
		// SetRoadStartPosition takes a screen point: (20, 0, -30) is projected with OnScreen, and
		// the trail must land back on it within 0.05. With playerSelected set, a single frame
		// takes the trail to the road end.
		role.SetRoadStartPosition(OnScreen(new Vector3(20, 0, -30)));
		Near(new Vector3(20, 0, -30), Find("Trail").transform.position, 0.05f);
		role.SetRoadEndtPosition(new Vector3(-20, 0, 10));
		role.playerSelected = true;
		Frames(1);
		Near(new Vector3(-20, 0, 10), Find("Trail").transform.position, 0.05f);
	}

	[Fact]
	public void ImageButtonClickTakesTheThirdSpriteAndAWhiteLabel()
	{
		ceshi button = Find("ImageButton").GetComponent<ceshi>();
		// The label is set black first, so that the click's change to white can be seen.
		button.imageBtnLable.color = new Color(0, 0, 0, 1);
		Click("ImageButton");
		Assert.Equal("button_pressed", button.btn.normalSprite);
		Assert.Equal(new Color(1, 1, 1, 1), button.imageBtnLable.color);
	}

	[Fact]
	public void FirstAndThirdPersonScriptsLoadAFloorAndPlaceTheirFigures()
	{
		ChooseFloor("Floor_Two");
		FirstMainScript first = FirstMainScript.GetInstance();
		// OnLoadFloor runs at once up to its first yield, so the figure is placed before any
		// frame. isAgentStart turns true only once the floor has loaded, four frames later.
		first.StartCoroutine(first.OnLoadFloor(4, new Vector3(1, 0, 1)));
		Near(new Vector3(1, 0, 1), Find("Person_1st").transform.position);
		Assert.False(first.isAgentStart);
		Frames(4);
		Assert.NotNull(GameObject.Find("4A"));
		Assert.True(first.isAgentStart);
		ThreeMainScript three = ThreeMainScript.GetInstance();
		Transform figure = Find("Person_3rd").transform;
		three.StartCoroutine(three.OnLoadFloor(6, new Vector3(2, 0, 2)));
		Near(new Vector3(2, 0, 2), figure.position);
		Frames(4);
		Assert.True(three.isAgentStart);
		float height = figure.position.y;
		// Ten frames after the third-person load, the figure's y has risen.
		Frames(10);
		Assert.True(figure.position.y > height);
		// Loading floors 5 and 7 hides both figures at once, before any frame runs.
		first.StartCoroutine(first.OnLoadFloor(5, Vector3.zero));
		three.StartCoroutine(three.OnLoadFloor(7, Vector3.zero));
		Assert.False(Find("Person_1st").activeSelf);
		Assert.False(figure.gameObject.activeSelf);
	}

	[Fact]
	public void ShowFontShowsItsTextAtTheFirstPersonFigure()
	{
		// After ShowFont the scene holds a GUIText with this fixed text, placed exactly at the
		// first-person figure.
		GUIManager.instance.ShowFont();
		var text = (GUIText)Object.FindObjectOfType(typeof(GUIText));
		Assert.Equal("ceshishishdidhfsdfsd", text.text);
		Assert.Equal(Find("Person_1st").transform.position, text.transform.position);
	}
}
