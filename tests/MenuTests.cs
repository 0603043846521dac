// The menu, the settings, the custom screen and a generated maze level.
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Xunit;

public class MenuTests {
	[Fact]
	public void MenuLoadsTheLevelsAndGoesBack() {
		using Game g = new();
		// The music line ends the menu's start-up output, and the launch must have asked for
		// interact 2 before it.
		Assert.Contains("activity interact 2", g.Until("^sound music$"));
		string asks = g.Run("tap 0", "tap 1");
		Assert.Contains("activity interact 4", asks);
		Assert.Contains("activity interact 5", asks);
		Assert.Contains("no button 7", g.Run("tap 3", "tap 6", "tap 7"));
		// The zombie maze, from tap 12 then 8, is 15 to 17 cells wide, while the level from button
		// 7 is 9 to 11.
		Assert.Contains("scene zombie", g.Run("tap 12", "tap 8"));
		Assert.InRange(Game.Walls(g.Objects()).ancho, 15, 17);
		Assert.Contains("scene Menu", g.Run("tap -1", "tap 10", "tap 2"));
		Assert.Contains("scene Juego", g.Run("tap 3", "tap 7"));
		Assert.InRange(Game.Walls(g.Objects()).ancho, 9, 11);
	}

	[Fact]
	public void SettingsAreSavedAndShownAgain() {
		using Game g = new();
		Assert.Contains("text UI/Sound: Sound OFF", g.Run("tap 2", "tap 1"));
		Assert.Contains("text UI/Control: Control RIGHT", g.Run("tap 2"));
		// Both settings are written as 1 to PlayerPrefs.txt in the game's own data folder.
		string prefs = File.ReadAllText(Path.Combine(g.data, "PlayerPrefs.txt"));
		Assert.Contains("sonido=1", prefs);
		Assert.Contains("control=1", prefs);
		string asks = g.Run("tap 3", "tap 4");
		Assert.Contains("activity interact 10", asks);
		Assert.Contains("activity interact 11", asks);
		string again = g.Run("tap 0", "tap 2");
		Assert.Contains("text UI/Sound: Sound OFF", again);
		Assert.Contains("text UI/Control: Control RIGHT", again);
		// With Control RIGHT, the joystick and button 11 sit on the right of the HUD, and no
		// object named Left is active.
		string hud = g.Run("tap 0", "tap 3", "tap 7", "tap -1", "look");
		Assert.Contains("HUD/JoystickRight/Bolita", hud);
		Assert.Contains("HUD/ButtonsRight/Button11", hud);
		Assert.DoesNotContain("Left", hud);
	}

	[Fact]
	public void CustomWrapsAndKeepsTheChoice() {
		using Game g = new();
		// Also asserts that exactly one body line is shown, so a change of choice never leaves two
		// bodies. Returns the body texture and the world texture.
		string Look() {
			string look = g.Run("look");
			Assert.Single(Regex.Matches(look, @"Craft\(Clone\)/Body"));
			return Regex.Match(look, @"Craft\(Clone\)/Body \(.*\) texture (\S+)").Groups[1].Value + " "
				+ Regex.Match(look, @"Mundo\(Clone\) \(.*\) texture (\S+)").Groups[1].Value;
		}
		g.Run("tap 5");
		Assert.Equal("baseball u2", Look());
		g.Run("tap 2", "tap 4");
		Assert.Equal("random ran2", Look());
		g.Run("tap 1", "tap 3");
		Assert.Equal("baseball u2", Look());
		// Leaving with tap 0 and coming back with tap 5 must keep the last choice.
		g.Run("tap 2", "tap 4", "tap 0", "tap 5");
		Assert.Equal("random ran2", Look());
	}

	[Fact]
	public void LevelIsAClosedPerfectMazeWithOneDoor() {
		using Game g = new();
		int padlocks = Game.Padlocks(g.Run("tap 5", "tap 1", "tap 3", "tap 0", "tap 3", "tap 7"));
		string look = g.Run("look");
		Assert.Matches(@"\nCraft/Body \(.*\) texture zombie\n", look);
		Assert.Matches(@"\nFloor \(.*\) texture a1\n", look);
		Assert.Matches(@"\nMaze/pared\(Clone\) \(.*\) texture a2\n", look);
		XElement[] objects = g.Objects();
		var (walls, ancho, largo) = Game.Walls(objects);
		Assert.InRange(ancho, 9, 11);
		Assert.InRange(largo, 9, 11);
		Game.AssertClosed(walls, ancho, largo);
		// Exactly one object has tipo 2, the door, and the tipo 1 objects match the padlocks in
		// the briefing.
		Assert.Single(objects, o => (int)o.Element("tipo") == 2);
		Assert.Equal(padlocks, objects.Count(o => (int)o.Element("tipo") == 1));
		// A tree: every cell reached from the start, with one wall fewer than all for each other cell.
		Assert.Equal(Game.Perfect(ancho, largo), walls.Count);
		// Breadth-first search from cell (0, 0). A step is taken only where the wall between the
		// two cells is absent: (c, r, true) to the left, (c+1, r, true) to the right, (c, r,
		// false) below and (c, r+1, false) above. For a 10 by 10 maze, Perfect gives 200 + 20 - 99
		// = 121 walls.
		HashSet<(int, int)> seen = new() { (0, 0) };
		Queue<(int c, int r)> queue = new(seen);
		while (queue.Count > 0) {
			var (c, r) = queue.Dequeue();
			foreach (var (n, wall) in new[] { ((c - 1, r), (c, r, true)), ((c + 1, r), (c + 1, r, true)), ((c, r - 1), (c, r, false)), ((c, r + 1), (c, r + 1, false)) })
				if (!walls.Contains(wall) && seen.Add(n)) queue.Enqueue(n);
		}
		Assert.Equal(ancho * largo, seen.Count);
		string[] names = { "pared(Clone)", "Moneda(Clone)", "puerta(Clone)" };
		string[] maze = g.Maze();
		// There is one maze line per object, in the order of actual.xml, each naming the object by
		// its tipo and giving its position as Position formats it.
		Assert.Equal(objects.Length, maze.Length);
		for (int i = 0; i < maze.Length; i++) Assert.StartsWith("Maze/" + names[(int)objects[i].Element("tipo")] + " " + Position(objects[i]) + " ", maze[i]);
	}

	/// <summary>
	/// Two decimals in the invariant culture, e.g. "(3.00, 0.00, -6.00)", to match the look output.
	/// </summary>
	static string Position(XElement o) => FormattableString.Invariant(
		$"({(float)o.Element("pos").Element("x"):0.00}, {(float)o.Element("pos").Element("y"):0.00}, {(float)o.Element("pos").Element("z"):0.00})");
}
