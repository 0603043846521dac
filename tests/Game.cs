// Runs the example as a user does, in its own data folder, and reads what it prints; and runs the
// maps server stand-in on a free port of 127.0.0.1.
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Xunit;

public sealed class Game : IDisposable {
	public readonly string data = Directory.CreateTempSubdirectory("maze").FullName;
	readonly Process process;
	readonly BlockingCollection<string> lines = new();

	public Game(string server = "http://127.0.0.1:9/maze/") {
		process = Start("Example.dll", "--data", data, "--server", server);
		process.OutputDataReceived += (_, e) => { if (e.Data == null) lines.CompleteAdding(); else lines.Add(e.Data); };
		process.BeginOutputReadLine();
	}

	public static Process Start(string dll, params string[] args) {
		ProcessStartInfo info = new("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
		info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, dll));
		foreach (string a in args) info.ArgumentList.Add(a);
		return Process.Start(info);
	}

	public Game Send(params string[] commands) {
		foreach (string c in commands) process.StandardInput.WriteLine(c);
		return this;
	}

	// What it prints until a line matches the pattern, that line included.
	public string Until(string pattern) {
		string read = "";
		while (lines.TryTake(out string line, TimeSpan.FromSeconds(60))) {
			read += line + "\n";
			if (Regex.IsMatch(line, pattern)) return read;
		}
		throw new Exception("never printed " + pattern + " after:\n" + read);
	}

	// What the commands print, up to a tap of a button that no scene has.
	public string Run(params string[] commands) => Send(commands).Send("tap 99").Until("^no button 99$");

	// Picks a level from the menu (7 is levelType 0, 8 is 1) and starts it; gives its padlocks.
	public int Play(string level) {
		int n = Padlocks(Run("tap 3", level));
		Run("tap -1");
		return n;
	}

	// Breaks every padlock of a started level, one a touch, then looks.
	public string Break(int padlocks, float pause = 1) {
		for (int i = 0; i < padlocks; i++) Send("touch Moneda(Clone)", "wait " + pause);
		return Run("look");
	}

	// Breaks every padlock, then walks out through the door.
	public string Win(int padlocks, float pause = 1) {
		Break(padlocks, pause);
		return Run("touch puerta(Clone)", "wait 1");
	}

	public static string Time(string won) => Regex.Match(won, @"UIFin\(Clone\)/Text: (\d\d:\d\d)").Groups[1].Value;

	public static int Padlocks(string briefing) => int.Parse(Regex.Match(briefing, @"Destroys <color=#F9C094FF>(\d+)<").Groups[1].Value);

	// The walls of actual.xml (the door among them) as (column, row, vertical): a wall along x on the
	// lower side of that cell, or along z on its left side; and the maze's sides.
	public static (HashSet<(int, int, bool)> walls, int ancho, int largo) Walls(XElement[] objects) {
		HashSet<(int, int, bool)> walls = new();
		foreach (XElement o in objects.Where(o => (int)o.Element("tipo") != 1 && (int)o.Element("tipo") != 3)) {
			bool vertical = Math.Abs((float)o.Element("rot").Element("y")) > 0.1f;
			int x = (int)Math.Round((float)o.Element("pos").Element("x") / 3), z = (int)Math.Round((float)o.Element("pos").Element("z") / 3);
			walls.Add((vertical ? x + 1 : x, z, vertical));
		}
		return (walls, walls.Where(w => !w.Item3).Max(w => w.Item1) + 1, walls.Max(w => w.Item2));
	}

	// The walls of a perfect maze: all of them, less one for each cell but the first.
	public static int Perfect(int ancho, int largo) => 2 * ancho * largo + ancho + largo - (ancho * largo - 1);

	// Every outer wall stands (the door among them).
	public static void AssertClosed(HashSet<(int, int, bool)> walls, int ancho, int largo) {
		for (int c = 0; c < ancho; c++) Assert.True(walls.Contains((c, 0, false)) && walls.Contains((c, largo, false)));
		for (int r = 0; r < largo; r++) Assert.True(walls.Contains((0, r, true)) && walls.Contains((ancho, r, true)));
	}

	public XElement[] Objects() => XDocument.Load(Path.Combine(data, "actual.xml")).Descendants("Obj").ToArray();

	// The active objects under the maze, as `look` prints them.
	public string[] Maze() => Run("look").Split('\n').Where(l => l.StartsWith("Maze/") && !l.Substring(5).Contains('/')).ToArray();

	public void Dispose() {
		process.Kill();
		process.WaitForExit();
		Directory.Delete(data, true);
	}
}

public sealed class Server : IDisposable {
	public readonly string url;
	readonly Process process;

	public Server() {
		TcpListener l = new(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		url = "http://127.0.0.1:" + port + "/maze/";
		process = Game.Start("MazeServer.dll", "--urls", "http://127.0.0.1:" + port);
		for (int i = 0; i < 100 && Map() == null; i++) Thread.Sleep(100);
	}

	static readonly HttpClient http = new();

	// The server's answer to get.aspx, or null when it doesn't answer.
	public string Map() {
		try { return http.GetStringAsync(url + "get.aspx").Result; } catch (Exception) { return null; }
	}

	public void Dispose() {
		process.Kill();
		process.WaitForExit();
	}
}
