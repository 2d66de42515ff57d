using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Plays the engine's part: builds the main scene, runs frames, and reads typed commands from
/// standard input, one a line, until the input ends. Each command runs the frames it names, else
/// one frame, then prints what the console collected and a line of the map's state.
/// </summary>
public static class Program
{
	public static void Main()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		GuideScene.Build();
		Console.WriteLine("Guide map started; commands: frames N, click NAME, send NAME METHOD [ARG ...], tap X Y, drag X Y DX DY, pinch X1 Y1 X2 Y2, key K, show [NAME]");
		Run("frames 10");
		string line;
		while ((line = Console.ReadLine()) != null) Run(line);
	}

	static void Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		int frames = 0;
		try { frames = Command(words); }
		catch (Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message); frames = 1; }
		for (int i = 0; i < frames; i++) Engine.Frame();
		Debug.Flush();
		if (frames > 0) Status();
	}

	/// <summary>Carries out one command; returns the frames to run after it.</summary>
	static int Command(string[] w)
	{
		switch (w[0] + "/" + (w.Length - 1))
		{
			case "frames/1":
				return int.Parse(w[1]);
			case "click/1":
				return Send(w[1], "OnClick", null);
			case "send/2":
				return Send(w[1], w[2], null);
			case "send/3":
				return Send(w[1], w[2], w[3]);
			case "send/4":
			case "send/5":
				return Send(w[1], w[2], new Vector3(Number(w[3]), Number(w[4]), w.Length > 5 ? Number(w[5]) : 0));
			case "tap/2":
				Input.AddTouch(new Touch { position = new Vector2(Number(w[1]), Number(w[2])), phase = TouchPhase.Began });
				Object tapped = Object.FindObjectOfType(typeof(GestureControl3rd));
				if (tapped) ((Component)tapped).gameObject.SendMessage("TapEventHandler", new Vector3(Number(w[1]), Number(w[2]), 0));
				return 1;
			case "drag/4":
				Input.AddTouch(new Touch { position = new Vector2(Number(w[1]), Number(w[2])), deltaPosition = new Vector2(Number(w[3]), Number(w[4])), phase = TouchPhase.Moved });
				return 1;
			case "pinch/4":
				Input.AddTouch(new Touch { position = new Vector2(Number(w[1]), Number(w[2])), phase = TouchPhase.Moved });
				Input.AddTouch(new Touch { position = new Vector2(Number(w[3]), Number(w[4])), phase = TouchPhase.Moved });
				return 1;
			case "key/1":
				if (!Enum.TryParse(w[1], out KeyCode key)) { Console.WriteLine("unknown key: " + w[1]); return 0; }
				Input.PressKey(key);
				return 1;
			case "show/0":
				foreach (GameObject go in Engine.ActiveObjects())
					Console.WriteLine(go.name + " [" + go.tag + "] " + go.transform.position);
				return 0;
			case "show/1":
				Show(w[1]);
				return 0;
		}
		Console.WriteLine("unknown command: " + string.Join(" ", w));
		return 0;
	}

	static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

	/// <summary>
	/// NGUI clicks only what shows, so OnClick goes to an active object; a message goes to any,
	/// as NGUI's button messages reach the panel they name, shown or not.
	/// </summary>
	static int Send(string name, string method, object value)
	{
		GameObject go = Engine.ActiveObjects(method != "OnClick").FirstOrDefault(g => g.name == name);
		if (go == null) { Console.WriteLine("no " + (method == "OnClick" ? "active " : "") + "object named " + name); return 0; }
		go.SendMessage(method, value);
		return 1;
	}

	/// <summary>The object's active flag and pose, and each component's public fields and properties.</summary>
	static void Show(string name)
	{
		GameObject go = Engine.ActiveObjects(true).FirstOrDefault(g => g.name == name);
		if (go == null) { Console.WriteLine("no object named " + name); return; }
		Console.WriteLine(go.name + ": active " + go.activeSelf + ", position " + go.transform.position + ", rotation " + go.transform.eulerAngles);
		foreach (Component c in go.GetComponents<Component>())
		{
			var values = c.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance)
				.Where(m => m.DeclaringType.IsSubclassOf(typeof(Component)) && (m is FieldInfo || m is PropertyInfo p && p.GetIndexParameters().Length == 0))
				.Select(m => m.Name + "=" + Describe(m is FieldInfo f ? f.GetValue(c) : ((PropertyInfo)m).GetValue(c)));
			Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", values));
		}
	}

	static string Describe(object value)
	{
		if (value is Quaternion rotation) return rotation.eulerAngles.ToString();
		if (value is Material material) return "material " + material.color;
		if (value is Object obj) return obj ? obj.name : "null";
		if (value is Array array) return "[" + string.Join(", ", array.Cast<object>().Select(Describe)) + "]";
		return value == null ? "null" : value.ToString();
	}

	static void Status()
	{
		GameObject loading = GameObject.Find("LoadingPanel");
		Camera view = Camera.main;
		Transform figure = view && view.transform.parent ? view.transform.parent : PersonControl.GetInstance().transform;
		Console.WriteLine("[frame " + Time.frameCount + "] " + GUIManager.instance.floorLable.text
			+ (loading ? ", loading " + MainScript.GetInstance().PerLoading.text : "")
			+ ", view " + (view ? view.name + " fov " + view.fieldOfView : "none")
			+ ", " + figure.name + " at " + figure.position
			+ ", routes " + GameObject.FindGameObjectsWithTag("NavLine").Length);
	}
}
