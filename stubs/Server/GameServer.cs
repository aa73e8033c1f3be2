// Stand-in for the game's web server (not its code): keeps users and scores in memory and answers
// the GET requests of src/WebServices.cs, matched on the last path segment, with JSON computed from
// them (all values strings), as shared/DESIGN.md "Game server stand-in" describes. "/" answers 200.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading;

public class GameServer
{
	class User { public string Id, Name, Email, Password, AgeGroup; }
	class Round { public User U; public int Game, Mode, Points, Time; public double Accuracy; }
	class Stat { public User U; public int Points; public double P2; }

	// Profile order: Fruit Drop, Memory Box, Treasure Pot, Puzzle Ball.
	static readonly int[] ProfileGames = { 2, 1, 3, 4 };
	static readonly JsonSerializerOptions Opts = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
	readonly List<User> users = new List<User>();
	readonly List<Round> rounds = new List<Round>();
	readonly HttpListener listener = new HttpListener();
	Dictionary<string, string> q;

	public int Port { get; private set; }
	public string Url { get { return "http://127.0.0.1:" + Port; } }

	public GameServer(int port)
	{
		if (port == 0) {
			TcpListener t = new TcpListener(IPAddress.Loopback, 0);
			t.Start();
			port = ((IPEndPoint)t.LocalEndpoint).Port;
			t.Stop();
		}
		Port = port;
		listener.Prefixes.Add(Url + "/");
	}

	public void Start()
	{
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	public void Stop()
	{
		listener.Close();
	}

	// One request at a time, so the lists need no lock.
	void Serve()
	{
		while (true) {
			HttpListenerContext c;
			try { c = listener.GetContext(); } catch (Exception) { return; }
			int status = 200;
			string body;
			try { body = Answer(c.Request.RawUrl, ref status); } catch (Exception e) { status = 500; body = e.Message; }
			byte[] b = Encoding.UTF8.GetBytes(body);
			try {
				c.Response.StatusCode = status;
				c.Response.ContentType = "application/json; charset=utf-8";
				c.Response.ContentLength64 = b.Length;
				c.Response.OutputStream.Write(b, 0, b.Length);
				c.Response.Close();
			} catch (Exception) { }
		}
	}

	string Answer(string raw, ref int status)
	{
		int qi = raw.IndexOf('?');
		string path = (qi < 0 ? raw : raw.Substring(0, qi)).TrimEnd('/');
		q = new Dictionary<string, string>();
		foreach (string kv in (qi < 0 ? "" : raw.Substring(qi + 1)).Split('&', StringSplitOptions.RemoveEmptyEntries)) {
			int e = kv.IndexOf('=');
			q[Uri.UnescapeDataString(e < 0 ? kv : kv.Substring(0, e))] = e < 0 ? "" : Uri.UnescapeDataString(kv.Substring(e + 1));
		}
		switch (path.Substring(path.LastIndexOf('/') + 1)) {
			case "": return "OK";
			case "login": return Login();
			case "register": return Register();
			case "forgotpassword": return ByEmail(P("email")) != null ? Brain("res_code", "1", "res_msg", "A new password has been sent to your email.") : Fail("Please enter valid email and password.");
			case "profile": return Profile();
			case "savescore": return SaveScore();
			case "pointleaderboard": return PointBoard();
			case "percentleaderboard": return PercentBoard();
			case "topageleaderboard": return TopAgeBoard();
			case "agegroupleaderboard": return AgeGroupBoard();
		}
		status = 404;
		return "";
	}

	string Login()
	{
		User u = ByEmail(P("email"));
		if (u == null) return Fail("You are not a registered user.");
		if (u.Password != P("password")) return Fail("Please enter valid email and password.");
		return Brain("res_code", "1", "res_msg", "Login successful.", "UserID", u.Id);
	}

	string Register()
	{
		int min, max;
		if (P("username") == "" || P("email") == "" || P("password") == "" || !int.TryParse(P("minage"), out min) | !int.TryParse(P("maxage"), out max))
			return Fail("Please enter valid details.");
		if (ByEmail(P("email")) != null) return Fail("Email id already in taken.");
		if (users.Exists(x => string.Equals(x.Name, P("username"), StringComparison.OrdinalIgnoreCase))) return Fail("The user name is already exists.");
		User u = new User { Id = N(users.Count + 1), Name = P("username"), Email = P("email"), Password = P("password"), AgeGroup = min + "-" + max };
		users.Add(u);
		return Brain("res_code", "1", "res_msg", "Registration successful.", "UserID", u.Id);
	}

	string SaveScore()
	{
		User u = users.Find(x => x.Id == P("userid"));
		int g, m, p, t;
		double a;
		if (u == null) return Fail("You are not a registered user.");
		if (!GameMode(out g, out m) | !int.TryParse(P("points"), out p) | !int.TryParse(P("time"), out t)
			| !double.TryParse(P("accuracy"), NumberStyles.Float, CultureInfo.InvariantCulture, out a))
			return Fail("Invalid score.");
		rounds.Add(new Round { U = u, Game = g, Mode = m, Points = p, Time = t, Accuracy = a });
		return Brain("res_code", "1", "res_msg", "Score saved.");
	}

	// points summed; P2 = average accuracy (Fruit Drop) or average time in seconds (the others).
	// Only users with at least one round in the game and mode, in order of registration.
	List<Stat> Stats(int g, int m)
	{
		return users.Select(u => rounds.FindAll(r => r.U == u && r.Game == g && r.Mode == m))
			.Where(rs => rs.Count > 0)
			.Select(rs => new Stat { U = rs[0].U, Points = rs.Sum(r => r.Points), P2 = g == 2 ? rs.Average(r => r.Accuracy) : rs.Average(r => (double)r.Time) })
			.ToList();
	}

	string Profile()
	{
		User u = users.Find(x => x.Id == P("userid"));
		if (u == null) return "";
		Dictionary<string, object> modes = new Dictionary<string, object>();
		for (int m = 0; m < 2; m++)
			modes[m == 0 ? "easy" : "hard"] = Obj("game", ProfileGames.Select(g => ProfileGame(u, g, m)).ToList());
		return Json(Obj("usermail", u.Email, "UserName", u.Name, "AgeGroup", u.AgeGroup, "PROFILE", modes));
	}

	// Ranks: 1 + the number of users strictly better, among all and among the user's age group.
	Dictionary<string, object> ProfileGame(User u, int g, int m)
	{
		List<Stat> all = Stats(g, m);
		Stat me = all.Find(x => x.U == u);
		if (me == null)
			return Obj("points", "0", "agegrouprank", "-", "overallrank", "-", "points2", "0", "points2agegrouprank", "-", "points2overallrank", "-");
		List<Stat> grp = all.FindAll(x => Group(x.U.AgeGroup) == Group(u.AgeGroup));
		Func<Stat, bool> morePoints = x => x.Points > me.Points;
		Func<Stat, bool> better2 = x => g == 2 ? x.P2 > me.P2 : x.P2 < me.P2;
		return Obj("points", N(me.Points), "agegrouprank", N(grp.Count(morePoints) + 1), "overallrank", N(all.Count(morePoints) + 1),
			"points2", F(me.P2), "points2agegrouprank", N(grp.Count(better2) + 1), "points2overallrank", N(all.Count(better2) + 1));
	}

	string PointBoard()
	{
		int g, m;
		if (!GameMode(out g, out m)) return Fail("Invalid game.");
		return Board("leaderboard", Stats(g, m).OrderByDescending(x => x.Points).Select(x => Obj("username", x.U.Name, "points", N(x.Points))));
	}

	string PercentBoard()
	{
		int g, m;
		if (!GameMode(out g, out m)) return Fail("Invalid game.");
		List<Stat> s = Stats(g, m);
		if (g == 2)
			return Board("leaderboard", s.OrderByDescending(x => x.P2).Select(x => Obj("username", x.U.Name, "Accuracy", F(x.P2))));
		return Board("leaderboard", s.OrderBy(x => x.P2).Select(x => Obj("username", x.U.Name, "percentage", F(x.P2))));
	}

	// The best user (most points) of each age group, most points first.
	string TopAgeBoard()
	{
		int g, m;
		if (!GameMode(out g, out m)) return Fail("Invalid game.");
		return Board("AgeGroup", Stats(g, m).GroupBy(x => Group(x.U.AgeGroup)).Select(grp => grp.OrderByDescending(x => x.Points).First())
			.OrderByDescending(x => x.Points).Select(x => Obj("username", x.U.Name, "point", N(x.Points), "AgeKey", x.U.AgeGroup)));
	}

	string AgeGroupBoard()
	{
		int g, m;
		if (!GameMode(out g, out m)) return Fail("Invalid game.");
		string a = Group(P("agegroup"));
		return Board("leaderboard", Stats(g, m).Where(x => Group(x.U.AgeGroup) == a).OrderByDescending(x => x.Points)
			.Select(x => Obj("username", x.U.Name, "age", N(x.Points))));
	}

	// "21-25" stays; any group from 50 up ("50-100", "50+") is "50+".
	static string Group(string ageGroup)
	{
		int min;
		return int.TryParse(ageGroup.Split('-', '+')[0].Trim(), out min) && min >= 50 ? "50+" : ageGroup;
	}

	bool GameMode(out int g, out int m)
	{
		return int.TryParse(P("game"), out g) & int.TryParse(P("mode"), out m) && g >= 1 && g <= 4 && (m == 0 || m == 1);
	}

	User ByEmail(string email)
	{
		return users.Find(x => string.Equals(x.Email, email, StringComparison.OrdinalIgnoreCase));
	}

	string P(string key)
	{
		string v;
		return q.TryGetValue(key, out v) ? v : "";
	}

	static string N(int v) { return v.ToString(CultureInfo.InvariantCulture); }
	static string F(double v) { return Math.Round(v, 2).ToString(CultureInfo.InvariantCulture); }
	static string Json(object o) { return JsonSerializer.Serialize(o, Opts); }
	static string Fail(string msg) { return Brain("res_code", "0", "res_msg", msg); }
	static string Brain(params object[] kv) { return Json(Obj("Brain", Obj(kv))); }
	static string Board(string key, IEnumerable<Dictionary<string, object>> rows) { return Brain("res_code", "1", key, rows.ToList()); }

	static Dictionary<string, object> Obj(params object[] kv)
	{
		Dictionary<string, object> d = new Dictionary<string, object>();
		for (int i = 0; i < kv.Length; i += 2) d[(string)kv[i]] = kv[i + 1];
		return d;
	}

	// --port N (default 5080). Runs until killed, or until standard input closes after a line was
	// read; with standard input at its end from the start (started in the background) it waits forever.
	public static void Main(string[] args)
	{
		int i = Array.IndexOf(args, "--port");
		GameServer s = new GameServer(i >= 0 && i + 1 < args.Length ? int.Parse(args[i + 1]) : 5080);
		s.Start();
		Console.WriteLine("server: listening on " + s.Url);
		bool read = false;
		while (Console.In.ReadLine() != null) read = true;
		if (!read) Thread.Sleep(Timeout.Infinite);
		s.Stop();
	}
}
