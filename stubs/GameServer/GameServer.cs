// Stand-in for the game's server: a small HTTP server on 127.0.0.1 that answers what the scripts
// call, from warriors.txt (user,name,level,attack,defence,money,health a line) read at start,
// with changes kept in memory. Run as: GameServer PORT [DATAFILE].
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

public class GameServer
{
    static readonly string folder = AppContext.BaseDirectory;
    readonly List<string[]> warriors;
    readonly Dictionary<string, int> wins = new();
    readonly HttpListener listener = new();

    public GameServer(string dataFile)
    {
        warriors = File.ReadAllLines(dataFile).Where(l => l != "").Select(l => l.Split(',')).ToList();
    }

    public HttpListener Start(int port)
    {
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new Thread(() =>
        {
            while (listener.IsListening)
            {
                try { Answer(listener.GetContext()); }
                catch (HttpListenerException) { }
            }
        }) { IsBackground = true }.Start();
        return listener;
    }

    void Answer(HttpListenerContext context)
    {
        string path = context.Request.Url.AbsolutePath;
        var form = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
        string[] user = warriors.Find(w => w[0] == form["user"]);
        string[] opponent = warriors.Find(w => w[0] == form["opponent"]);
        string reply = null;
        if (path == "/Hqjr7fq.jpg" || path.EndsWith("/5f580731263a6f95f1268cc681e6ac04.jpg"))
        {
            // Blank placeholder pictures, one a character.
            byte[] picture = File.ReadAllBytes(Path.Combine(folder, path == "/Hqjr7fq.jpg" ? "samurai.png" : "knight.png"));
            context.Response.OutputStream.Write(picture);
        }
        else if (user != null && path.EndsWith("/Users/displayCol"))
            reply = string.Concat(warriors.Select(w => w[1] + "," + w[2] + "," + w[3] + "," + w[4] + "," + w[6] + "," + w[0] + ","));
        else if (user != null && path.EndsWith("/Users/guser"))
            reply = string.Join(",", user.Skip(1));
        else if (user != null && opponent != null && path.EndsWith("/Users/fightCol"))
            reply = Fight(user, opponent);
        else
            context.Response.StatusCode = 404;
        context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(reply ?? ""));
        context.Response.Close();
    }

    // The stronger by attack plus defence wins, the player on a tie. A win counts as
    // statsTextsToDisplayAndChanges.UpgradePlayerStats counts it: on every third, a level, 200
    // coins and 100 health. The reply is the player's level, money and health.
    string Fight(string[] user, string[] opponent)
    {
        if (int.Parse(opponent[3]) + int.Parse(opponent[4]) > int.Parse(user[3]) + int.Parse(user[4]))
            return "won";
        wins[user[0]] = wins.GetValueOrDefault(user[0]) + 1;
        if (wins[user[0]] % 3 == 0)
        {
            user[2] = (int.Parse(user[2]) + 1).ToString();
            user[5] = (int.Parse(user[5]) + 200).ToString();
            user[6] = (int.Parse(user[6]) + 100).ToString();
        }
        return user[2] + "," + user[5] + "," + user[6];
    }

    static void Main(string[] args)
    {
        new GameServer(args.Length > 1 ? args[1] : Path.Combine(folder, "warriors.txt")).Start(int.Parse(args[0]));
        Console.WriteLine("Game server stand-in on 127.0.0.1:" + args[0]);
        Thread.Sleep(Timeout.Infinite);
    }
}
