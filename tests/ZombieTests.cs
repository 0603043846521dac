// The zombie mode.
using System.Text.RegularExpressions;
using Xunit;

public class ZombieTests {
	/// <summary>
	/// The briefing is the output of tap 12 then tap 7.
	/// </summary>
	static Game Zombies(out string briefing) {
		Game g = new();
		briefing = g.Run("tap 12", "tap 7");
		return g;
	}

	/// <summary>
	/// Keeps only the zombie lines directly under Maze.
	/// </summary>
	static string[] Lines(string look) => look.Split('\n').Where(l => l.StartsWith("Maze/Zombie(Clone) ")).ToArray();

	[Fact]
	public void ZombiesWakeAtStartInAClosedMazeWithGaps() {
		using Game g = Zombies(out string briefing);
		Assert.Contains("let them <color=#F9C094FF>catch you</color>", briefing);
		var (walls, ancho, largo) = Game.Walls(g.Objects());
		Game.AssertClosed(walls, ancho, largo);
		// Fewer walls than a perfect maze, so the maze has loops.
		Assert.True(walls.Count < Game.Perfect(ancho, largo));
		string[] asleep = Lines(g.Run("look"));
		Assert.NotEmpty(asleep);
		Assert.All(asleep, z => Assert.EndsWith(" x 0", z));
		// Before the start, touching a zombie does nothing and the zombies don't move.
		Assert.Contains("nothing to touch", g.Run("touch Zombie(Clone)"));
		Assert.Equal(asleep, Lines(g.Run("look")));
		string[] awake = Lines(g.Run("tap -1", "look"));
		Assert.All(awake, z => Assert.EndsWith(" x 1", z));
		// Each line is cut at its last ')', dropping the " x n" part, so only the positions are
		// compared, and every zombie must have moved.
		Assert.All(awake.Zip(asleep), p => Assert.NotEqual(p.First[..p.First.LastIndexOf(')')], p.Second[..p.Second.LastIndexOf(')')]));
	}

	[Fact]
	public void CaughtEndsTheGame() {
		using Game g = Zombies(out _);
		// Once caught, the character's Animator shows 6, and two looks in a row show the zombies
		// standing still.
		string caught = g.Run("tap -1", "wait 1", "touch Zombie(Clone)", "wait 1", "look");
		Assert.Contains("Title: Game Over", caught);
		Assert.Contains("Text: Caught by Zombies!", caught);
		Assert.Matches(@"\nCraft \(.*\) x 6\n", caught);
		Assert.Equal(Lines(caught), Lines(g.Run("look")));
	}

	[Fact]
	public void ReplayKeepsTheZombiesWhereTheyWere() {
		using Game g = Zombies(out _);
		string[] first = g.Maze();
		// Replaying from the pause screen must rebuild the same maze, zombies included.
		Assert.Contains("scene zombie", g.Run("tap -1", "tap 10", "tap 3"));
		Assert.Equal(first, g.Maze());
	}
}
