// Stand-in for the maze game's maps server, kept in memory for as long as it runs.
// GET /maze/get.aspx answers one stored map, the XML as uploaded with its <ids> set to the map's
// number, or an empty body when it holds none. POST /maze/set.aspx?n=N with the form file "uno"
// stores a new map under the next number when N is 0, and replaces map N otherwise.
// Start it on this machine: dotnet run --project stubs/MazeServer -- --urls http://127.0.0.1:5080
using System.Xml.Linq;

var app = WebApplication.Create(args);
var maps = new List<string>();

app.MapGet("/maze/get.aspx", () => {
	lock (maps) {
		if (maps.Count == 0) return "";
		int n = Random.Shared.Next(maps.Count);
		XDocument map = XDocument.Parse(maps[n]);
		map.Root.Element("ids").Value = (n + 1).ToString();
		return map.ToString();
	}
});

app.MapPost("/maze/set.aspx", async (int n, HttpRequest request) => {
	IFormFile file = (await request.ReadFormAsync()).Files["uno"];
	if (file == null) return Results.BadRequest();
	string map = await new StreamReader(file.OpenReadStream()).ReadToEndAsync();
	lock (maps) {
		if (n == 0) maps.Add(map);
		else if (n <= maps.Count) maps[n - 1] = map;
		else return Results.NotFound();
		return Results.Text((n == 0 ? maps.Count : n).ToString());
	}
});

app.Run();
