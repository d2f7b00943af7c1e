// The game keeps its state in statics, as in Unity, so test classes never run in parallel; each
// test starts from a reset engine and with the game's statics as a fresh run has them.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    static readonly (FieldInfo field, object value)[] fresh = typeof(player).Assembly.GetTypes()
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly)
        .Select(f => (f, f.GetValue(null))).ToArray();

    protected GameTest()
    {
        Engine.Reset();
        foreach (var (field, value) in fresh) field.SetValue(null, value);
    }
    public void Dispose() { Engine.Reset(); }

    /// <summary>What the scripts reported while run ran: the engine writes each script exception
    /// once to the error stream.</summary>
    protected static string Errors(Action run)
    {
        var was = Console.Error;
        var seen = new System.IO.StringWriter();
        Console.SetError(seen);
        try { run(); } finally { Console.SetError(was); }
        return seen.ToString();
    }
}
