using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in and the scripts keep static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game afresh in level 0, as the start does, with what it prints kept.</summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter Printed = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(Printed);
        Host.Reset();
        GameScore.PlayerScore = 0;
        PlayerMovement.ControlsAvailable_bool = false;
        PlayerSmashNAnimations.PlayerIsHitting_bool = false;
        Camera_TouchControl.DragPos = new Vector3[10];
        Levels.Register();
        Host.Load(0);
    }

    public void Dispose() => Console.SetOut(console);

    protected static void Run(float seconds) => Levels.Run(seconds);
    protected static GameObject Find(string name) => Host.Find(name);
    protected static T Get<T>(string name) where T : class => Find(name).GetComponent<T>();
    protected static void Click(string button) => Find(button).SendMessage("OnScreenClick");
    protected static void HitWith(string target, float speed = 1f) => Host.Collide(Find("Weapon"), Find(target), speed);

    /// <summary>Asks for a level after the intro's first frame, and runs until its scripts have started.</summary>
    protected static void Enter(int level)
    {
        Run(0.02f);
        Application.LoadLevel(level);
        Run(0.04f);
    }

    protected static void Hold(KeyCode key, float seconds = 0.02f)
    {
        Input.SetKey(key, true);
        Run(seconds);
        Input.SetKey(key, false);
        Run(0.02f);
    }

    protected int Count(string text) => Printed.ToString().Split(text).Length - 1;
}
