using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Base of every test: the engine is global state, reset before each test.</summary>
    public abstract class EngineTest
    {
        protected EngineTest()
        {
            Engine.Reset();
        }
    }
}
