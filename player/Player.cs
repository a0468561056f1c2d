// The start: plays the game's levels on the engine stand-in from commands typed one a line.
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Player
{
	const float k_Frame = 1 / 60f;

	/// <summary>dotnet run --project player -- [LEVEL] [--web USERINFO]</summary>
	public static void Main(string[] args)
	{
		int level = 0;
		string web = null;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--web" && i + 1 < args.Length) web = args[++i];
			else level = int.Parse(args[i]);
		}
		Start(level, web);
		string line;
		while ((line = Console.ReadLine()) != null && Command(line)) { }
	}

	/// <summary>Sets the platform (with web user info, a web player in a Kongregate page), loads the
	/// level and runs its first frame.</summary>
	public static void Start(int level, string web)
	{
		Engine.Levels[0] = Levels.Menu;
		Engine.Levels[1] = Levels.Hanoi;
		Engine.Levels[2] = Levels.Toh;
		Engine.Levels[3] = Levels.Samples;
		Application.isWebPlayer = web != null;
		Application.platform = web != null ? RuntimePlatform.WindowsWebPlayer : RuntimePlatform.IPhonePlayer;
		// The page answers initAPI by sending the user info to the object and method that it names.
		Engine.Page = web == null ? null : (Action<string>)(script =>
		{
			Match call = Regex.Match(script, @"initAPI\('(\w+)', '(\w+)'\)");
			if (call.Success) GameObject.Find(call.Groups[1].Value).SendMessage(call.Groups[2].Value, web);
		});
		Application.LoadLevel(level);
		Engine.Frame(k_Frame);
	}

	/// <summary>Runs one command, then one frame (wait: as many as its seconds take). False on quit.</summary>
	public static bool Command(string line)
	{
		string[] words = line.Trim().Split(' ');
		string arg = words.Length > 1 ? words[1] : null;
		GameObject go = arg == null ? null : GameObject.Find(arg);
		float seconds = k_Frame;
		switch (words[0])
		{
			case "quit":
				return false;
			case "look":
				Look();
				break;
			case "wait":
				if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) Console.WriteLine("Not a number of seconds: " + arg);
				break;
			case "click":
				if (go != null)
				{
					go.SendMessage("OnMouseUp");
					go.SendMessage("OnClick");
				}
				else if (Engine.Gui.Contains("[" + arg + "]")) Engine.GuiClick = arg;
				else Console.WriteLine("Nothing to click named " + arg);
				break;
			case "touch":
				if (go == null)
				{
					Console.WriteLine("Nothing to touch named " + arg);
					break;
				}
				Vector3 point = Camera.main.WorldToScreenPoint(go.transform.position);
				Input.touches = new Touch[] { new Touch { position = new Vector2(point.x, point.y), phase = TouchPhase.Ended } };
				break;
			case "select":
				UIPopupList list = go == null ? null : go.GetComponent<UIPopupList>();
				if (list != null && words.Length > 2 && list.items.Contains(words[2])) list.value = words[2];
				else Console.WriteLine("No popup list " + arg + " with that item");
				break;
			default:
				Console.WriteLine("Unknown command: " + line);
				break;
		}
		for (int frames = Math.Max(1, (int)Math.Round(seconds / k_Frame)); frames > 0; frames--) Engine.Frame(k_Frame);
		// A level that the frame asked for is built before the next command.
		if (Engine.PendingLevel >= 0) Engine.Frame(k_Frame);
		return true;
	}

	/// <summary>Prints each object active in the hierarchy with its position, rotation, text, popup
	/// value or texture, then the GUI lines.</summary>
	static void Look()
	{
		foreach (GameObject go in Engine.Objects)
		{
			if (!go.activeInHierarchy) continue;
			string line = go.name + " " + go.transform.position;
			if (go.transform.rotation != Quaternion.identity) line += " rotation " + go.transform.eulerAngles;
			TextMesh mesh = go.GetComponent<TextMesh>();
			TMPro.TextMeshPro pro = go.GetComponent<TMPro.TextMeshPro>();
			UILabel label = go.GetComponent<UILabel>();
			UIPopupList list = go.GetComponent<UIPopupList>();
			if (mesh != null) line += " \"" + mesh.text + "\"";
			if (pro != null) line += " \"" + pro.text + "\"";
			if (label != null) line += " \"" + label.text + "\"";
			if (list != null) line += " [" + list.value + "]";
			if (go.renderer != null && go.renderer.material.mainTexture != null) line += " " + go.renderer.material.mainTexture.name;
			Console.WriteLine(line);
		}
		foreach (string gui in Engine.Gui) Console.WriteLine(gui);
	}
}
