using UnityEngine;
using Xunit;

// The scripts share static state (time, input, the arena's counts), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty scene at 60 frames a second with nothing held, clicked, asked for
/// or logged.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Engine.Clear();
        Engine.step = 1.0f / 60;
        Engine.log.Clear();
        Engine.held.Clear();
        Engine.axes.Clear();
        Engine.levelAsked = null;
        Engine.quitAsked = false;
    }

    protected static void Run(int frames)
    {
        for (int i = 0; i < frames; i++) Engine.Step();
    }

    protected static void AssertNear(float tolerance, Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.SqrMagnitude(expected - actual) < tolerance * tolerance,
            $"expected ({expected.x}, {expected.y}, {expected.z}), was ({actual.x}, {actual.y}, {actual.z})");
    }

    protected static void Click(float x, float y)
    {
        Engine.click = new Vector2(x, y);
        Engine.Step();
    }
}
