/*
 * Starts the game inside the test process and captures what it prints. Play resets static state,
 * chooses the prefs file and the ad and promo XML URLs through environment variables, redirects
 * Console output and then creates the Player. Do runs text commands and returns only what those
 * commands printed, and Dispose restores the console. Server reserves a free loopback port and,
 * when given files, serves them by name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The player program started inside the test, its output captured.</summary>
public sealed class Play : IDisposable
{
    /// <summary>
    /// Holds all output since this start; Do returns only the part added by its own commands.
    /// </summary>
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;
    readonly Player player;
    public readonly string Prefs;

    /// <summary>A start with the given PlayerPrefs file; a new one has the privacy policy answered unless firstStart.</summary>
    public Play(string prefs = null, bool firstStart = false, string ads = null, string promo = null)
    {
        // Runs first, so the Player created below sees reset statics.
        Fresh.Start();
        Prefs = prefs ?? Path.GetTempFileName();
        // Each prefs line is key, type and value separated by tabs. Normal starts get the privacy
        // answer written in advance so the dialog does not appear.
        if (prefs == null && !firstStart) File.WriteAllText(Prefs, "PrivacyPolicy\tint\t0\n");
        Environment.SetEnvironmentVariable("GAME_PREFS", Prefs);
        // Passing null removes the variable from the process environment.
        Environment.SetEnvironmentVariable("ADS_XML_URL", ads);
        Environment.SetEnvironmentVariable("PROMO_XML_URL", promo);
        Console.SetOut(output);
        player = new Player();
    }

    /// <summary>A start that has reached the main menu.</summary>
    public static Play Menu(string prefs = null)
    {
        var play = new Play(prefs);
        play.Do("wait 6.2");
        return play;
    }

    /// <summary>Runs the commands and gives what they printed.</summary>
    public string Do(params string[] commands)
    {
        // Remembers how long the output is so only text printed after this point is returned.
        int from = output.GetStringBuilder().Length;
        foreach (var c in commands) player.Run(c);
        return output.ToString().Substring(from);
    }

    public static GameObject Find(string path) => Player.Find(path);
    public static T Get<T>(string path) => Find(path).GetComponent<T>();
    public static string Text(string path) => Get<Text>(path).text;
    public static string Scene => Engine.SceneName(Application.loadedLevel);
    public static Dictionary<string, string> SavedPrefs(string file) =>
        File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[2]);

    public void Dispose() => Console.SetOut(console);
}

/// <summary>A web server on 127.0.0.1 serving the given files; without files nothing listens.</summary>
public sealed class Server : IDisposable
{
    readonly HttpListener listener = new HttpListener();
    public readonly string Url;

    public Server(Dictionary<string, byte[]> files = null)
    {
        // Port 0 asks the OS for a free port; the probe is stopped so the listener can bind that
        // same port.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
        if (files == null) return;
        listener.Prefixes.Add(Url);
        listener.Start();
        Task.Run(async () =>
        {
            while (listener.IsListening)
            {
                var context = await listener.GetContextAsync();
                // The leading slash is trimmed, so "/ads.xml" looks up "ads.xml"; any name not in
                // the dictionary gets a 404 with an empty body.
                if (files.TryGetValue(context.Request.Url.AbsolutePath.TrimStart('/'), out var body)) await context.Response.OutputStream.WriteAsync(body);
                else context.Response.StatusCode = 404;
                context.Response.Close();
            }
        });
    }

    public void Dispose() { if (listener.IsListening) listener.Close(); }
}
