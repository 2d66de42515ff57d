/*
 * Xunit facts on the GuideMapTest base drive the map's singletons and GUI through Click, Touch and
 * Frames, then check the camera field of view, the drawn route, the figure's floor and the
 * buttons. Each fact states one rule as its name and asserts it on the resulting state.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : GuideMapTest
{
	[Fact]
	public void PlaceOutsideTheNineFloorsChangesNothingAndANonDigitThrows()
	{
		Api api = Api.GetInstance();
		// A two-character place whose first character is the digit zero is expected to leave floor
		// 1 shown and start no level load.
		api.terminalUpdateMyPlace("0A");
		Assert.Equal(1, api.currentFloor);
		Assert.False(Application.isLoadingLevel);
		// A non-digit first character must surface as a FormatException rather than be ignored.
		Assert.Throws<FormatException>(() => api.terminalUpdateMyPlace("A5"));
	}

	[Fact]
	public void ButtonsWaitForTheLoadAndIgnoreNoTypeAndMyPlaceOnTheShownFloor()
	{
		Click("MyPlace");
		Assert.False(Application.isLoadingLevel);
		Click("OpenMenu");
		Click("Floor_Three");
		Click("ZoomIn");
		// ZoomIn clicked straight after the floor change is expected not to move the view from 60
		// while that load is pending.
		Assert.Equal(60, Camera.main.fieldOfView);
		Frames(3);
		// After three frames the button would work, so setting its clickType to 0 isolates the
		// no-type rule.
		Find("ZoomIn").GetComponent<GUIClickEventReceiver>().clickType = 0;
		Click("ZoomIn");
		Assert.Equal(60, Camera.main.fieldOfView);
	}

	[Fact]
	public void ZoomIsClampedAndASmallPinchDoesNotZoom()
	{
		MainCameraControl control = MainCameraControl.GetInstance();
		control.ZoomAmount = 1000;
		Assert.Equal(control.maxZoomAmount, control.ZoomAmount);
		Assert.Equal(20, Camera.main.fieldOfView);
		control.ZoomAmount = -1000;
		Assert.Equal(control.minZoomAmount, control.ZoomAmount);
		Assert.Equal(80, Camera.main.fieldOfView);
		// The second pinch is only 5 pixels wider (200 to 205), and the expected view is 78.
		Touch((new Vector2(300, 300), default), (new Vector2(500, 300), default));
		Touch((new Vector2(300, 300), default), (new Vector2(505, 300), default));
		Assert.Equal(78, Camera.main.fieldOfView);
	}

	[Fact]
	public void RoutesTakeTheNearestTargetAndSkipTheSpotTheFigureStandsOn()
	{
		NavigationControl navigation = NavigationControl.GetInstance();
		// The same target name resolves to different spots depending on the start point.
		Assert.Equal(new Vector3(-25, 0, 10), navigation.GetBuildPosition(new Vector3(-10, 0, 10), "WashRoom"));
		Assert.Equal(new Vector3(20, 0, -25), navigation.GetBuildPosition(new Vector3(10, 0, -10), "WashRoom"));
		PersonControl.GetInstance().SetPersonPositon(new Vector3(0, 0, 5), 1);
		navigation.NavToBuild("Lift");
		// The figure was just placed at the spot that navigation to Lift would target, so the test
		// expects no route.
		Assert.Null(Route());
		navigation.StartPersonNavgation("1B");
		Assert.False(UnityEvents.GetInstance().ChangeFloorButton.activeSelf);
		Assert.Single(GameObject.FindGameObjectsWithTag("NavLine"));
		Near(new Vector3(15, 3, 15), Route().transform.GetChild(1).position);
	}

	[Fact]
	public void RoutesOfFiftyUnitsOrMoreGetAnArrowPerTwelveUnits()
	{
		NavigationControl navigation = NavigationControl.GetInstance();
		navigation.DrawNavLine(navigation.GetNavData(new Vector3(-30, 0, 0), new Vector3(30, 0, 0)));
		Frames(400);
		// The 60-unit line (-30 to 30) gives 60 / 12 = 5 arrows plus one more child, after 400
		// frames let it draw.
		Assert.Equal(1 + 5, Arrows(Route()).Length);
	}

	[Fact]
	public void FloorChangeWithoutALiftLeavesTheFigure()
	{
		// With every Lift object inactive, a request for floor 4 is expected to keep floor 1 and
		// the old position.
		foreach (GameObject lift in GameObject.FindGameObjectsWithTag("Lift")) lift.SetActive(false);
		PersonControl person = PersonControl.GetInstance();
		person.ChangeFloorSetPersonPosition(4);
		Assert.Equal(1, person.PersonFloor);
		Assert.Equal(new Vector3(10, 0, -10), person.GetPersonPosition());
	}

	[Fact]
	public void ANumberThatIsNoFloorLeavesTheButtons()
	{
		// Zero matches no floor, so the test expects the floor 1 button and label to stay as they
		// were.
		GUIManager.instance.SetButtonBackgrounColor(0);
		Assert.Equal(Teal, GUIManager.instance.floor1_Btn.color);
		Assert.Equal("一层", GUIManager.instance.floorLable.text);
	}
}
