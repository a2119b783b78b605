using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game through the example's start and commands, as a user would, and reads what it
/// prints. Nothing may be logged as an error.
/// </summary>
public abstract class GameTest
{
    protected static string Start(string scene = null) { return Capture(() => Game.Start(scene)); }

    protected static string Run(params string[] commands) { return Capture(() => { foreach (string c in commands) Game.Run(c); }); }

    static string Capture(Action action)
    {
        TextWriter output = Console.Out, error = Console.Error;
        StringWriter printed = new StringWriter(), logged = new StringWriter();
        Console.SetOut(printed);
        Console.SetError(logged);
        try { action(); }
        finally
        {
            Console.SetOut(output);
            Console.SetError(error);
        }
        Assert.Equal("", logged.ToString());
        return printed.ToString();
    }

    /// <summary>The value that `inspect` prints for the first field of that name.</summary>
    protected static string Field(string objectName, string field)
    {
        Match m = Regex.Match(Run("inspect " + objectName), "^ *" + field + " = (.*)$", RegexOptions.Multiline);
        Assert.True(m.Success, field + " of " + objectName);
        return m.Groups[1].Value;
    }

    protected static string Pref(string key)
    {
        return Regex.Match(Run("prefs"), "^" + Regex.Escape(key) + " = (.*)$", RegexOptions.Multiline).Groups[1].Value;
    }

    protected static string Focus() { return Regex.Match(Run("show"), @"\[(.*)\].*\(focus\)").Groups[1].Value; }

    protected static T Part<T>(string objectName) where T : Component
    {
        return (T)GameObject.Find(objectName).GetComponent(typeof(T));
    }

    protected static float Steer(string wheel) { return float.Parse(Field(wheel, "steerAngle")); }
}
