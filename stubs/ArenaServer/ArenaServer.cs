// Stand-in for the arena's PHP server: a plain HTTP server on this machine that keeps players and
// battles in memory and answers each request from what earlier requests stored. The request is
// told by its path (the name of the script field the game sends it from). List replies start with
// a header ending in "}" and one more character, then fields each ending in ";", as the game's
// parsers read them. Paths are "<script>/<field>": the scene points each URL field there.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

public class ArenaServer
{
    class Fighter
    {
        public string Id, Name = "";
        public int Atk, Level, Health, Def, Icon, Points, LvWeapon, Wings, Orange;
        public float Crit, Hit, Evasion, AtkSpeed;
        public int ArenaTotal, ArenaWins, DefendTotal, DefendWins;
    }

    class Battle
    {
        public int Id, Result, Revenged;
        public string Attacker, Defender;
    }

    const string Header = "{arena}\n";
    readonly Dictionary<string, Fighter> fighters = new Dictionary<string, Fighter>();
    readonly List<Battle> battles = new List<Battle>();
    readonly HttpListener listener = new HttpListener();

    public static void Main(string[] args)
    {
        int port = int.Parse(args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("ARENA_PORT") ?? "8765");
        new ArenaServer().Start(port);
        Console.WriteLine("Arena server on http://127.0.0.1:" + port + "/");
        Thread.Sleep(Timeout.Infinite);
    }

    /// <summary>Listens on the loopback port and answers on a background thread.</summary>
    public void Start(int port)
    {
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new Thread(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (HttpListenerException) { return; }
                catch (ObjectDisposedException) { return; }
                Answer(context);
            }
        }) { IsBackground = true }.Start();
    }

    public void Stop() { listener.Close(); }

    void Answer(HttpListenerContext context)
    {
        string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
        var form = HttpUtility.ParseQueryString(body);
        var query = HttpUtility.ParseQueryString(context.Request.Url.Query);
        string reply;
        lock (fighters) reply = Handle(context.Request.Url.AbsolutePath.Trim('/'), name => form[name] ?? query[name] ?? "");
        byte[] bytes = Encoding.UTF8.GetBytes(reply);
        context.Response.ContentType = "text/plain; charset=utf-8";
        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        context.Response.Close();
    }

    static int Int(string s) { return (int)Math.Round(double.Parse(s == "" ? "0" : s, CultureInfo.InvariantCulture)); }
    static float Float(string s) { return float.Parse(s == "" ? "0" : s, CultureInfo.InvariantCulture); }
    static string F(float f) { return f.ToString(CultureInfo.InvariantCulture); }

    Fighter Get(string id) { return fighters.TryGetValue(id, out Fighter f) ? f : null; }

    Fighter GetOrAdd(string id)
    {
        if (!fighters.TryGetValue(id, out Fighter f)) fighters[id] = f = new Fighter { Id = id };
        return f;
    }

    IEnumerable<Fighter> Ranked() { return fighters.Values.OrderByDescending(f => f.Points).ThenBy(f => f.Id, StringComparer.Ordinal); }

    static string Profile(Fighter f)
    {
        return string.Join(";", f.Name, f.Level, f.Points, f.Health, f.Def, f.Atk, F(f.AtkSpeed), F(f.Crit), F(f.Hit), F(f.Evasion), f.Icon, f.Id) + ";";
    }

    static string Looks(Fighter f) { return f.LvWeapon + ";" + f.Wings + ";" + f.Orange + ";"; }

    /// <summary>Answers one request: path names the script and its URL field, get reads a form or query field.</summary>
    public string Handle(string path, Func<string, string> get)
    {
        switch (path)
        {
            case "UpAndLoadData/UploadScorePHP":
                Fighter me = GetOrAdd(get("set_IdI22con"));
                me.Atk = Int(get("set_Atk")); me.Level = Int(get("set_Level")); me.Health = Int(get("set_Health"));
                me.Name = get("set_username"); me.Crit = Float(get("set_Crit")); me.Hit = Float(get("set_Hit"));
                me.Evasion = Float(get("set_Evasion")); me.AtkSpeed = Float(get("set_AtkSpeed")); me.Def = Int(get("set_Def"));
                me.Icon = Int(get("set_IdIcon")); me.Points = Int(get("set_Points")); me.LvWeapon = Int(get("set_LvWeapon"));
                me.Wings = Int(get("set_IDwings")); me.Orange = Int(get("set_Weaponorange"));
                return "Success";
            case "UpAndLoadData/GetPointUserPHP":
                Fighter p = Get(get("set_iduser"));
                return Header + (p == null ? "" : p.Points + ";");
            case "UpAndLoadData/GetWinrateUserPHP":
                Fighter w = Get(get("set_iduser"));
                return Header + (w == null ? "" : w.ArenaTotal + ";" + w.DefendTotal + ";" + w.ArenaWins + ";" + w.DefendWins + ";");
            case "UpAndLoadData/GetDataUserPHP":
                int min = Int(get("set_PMin")), max = Int(get("set_PMax"));
                return Header + string.Concat(Ranked().Where(f => f.Points >= min && f.Points <= max)
                    .Select(f => f.Name + ";" + f.Atk + ";" + f.Health + ";" + f.Level + ";"));
            case "UpAndLoadData/RankURL":
                List<Fighter> ranked = Ranked().ToList();
                int rank = ranked.FindIndex(f => f.Id == get("identity"));
                return rank < 0 ? "" : (rank + 1).ToString();
            case "ArenaMatchUp/MatchupPHP":
                int low = Int(get("set_PMin")), high = Int(get("set_PMax"));
                return Header + string.Concat(Ranked().Where(f => f.Id != get("set_Iduser") && f.Points >= low && f.Points <= high)
                    .Select(f => Profile(f) + Looks(f)));
            case "ArenaRankings/GetTopPlayersPHP":
                return Header + string.Concat(Ranked().Select(f => Profile(f) + Looks(f)));
            case "ArenaHistorDefend/MatchupPHP":
                return Header + string.Concat(battles.Where(b => b.Defender == get("set_iduser") && Get(b.Attacker) != null)
                    .Select(b => Profile(Get(b.Attacker)) + b.Result + ";" + b.Revenged + ";" + b.Id + ";" + Looks(Get(b.Attacker))));
            case "ArenaLoadseverResult/UploadDefendPHP":
                Fight(get("set_iduserFight"), get("set_iduserD"), Int(get("set_result")));
                battles.Add(new Battle { Id = battles.Count + 1, Attacker = get("set_iduserFight"), Defender = get("set_iduserD"), Result = Int(get("set_result")) });
                return "Success";
            case "ArenaLoadseverResult/UploadRevengePHP":
                Fight(get("set_iduserFight"), get("set_iduserD"), Int(get("set_result")));
                Battle revenged = battles.FirstOrDefault(b => b.Id.ToString() == get("set_idbattle"));
                if (revenged != null) revenged.Revenged = Int(get("set_resultRevegen"));
                return "Success";
            case "ArenaLoadseverResult/UploadPointUserPHP":
                GetOrAdd(get("set_iduser")).Points = Int(get("set_Points"));
                return "Success";
            default:
                return "Error|unknown request " + path;
        }
    }

    /// <summary>Counts a fight in both players' totals; result 1 means the attacker won.</summary>
    void Fight(string attacker, string defender, int result)
    {
        Fighter a = GetOrAdd(attacker), d = GetOrAdd(defender);
        a.ArenaTotal++; a.ArenaWins += result;
        d.DefendTotal++; d.DefendWins += 1 - result;
    }
}
