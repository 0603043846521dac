// A level: moving, padlocks and the door, pause and replay, sounds and ads.
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Xunit;

public class LevelTests {
	// The character's x and z and its Animator's x, and the camera's x, from a look.
	static (float x, float z, int anim, float cam) Craft(string look) {
		// The leading newline ties the match to a line that starts with "Craft ", so "Craft/Body"
		// lines are skipped. It takes the first and third numbers of the position, skipping the
		// middle one, and the digit after " x ". For example "\nCraft (-1.20, 0.00, 1.50) x 1"
		// gives x -1.2, z 1.5 and anim 1; the camera value is the first number after "Main Camera
		// (".
		Match m = Regex.Match(look, @"\nCraft \((\S+), \S+, (\S+)\) x (\d)");
		return (float.Parse(m.Groups[1].Value), float.Parse(m.Groups[2].Value), int.Parse(m.Groups[3].Value),
			float.Parse(Regex.Match(look, @"Main Camera \((\S+),").Groups[1].Value));
	}

	/// <summary>
	/// Starts a fresh game, runs the given menu commands first, then starts the level from button 7
	/// and hands back its padlock count. With no commands, Run sends only its closing tap. The
	/// caller owns the Game and disposes it.
	/// </summary>
	static Game Level(out int padlocks, params string[] before) {
		Game g = new();
		g.Run(before);
		padlocks = g.Play("tap 7");
		return g;
	}

	[Fact]
	public void DragWalksReleaseStopsAndTheFlipTurnsTheWay() {
		using Game g = Level(out _);
		// a is read right after the drag and b one look later, so walking must keep raising x
		// while z holds at 1.5 and the camera follows.
		var a = Craft(g.Run("drag 200 250", "look"));
		var b = Craft(g.Run("look"));
		Assert.Equal(1, a.anim);
		Assert.True(b.x > a.x && a.x > -1.5f && b.z == 1.5f && b.cam > a.cam);
		var c = Craft(g.Run("release", "look"));
		Assert.Equal(0, c.anim);
		var still = Craft(g.Run("look"));
		Assert.Equal((c.x, c.z), (still.x, still.z));
		// After tap 11 the same drag must carry x below the point where the character stopped.
		var d = Craft(g.Run("tap 11", "drag 200 250", "look"));
		Assert.True(d.x < c.x);
	}

	[Fact]
	public void BreakingEveryPadlockOpensTheDoorToTheWin() {
		using Game g = Level(out int n);
		// With padlocks still standing, touching the door brings no end screen.
		Assert.DoesNotContain("UIFin", g.Run("touch puerta(Clone)", "wait 1"));
		// Two touches in a row break only one padlock: the second finds nothing to touch, so the
		// count drops to n-1 and not n-2, and the Animator shows 2.
		string once = g.Run("touch Moneda(Clone)", "touch Moneda(Clone)", "look");
		Assert.Contains($"Padlocks: X {n - 1}\n", once);
		Assert.Contains("nothing to touch", once);
		Assert.DoesNotContain($"X {n - 2}\n", once);
		Assert.Equal(2, Craft(once).anim);
		// The wait lets the character be touched again before Break touches the other n-1
		// padlocks, one second apart.
		g.Send("wait 1");
		string broken = g.Break(n - 1);
		Assert.Contains("Padlocks: X 0\n", broken);
		Assert.Contains("sound fx4", broken);
		// Only the output after the last "> look" is checked, so earlier touch lines that name a
		// padlock don't count.
		Assert.DoesNotContain("Moneda(Clone)", broken.Substring(broken.IndexOf("> look")));
		Assert.Matches(@"puerta\(Clone\) \(.*\) x 1", broken);
		string time = Game.Time(g.Run("touch puerta(Clone)", "wait 1"));
		Assert.Matches(@"^\d\d:\d\d$", time);
		string after = g.Run("wait 2", "look");
		Assert.DoesNotContain("HUD", after);
		Assert.Contains("UIFin(Clone)/Text (0.00, 0.00, 0.00) text " + time, after);
		// tiempo is stored in seconds; cut to whole seconds it must format as the shown time, e.g.
		// 75.4 gives 75 and "01:15".
		int saved = (int)(float)XDocument.Load(Path.Combine(g.data, "actual.xml")).Root.Element("tiempo");
		Assert.Equal(time, $"{saved / 60:00}:{saved % 60:00}");
	}

	[Fact]
	public void PauseFreezesGameTimeUntilResumeOrMenu() {
		using Game g = Level(out _);
		// The drag starts walking and tap 10 pauses. The position must hold through a one-second
		// wait, and tap 1 must let walking go on.
		var walking = Craft(g.Run("drag 200 250", "tap 10", "look"));
		string paused = g.Run("wait 1", "look");
		Assert.Contains("UIPause(Clone)", paused);
		var frozen = Craft(paused);
		Assert.Equal((walking.x, walking.z), (frozen.x, frozen.z));
		Assert.True(Craft(g.Run("tap 1", "look")).x > walking.x);
		Assert.Contains("scene Menu", g.Run("tap 10", "tap 2"));
	}

	[Fact]
	public void ReplayGivesTheSameMapAndFourANewOne() {
		using Game g = Level(out _, "tap 5", "tap 2", "tap 4", "tap 0");
		// Keeps only the maze, character and floor lines, so the whole map can be compared across
		// loads.
		string[] Look() => g.Run("look").Split('\n').Where(l => l.StartsWith("Maze/") || l.StartsWith("Craft/") || l.StartsWith("Floor")).ToArray();
		string[] first = Look();
		Assert.Contains("scene Juego", g.Run("tap 10", "tap 3"));
		Assert.Equal(first, Look());
		g.Run("tap -1", "tap 10", "tap 4");
		Assert.NotEqual(first.Where(l => l.StartsWith("Maze/")), Look().Where(l => l.StartsWith("Maze/")));
	}

	[Fact]
	public void ReplayOfAWonMapCountsDownToLevelFailed() {
		using Game g = Level(out int n);
		string time = Game.Time(g.Win(n));
		Assert.Contains("than <color=#F9C094FF>" + time + "</color>", g.Run("tap 3"));
		// Waits the won time in seconds plus two: "01:15" gives "wait 77", which outlasts the
		// countdown to beat that time.
		string lost = g.Run("tap -1", "wait " + (int.Parse(time[..2]) * 60 + int.Parse(time[3..]) + 2));
		Assert.Contains("Title: Level Failed!", lost);
		Assert.Contains("Text: time is up!", lost);
	}

	[Fact]
	public void HighClipsAreNotCutAndSoundOffIsSilent() {
		// The first game checks that the padlock's fx3 is not cut by the fx0 of a tap right after
		// it, while fx0 still plays a second later. The second game first taps 2, 1, 0 on the
		// menu, the taps that MenuTests shows turning sound OFF, and must print no sound at all.
		using (Game g = Level(out _)) {
			string hit = g.Run("touch Moneda(Clone)", "tap 11");
			Assert.Contains("sound fx3", hit);
			Assert.DoesNotContain("sound fx0", hit);
			Assert.Contains("sound fx0", g.Run("wait 1", "tap 11"));
		}
		using (Game g = Level(out _, "tap 2", "tap 1", "tap 0")) {
			Assert.DoesNotContain("sound", g.Run("tap 10", "tap 1", "touch Moneda(Clone)", "wait 1"));
		}
	}

	[Fact]
	public void TwoWinsWithinAMinuteAskForTheAdOnce() {
		using Game g = Level(out int n);
		// The second level's padlocks are read from the briefing that tap 4 prints; winning it
		// straight after the first win must not ask for interact 3 again.
		Assert.Contains("activity interact 3", g.Win(n));
		string second = g.Run("tap 4");
		Assert.Contains("activity interact 6", second);
		g.Run("tap -1");
		Assert.DoesNotContain("activity interact 3", g.Win(Game.Padlocks(second)));
	}
}
