// The time mode and the upload of won levels, against the maps server stand-in.
using System.Xml.Linq;
using Xunit;

public class ServerTests {
	/// <summary>
	/// Reads tiempo, in seconds, from the root of a map's XML.
	/// </summary>
	static float Tiempo(string map) => (float)XDocument.Parse(map).Root.Element("tiempo");

	// Wins a level of that button; gives its padlocks and time.
	static (int padlocks, string time) Won(Game g, string level, float pause = 1) {
		// The pause is the number of seconds waited after each padlock touch.
		int n = g.Play(level);
		return (n, Game.Time(g.Win(n, pause)));
	}

	[Fact]
	public void WinOfLevelOneUploadsAndItsReplayDoesNot() {
		using Server s = new();
		using Game g = new(s.url);
		// After the win, the server holds one map with ids 1, as many objects as the local
		// actual.xml and the same time.
		int n = Won(g, "tap 8", 2).padlocks;
		string map = s.Map();
		Assert.Equal("1", XDocument.Parse(map).Root.Element("ids").Value);
		Assert.Equal(g.Objects().Length, XDocument.Parse(map).Descendants("Obj").Count());
		Assert.Equal(Tiempo(File.ReadAllText(Path.Combine(g.data, "actual.xml"))), Tiempo(map));
		// Replaying the won map and winning again must leave the server's answer unchanged.
		g.Run("tap 3", "tap -1");
		Assert.Matches(@"\d\d:\d\d", Game.Time(g.Win(n)));
		Assert.Equal(map, s.Map());
	}

	[Fact]
	public void TimeModePlaysTheServersMapToATimeOutAndToAFasterWin() {
		using Server s = new();
		using Game g = new(s.url);
		var (n, time) = Won(g, "tap 8", 2);
		float before = Tiempo(s.Map());
		string briefing = g.Run("tap 2", "tap 4");
		Assert.Contains("than <color=#F9C094FF>" + time + "</color>", briefing);
		Assert.Equal(n, Game.Padlocks(briefing));
		// Waiting two seconds past the server's time lets the countdown run out.
		string lost = g.Run("tap -1", "wait " + (before + 2));
		Assert.Contains("Title: Level Failed!", lost);
		Assert.Contains("Text: time is up!", lost);
		g.Run("tap 2", "tap 4", "tap -1");
		g.Win(n);
		// Five reads in a row must all show the faster win, with ids 1 and a smaller tiempo.
		for (int i = 0; i < 5; i++) {
			Assert.Equal("1", XDocument.Parse(s.Map()).Root.Element("ids").Value);
			Assert.True(Tiempo(s.Map()) < before);
		}
	}

	[Fact]
	public void TimeModeWithAnEmptyServerGoesBackToMenu() {
		using Server s = new();
		using Game g = new(s.url);
		// Winning the level from button 7 uploads nothing, so the server answers with an empty
		// string, and time mode then asks for interact 0 and ends on the Menu scene.
		Won(g, "tap 7");
		Assert.Equal("", s.Map());
		string back = g.Run("tap 2", "tap 4");
		Assert.Contains("activity interact 0", back);
		Assert.Equal("scene Menu", back.Split('\n').Last(l => l.StartsWith("scene ")));
	}
}
