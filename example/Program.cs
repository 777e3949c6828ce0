// The start: does the engine's part only. It loads a level, feeds typed input and runs frames.
using System;
using System.Linq;
using UnityEngine;

public static class Program {
	const string Help = "commands: point [NAME] | hold KEY | release KEY | axis NAME VALUE | run N";

	public static void Main(string[] args) {
		Host.levels = Levels.Build;
		Host.Load(args.Length > 0 ? int.Parse(args[0]) : 0);
		Console.WriteLine(Status());
		string line;
		while (!Application.quit && (line = Console.ReadLine()) != null) {
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			var rest = string.Join(" ", words.Skip(1));
			switch (words.FirstOrDefault()) {
				case "point": Host.pointer = rest == "" ? null : rest; break;
				case "hold": Input.Hold(rest, true); break;
				case "release": Input.Hold(rest, false); break;
				case "axis" when words.Length > 2 && float.TryParse(words[^1], out var value): Input.SetAxis(string.Join(" ", words[1..^1]), value); break;
				case "run" when words.Length == 2 && int.TryParse(words[1], out var frames):
					for (int i = 0; i < frames && !Application.quit; i++) Host.Frame();
					Console.WriteLine(Status());
					break;
				case null: break;
				default: Console.WriteLine(Help); break;
			}
		}
		if (Application.quit) Console.WriteLine("quit");
	}

	public static string Status() {
		var j3 = GameObject.Find("J3");
		var player = j3 == null ? null : j3.GetComponent<J3>();
		var enemies = string.Join(", ", J3.GetEnemyList().Select(e => e == null ? "gone" : e.name));
		var scene = Host.Live().Where(g => g.transform.parent == null).GroupBy(g => g.name).Select(g => g.Count() == 1 ? g.Key : g.Key + " x" + g.Count());
		return $"frame {Host.frame} | level {Application.loadedLevel} | {Cam.gameState}"
			+ (player == null ? "" : $" | J3 health {player.GetHealth()} ammo {player.GetAmmo()} missiles {player.GetMissleAmmo()} at {j3.transform.position}")
			+ $" | target {J3.GetCurrentTarget()} of [{enemies}] | scene: {string.Join(", ", scene)}";
	}
}
