// The game keeps its state in statics, as in Unity, so test classes never run in parallel; each
// test starts from a reset engine.
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected GameTest() { Engine.Reset(); }
    public void Dispose() { Engine.Reset(); }
}
