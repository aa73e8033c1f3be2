// Runs the game as the start command does, fed console lines, and returns what it printed; one
// server stand-in process serves every test that plays online.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using LitJson;
using StandIn;
using UnityEngine.SceneManagement;

// In-process tests that run the engine share its static state: they join this collection, which
// runs alone.
[Xunit.CollectionDefinition("engine", DisableParallelization = true)]
public class EngineCollection { }

public static class Play
{
    // Tests in this process keep their PlayerPrefs in a file of their own.
    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void Init() { Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", NewPrefs()); }

    static readonly string dir = Path.GetDirectoryName(typeof(Play).Assembly.Location);
    static string server;
    static readonly object gate = new object();

    public static string Url
    {
        get
        {
            lock (gate)
            {
                if (server != null) return server;
                TcpListener l = new TcpListener(IPAddress.Loopback, 0);
                l.Start();
                int port = ((IPEndPoint)l.LocalEndpoint).Port;
                l.Stop();
                Process p = Start("Server.dll", "--port " + port);
                AppDomain.CurrentDomain.ProcessExit += (s, e) => { try { p.Kill(); } catch (Exception) { } };
                p.StandardOutput.ReadLine();
                server = "http://127.0.0.1:" + port;
                return server;
            }
        }
    }

    static Process Start(string dll, string args)
    {
        ProcessStartInfo info = new ProcessStartInfo("dotnet", Path.Combine(dir, dll) + " " + args)
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false
        };
        info.Environment["WWW_SERVER"] = null;
        return Process.Start(info);
    }

    // In this process: a fresh engine with the builders registered and a game's scene loaded.
    public static void Load(string scene, GAMECATEGORY game, GAMEMODE mode)
    {
        Engine.Reset();
        HomeScene.Register();
        GameScenes.Register();
        HOME.selectedGameName = game;
        HOME.selectedGameMode = mode;
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    // In this process: a new user registered on the server stand-in and logged in for the job;
    // then logged out, offline again.
    public static void LoggedIn(Action job)
    {
        Environment.SetEnvironmentVariable("WWW_SERVER", Url);
        try
        {
            STATICS.UserName = "u" + Guid.NewGuid().ToString("N").Substring(0, 10);
            STATICS.Email = STATICS.UserName + "@example.com";
            STATICS.Password = "secret1";
            WebServices.RegisterUrl("21", "25");
            STATICS.UserId = JsonMapper.ToObject(WebServices.LoginUrl().text)["Brain"]["UserID"].ToString();
            STATICS.isLoggedIn = true;
            job();
        }
        finally
        {
            Environment.SetEnvironmentVariable("WWW_SERVER", null);
            STATICS.isLoggedIn = false;
            Engine.Reset();
        }
    }

    // A fresh PlayerPrefs file, so that each test starts as a new player.
    public static string NewPrefs() { return Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt"); }

    public static string Game(string lines, bool online = false, string prefs = null, params string[] env)
    {
        ProcessStartInfo info = new ProcessStartInfo("dotnet", Path.Combine(dir, "Game.dll"))
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false
        };
        info.Environment["WWW_SERVER"] = online ? Url : null;
        info.Environment["PLAYERPREFS_FILE"] = prefs ?? NewPrefs();
        info.Environment["FB_USER_ID"] = null;
        info.Environment["FB_FIRST_NAME"] = null;
        for (int i = 0; i + 1 < env.Length; i += 2) info.Environment[env[i]] = env[i + 1];
        using (Process p = Process.Start(info))
        {
            p.StandardInput.Write(lines.Replace("\r", "") + "\nquit\n");
            p.StandardInput.Close();
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output;
        }
    }

    // The part of the output that the n-th "screen" command printed (from 1).
    public static string Screen(string output, int n)
    {
        string[] parts = output.Split("> screen\n");
        string s = parts[n];
        int next = s.IndexOf("\n> ");
        return next < 0 ? s : s.Substring(0, next + 1);
    }
}
