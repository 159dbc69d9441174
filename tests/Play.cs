using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine is one static world, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the start's scenes with the start's commands, with the saved prefs in a file of their own.
public abstract class Play
{
    protected Play()
    {
        PlayerPrefs.path = Path.GetTempFileName();
        Program.Open(1280, 720);
    }

    protected static GameEngine Engine => Get<GameEngine>("GameEngine");

    protected static GameObject Find(string name) => GameObject.Find(name);

    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Command(command);
        }
    }

    // What the engine prints (LoadLevel, OpenURL, Quit) while the commands run.
    protected static string Printed(params string[] commands) => Printed(() => Do(commands));

    protected static string Printed(Action play)
    {
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            play();
        }
        finally
        {
            Console.SetOut(console);
        }
        return printed.ToString().Trim();
    }

    protected static void WaitFor(Func<bool> condition)
    {
        for (int frame = 0; !condition(); frame++)
        {
            Assert.True(frame < 3600, "a minute went by");
            Host.Frame();
        }
    }

    // A new game in which the hero, after the first tap, falls onto the land.
    protected static void Fall(int points = 0)
    {
        Host.Load(1);
        Do("key Space");
        Engine.points = points;
        WaitFor(() => Engine.gameOver);
    }

    // Taps whenever the hero sinks to 0.35 above the bottom of the next opening, which takes it
    // through every pair, until the condition holds.
    protected static void Fly(Func<bool> done)
    {
        Transform hero = Find("Hero").transform;
        for (int frame = 0; !done(); frame++)
        {
            Assert.True(frame < 3600 && !Engine.gameOver && Host.scene.Count < 100, "the flight went wrong");
            Transform next = Host.scene.Select(o => o.transform).Where(t => t.gameObject.name == "wall" && t.position.y < 3.6f && t.position.x > hero.position.x - 0.75f).OrderBy(t => t.position.x).First();
            if (hero.position.y < next.position.y + 6.95f / 2 + 0.35f)
            {
                Do("key Space");
            }
            else
            {
                Host.Frame();
            }
        }
    }
}
