using System;
using UnityEngine;

// The game's start: builds the scene, then runs frames of the engine stand-in on commands typed on
// standard input, one a line, until the input ends.
public class Program {

	public static void Main() {
		MainGame mg = Scene.Build();
		Engine.Frame();
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] words = line.Trim().Split(' ', 2);
			switch (words[0]) {
			case "click":
				Engine.click = words[1];
				Engine.Frame();
				break;
			case "hold":
				Input.held.Add(words[1]);
				break;
			case "release":
				Input.held.Remove(words[1]);
				break;
			case "wait":
				for (int i = int.Parse(words[1]); i > 0; i--) {
					Engine.Frame();
				}
				break;
			case "show":
				Show(mg);
				break;
			default:
				Console.WriteLine("commands: click TEXT, hold KEY, release KEY, wait N, show");
				break;
			}
		}
	}
	
	// The state and level, the labels and buttons of the last frame, and in play the grid from x -3
	// to 3 and y 5 down to -3.
	static void Show(MainGame mg) {
		Console.WriteLine(mg.currentState + ", level " + mg.Level);
		Console.WriteLine(string.Join(Environment.NewLine, Engine.screen));
		if (mg.currentState != MainGame.gamestates.play) {
			return;
		}
		char[,] grid = new char[9, 7];
		foreach (Collider c in UnityEngine.Object.FindObjectsOfType<Collider>()) {
			int x = (int)Mathf.Round(c.transform.position.x) + 3, y = 5 - (int)Mathf.Round(c.transform.position.y);
			if (x >= 0 && x < 7 && y >= 0 && y < 9) {
				grid[y, x] = Cell(c.gameObject);
			}
		}
		for (int y = 0; y < 9; y++) {
			string row = "";
			for (int x = 0; x < 7; x++) {
				row += grid[y, x] == '\0' ? '.' : grid[y, x];
			}
			Console.WriteLine(row);
		}
	}
	
	static char Cell(GameObject g) {
		DigBlock block = g.GetComponent<DigBlock>();
		if (block != null) {
			return block.life < block.maxLife ? '+' : '#';
		}
		return g.GetComponent<Player>() != null ? 'P' : g.GetComponent<Cartridge>() != null ? 'C' : g.GetComponent<DirtBall>() != null ? 'o' : g.GetComponent<MetalBall>() != null ? '@' : '|';
	}
}
