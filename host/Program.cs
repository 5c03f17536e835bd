using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: does what the engine's player does. It builds the scenes through Builder, runs frames and
/// feeds the mouse and keys that the commands give, printing the trace as it goes.
/// Usage: dotnet run --project host [-- [--editor] [--www-host http://127.0.0.1:PORT] [SCRIPT]]
/// </summary>
public static class Host {

	public static void Main(string[] args){
		TextReader input = Console.In;
		for (int i = 0; i < args.Length; i++) {
			if (args[i] == "--editor") {
				Application.isEditor = true;
			} else if (args[i] == "--www-host" && i + 1 < args.Length) {
				WWW.redirectHost = args[++i];
			} else {
				input = new StreamReader(args[i]);
			}
		}
		Start(Application.isEditor, DioramaInfo.startScene);
		string line;
		while ((line = input.ReadLine()) != null && !Player.quitRequested) {
			if (!Command(line.Trim())) {
				break;
			}
		}
	}

	/// <summary>
	/// Starts the program at SCENE.
	/// </summary>
	public static void Start(bool editor, string scene){
		Player.Reset();
		Application.isEditor = editor;
		// The program's web requests stay on this machine: a closed port unless --www-host or a test names a server.
		WWW.redirectHost ??= "http://127.0.0.1:9";
		Player.builder = Builder.Build;
		Application.LoadLevel(scene);
		Player.Frame();
	}

	/// <summary>
	/// Runs one command; false for quit.
	/// </summary>
	public static bool Command(string line){
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) {
			return true;
		}
		string rest = line.Substring(w[0].Length).Trim();
		switch (w[0]) {
		case "frames":
			Player.Frames(int.Parse(rest));
			break;
		case "click":
			if (w.Length == 3 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)) {
				Click(x, Num(w[2]));
			} else if (!Click(rest)) {
				Console.WriteLine("no control: " + rest);
			}
			break;
		case "drag":
			Drag(Num(w[1]), Num(w[2]), Num(w[3]), Num(w[4]), w.Length > 5 ? int.Parse(w[5]) : 0);
			break;
		case "scroll":
			Player.Scroll(Num(rest));
			Player.Frame();
			break;
		case "key":
			if (Enum.TryParse(rest, out KeyCode key)) {
				Player.KeyDown(key);
				Player.Frame();
			} else {
				Console.WriteLine("no key: " + rest);
			}
			break;
		case "screen":
			foreach (Player.Control c in Player.controls) {
				Console.WriteLine(c.kind + " \"" + c.text + "\" " + c.rect);
			}
			break;
		case "scene":
			Application.LoadLevel(rest);
			Player.Frame();
			break;
		case "quit":
			return false;
		default:
			Console.WriteLine("unknown command: " + w[0]);
			break;
		}
		return true;
	}

	private static float Num(string s){
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Clicks the middle of the control drawn last frame with that text.
	/// </summary>
	public static bool Click(string text){
		Player.Control found = Player.controls.Find(c => c.text == text);
		if (found == null) {
			return false;
		}
		Click(found.rect.x + found.rect.width / 2, found.rect.y + found.rect.height / 2);
		return true;
	}

	public static void Click(float x, float y){
		Player.MouseMove(x, y);
		Player.MouseDown(x, y);
		Player.Frame();
		Player.MouseUp(x, y);
		Player.Frame();
	}

	/// <summary>
	/// Drags with BUTTON: 0 the left, 1 the right.
	/// </summary>
	public static void Drag(float x1, float y1, float x2, float y2, int button = 0){
		const int steps = 5;
		Player.MouseMove(x1, y1);
		Player.MouseDown(x1, y1, button);
		Player.Frame();
		for (int i = 1; i <= steps; i++) {
			Player.MouseMove(x1 + (x2 - x1) * i / steps, y1 + (y2 - y1) * i / steps);
			Player.Frame();
		}
		Player.MouseUp(x2, y2, button);
		Player.Frame();
	}
}
