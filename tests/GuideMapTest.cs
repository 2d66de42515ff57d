using System.Linq;
using UnityEngine;
using Xunit;

// The engine and the scripts keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the guide map through the example's scene setup, as the program does, and drives it
/// with the engine stand-in's frames and inputs. Floor 1 has loaded when a test starts.
/// </summary>
public abstract class GuideMapTest
{
	protected static readonly Color Teal = new Color(0.09803922f, 0.70980394f, 0.5686275f, 1);

	protected GuideMapTest()
	{
		Engine.Reset();
		MainScript.curFloor = 1;
		ViewPointSwitch.role = 0;
		ViewPointSwitch.isChangedRole = false;
		FirstPersonRotateMove.vertical = 0;
		FirstPersonRotateMove.horizontal = 0;
		GuideScene.Build();
		Frames(6);
	}

	protected static void Frames(int count)
	{
		for (int i = 0; i < count; i++) Engine.Frame();
	}

	/// <summary>An object of the scene by name, shown or hidden.</summary>
	protected static GameObject Find(string name) { return Engine.ActiveObjects(true).First(g => g.name == name); }

	protected static void Click(string name)
	{
		Find(name).SendMessage("OnClick");
		Frames(1);
	}

	/// <summary>Chooses a floor from the menu and waits until it has loaded.</summary>
	protected static void ChooseFloor(string button)
	{
		Click("OpenMenu");
		Click(button);
		Frames(4);
	}

	protected static Vector3 OnScreen(Vector3 world) { return Camera.main.WorldToScreenPoint(world); }

	protected static void Touch(params (Vector2 position, Vector2 delta)[] fingers)
	{
		foreach (var finger in fingers)
			Input.AddTouch(new Touch { position = finger.position, deltaPosition = finger.delta, phase = TouchPhase.Moved });
		Frames(1);
	}

	protected static GameObject Route() { return GameObject.FindGameObjectWithTag("NavLine"); }

	/// <summary>Where the route's arrows under parent stand.</summary>
	protected static Vector3[] Arrows(GameObject parent)
	{
		return parent.transform.Cast<Transform>().Where(c => c.name == "Arrow(Clone)").Select(c => c.position).ToArray();
	}

	protected static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f)
	{
		Assert.True(Vector3.Distance(expected, actual) <= tolerance, "expected " + expected + ", was " + actual);
	}
}
