// The host that starts the game: it sets up the engine stand-in from the command line, loads the
// scene and turns typed commands into frames and input. See README.md for the commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
	/// <summary>
	/// Each simulated frame is given a fixed 1/60 s, about 0.0167 s, so "frames 60" advances
	/// exactly one second of game time whatever the real clock does.
	/// </summary>
	const float FrameTime = 1f / 60f;
	/// <summary>
	/// The scene index chosen with --scene, 0 by default; Show checks it later and adds the colour
	/// printout only for scene 1.
	/// </summary>
	static int s_scene;

	/// <summary>
	/// Commands are read until Execute reports that the game has quit or the input ends; at the end
	/// of input "quit" is run here so Player.Quit still happens, and both paths return 0.
	/// </summary>
	public static int Main(string[] args)
	{
		Start(args);
		string line;
		while ((line = Console.ReadLine()) != null)
			if (!Execute(line)) return 0;
		Execute("quit");
		return 0;
	}

	public static void Start(string[] args)
	{
		// The size is set before the scene loads, and Pointer presses at its centre, (480, 300)
		// for 960 by 600.
		Screen.width = 960;
		Screen.height = 600;
		// Options that take a value consume the next argument with ++i, so a missing value throws
		// IndexOutOfRangeException and a non-integer seed or scene throws FormatException; unknown
		// arguments are skipped.
		for (int i = 0; i < args.Length; i++)
		{
			switch (args[i])
			{
				case "--data": Application.persistentDataPath = args[++i]; break;
				case "--seed": UnityEngine.Random.InitState(int.Parse(args[++i])); break;
				case "--android": Application.isMobilePlatform = true; break;
				case "--scene": s_scene = int.Parse(args[++i]); break;
			}
		}
		// The data folder exists before any scene script starts; CreateDirectory does nothing when
		// it is already there.
		System.IO.Directory.CreateDirectory(Application.persistentDataPath);
		Scenes.Register();
		Player.LoadScene(s_scene);
		Console.WriteLine("started scene " + s_scene);
	}

	/// <summary>Runs one command; false once the game has quit.</summary>
	public static bool Execute(string line)
	{
		// Splits at the first space only, so "click Canvas/buttonRestart" gives the command
		// "click" and the argument "Canvas/buttonRestart"; a blank line gives "" and runs no
		// frame.
		string[] words = line.Trim().Split(new[] { ' ' }, 2);
		string arg = words.Length > 1 ? words[1].Trim() : "";
		// Cases that break out of the switch share the one frame run at the end; cases that return
		// directly (frames, show, quit, unknown, a failed click) run no extra frame.
		switch (words[0])
		{
			case "": return true;
			case "frames":
				// Zero or a negative count runs no frames; an empty or non-numeric count throws
				// from int.Parse.
				for (int i = int.Parse(arg); i > 0; i--) Player.Frame(FrameTime);
				return true;
			case "press": Pointer(true); break;
			case "release": Pointer(false); break;
			// The press is seen in one frame and the release in the next, which is the shared
			// frame after the switch.
			case "tap":
				Pointer(true);
				Player.Frame(FrameTime);
				Pointer(false);
				break;
			case "click":
				GameObject target = FindActive(arg);
				if (target == null) { Console.WriteLine("no active object " + arg); return true; }
				Click(target);
				break;
			case "drag":
				Pointer(true);
				Player.Frame(FrameTime);
				// The invariant culture makes "1.5" parse as 1.5 under any locale; the drag is
				// press, frame, move and Drag event, frame, release, then the shared frame.
				float dx = float.Parse(arg, CultureInfo.InvariantCulture);
				Input.mousePosition = Input.mousePosition + new Vector3(dx, 0, 0);
				Trigger(GameObject.Find("playArea"), EventTriggerType.Drag, new PointerEventData { delta = new Vector2(dx, 0) });
				Player.Frame(FrameTime);
				Pointer(false);
				break;
			// Enum.Parse is case-sensitive here, so the argument must spell a KeyCode member
			// exactly or an ArgumentException is thrown.
			case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg)); break;
			case "notify": OneSignal.OpenNewest(); break;
			case "show": Show(); return true;
			case "quit":
				Player.Quit();
				Console.WriteLine("quit");
				return false;
			default:
				Console.WriteLine("unknown command " + words[0]);
				return true;
		}
		Player.Frame(FrameTime);
		return true;
	}

	static void Pointer(bool down)
	{
		// A press moves the pointer to the screen centre using integer division (960 / 2 = 480). A
		// release leaves it where it is, so after a drag the release is reported at the dragged
		// position.
		Input.mousePosition = down ? new Vector3(Screen.width / 2, Screen.height / 2, 0) : Input.mousePosition;
		Input.SetMouseButton(down);
		GameObject area = GameObject.Find("playArea");
		// The playArea triggers are fired only when that object exists, so press and release still
		// set the mouse button in scene 1, which builds no playArea.
		if (area != null) Trigger(area, down ? EventTriggerType.PointerDown : EventTriggerType.PointerUp, new PointerEventData());
	}

	static void Trigger(GameObject target, EventTriggerType type, PointerEventData data)
	{
		// Objects without an EventTrigger are ignored, so this can be called on any object.
		EventTrigger trigger = target.GetComponent<EventTrigger>();
		if (trigger == null) return;
		// The target goes into hovered before the handlers run, so any handler that checks the
		// hovered list finds it there.
		data.hovered.Add(target);
		// ToList takes a copy first, so a callback that adds or removes entries cannot break the
		// loop; matching entries run in the order they were added.
		foreach (EventTrigger.Entry e in trigger.triggers.ToList())
			if (e.eventID == type) e.callback.Invoke(data);
	}

	static void Click(GameObject target)
	{
		// Each event gets a fresh PointerEventData. onClick runs last and only on an interactable,
		// enabled Button, so a disabled button still receives its trigger events.
		foreach (EventTriggerType type in new[] { EventTriggerType.PointerDown, EventTriggerType.PointerUp, EventTriggerType.PointerClick })
			Trigger(target, type, new PointerEventData());
		Button button = target.GetComponent<Button>();
		if (button != null && button.interactable && button.enabled) button.onClick.Invoke();
	}

	/// <summary>An active object by NAME, or PARENT/NAME.</summary>
	static GameObject FindActive(string path)
	{
		// Only the first and last parts are used: "Canvas/buttonRestart" returns a buttonRestart
		// whose parent is named Canvas. The first match wins, so a bare name that several objects
		// share can return any of them.
		string[] parts = path.Split('/');
		foreach (GameObject go in AllActive())
		{
			if (go.name != parts[parts.Length - 1]) continue;
			if (parts.Length == 1 || (go.transform.parent != null && go.transform.parent.gameObject.name == parts[0])) return go;
		}
		return null;
	}

	static IEnumerable<GameObject> AllActive()
	{
		// FindObjectsOfType skips inactive objects, so hidden panels and their children are
		// neither clickable nor shown.
		return UnityEngine.Object.FindObjectsOfType<GameObject>();
	}

	/// <summary>The screen as text: the active Texts not parked off screen, and the OnGUI label.</summary>
	static void Show()
	{
		foreach (GameObject go in AllActive())
		{
			Text text = go.GetComponent<Text>();
			// The x > -1000 test leaves out texts parked at x = -2000 or further, as the event and
			// gift screens are in Scenes; it uses the world position, so children of a parked
			// parent are left out too.
			if (text != null && text.enabled && go.transform.position.x > -1000) Console.WriteLine(go.name + ": " + text.text);
		}
		// GUI.lastLabel is printed when it is not null.
		if (GUI.lastLabel != null) Console.WriteLine("label: " + GUI.lastLabel);
		// The colour tools exist only in scene 1, and ShowColours looks them up by name.
		if (s_scene == 1) Scenes.ShowColours();
	}
}
