// Test helper: a new launch of the game through the player, in a fresh temporary UserData folder,
// with the static state a new process would have.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Game : IDisposable
{
    public readonly string Dir;
    public MaouPlayer Player;
    CMain main;

    public Game(string dir = null, Action beforeStart = null)
    {
        Dir = dir ?? Directory.CreateTempSubdirectory("maou").FullName;
        ResetStatics();
        Player = new MaouPlayer(Dir);
        main = GameObject.Find("Script_Main").GetComponent<CMain>();
        beforeStart?.Invoke();
        Player.Start();
        Player.Frames(300);
    }

    /// <summary>The same UserData folder, launched again.</summary>
    public Game Relaunch(Action beforeStart = null) { return new Game(Dir, beforeStart); }

    static List<(FieldInfo, object)> launch;

    /// <summary>Every static field of the game back to the value it had at the first launch.</summary>
    static void ResetStatics()
    {
        if (launch == null)
        {
            launch = new List<(FieldInfo, object)>();
            foreach (Type t in typeof(CMain).Assembly.GetTypes())
            {
                if (t.Name.StartsWith("<")) { continue; }
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (!f.IsLiteral) { launch.Add((f, f.GetValue(null))); }
                }
            }
        }
        foreach ((FieldInfo f, object v) in launch) { f.SetValue(null, v is Array a ? a.Clone() : v); }
    }

    public int Ctrl { get { return (int)Field("CtrlSW"); } }
    public int SelPos { get { return (int)Field("SelPos"); } }
    object Field(string name) { return typeof(CMain).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(main); }

    public string Screen { get { return Player.Screen(); } }
    public static string Text(string name) { return GameObject.Find(name).GetComponent<TextMeshProUGUI>().text; }
    public static string Msg { get { return Text("MsgTx"); } }
    public static string Help { get { return Text("HelpTx"); } }
    public static string Row(int row) { return Text("Com" + (row + 1) + "_Tx"); }

    /// <summary>What the game logged to standard error while the action ran.</summary>
    public static string Logged(Action act)
    {
        StringWriter log = new StringWriter();
        TextWriter stderr = Console.Error;
        Console.SetError(log);
        try { act(); } finally { Console.SetError(stderr); }
        return log.ToString();
    }

    public Game Keys(params string[] keys)
    {
        foreach (string k in keys) { Player.Key(k); }
        return this;
    }

    /// <summary>Moves the cursor to the row and presses Z.</summary>
    public Game Choose(int row)
    {
        while (SelPos != row) { Player.Key(row > SelPos ? "down" : "up"); }
        return Keys("z");
    }

    /// <summary>From the title: a new game, the prologue skipped, in the church menu.</summary>
    public Game NewGame()
    {
        Keys("z", "x");
        Assert.Equal(22, Ctrl);
        return this;
    }

    /// <summary>From the church menu into field 1, every step made free of monsters.</summary>
    public Game ToField()
    {
        Choose(0);
        Array.Clear(CDataBase.FieldDB.Iv);
        Assert.Equal(1, Ctrl);
        return this;
    }

    /// <summary>In field 1, the next step meets the monster.</summary>
    public Game Meet(int monster)
    {
        CDataBase.FieldDB.Iv[CDataBase.FieldDB.Ct + 1] = monster;
        Choose(0);
        Assert.Equal(11, Ctrl);
        return this;
    }

    public void Dispose()
    {
        try { Directory.Delete(Dir, true); } catch (IOException) { }
    }
}
