using UnityEngine;
using Xunit;

/// <summary>
/// The player, as the example builds it, at the origin facing +z.
/// </summary>
public class PlayerTests : SceneTest
{
    readonly GameObject player;
    readonly CharacterMovement movement;
    /// <summary>
    /// How far a second's walk takes the player: movePlayer hands SimpleMove
    /// moveSpeed * 20 / 60 a second, at any frame rate.
    /// </summary>
    readonly float walk;

    public PlayerTests()
    {
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        player = Program.Character("Player", "Player", 0, 0);
        player.AddComponent<PlayerInput>();
        movement = player.GetComponent<CharacterMovement>();
        walk = movement.moveSpeed * (1.0f / 60) * 20.0f;
        Run(1);
    }

    /// <summary>
    /// Holds the keys and axes for the frames, then lets go for one more frame, as the movement
    /// follows the input one frame later.
    /// </summary>
    static void Hold(int frames, float forward, float turn, params KeyCode[] keys)
    {
        Engine.axes["Vertical"] = forward;
        Engine.axes["Mouse X"] = turn;
        Engine.held.UnionWith(keys);
        Run(frames);
        Engine.axes.Clear();
        Engine.held.Clear();
        Run(1);
    }

    [Fact]
    public void WalksRunsAndTurnsWithTheCameraAtItsEyes()
    {
        Hold(60, 1, 0);
        AssertNear(0.02f, new Vector3(0, 0, walk), player.transform.position);
        Hold(60, 1, 0, KeyCode.LeftShift);
        float run = walk * movement.runCoeff;
        AssertNear(0.02f, new Vector3(0, 0, walk + run), player.transform.position);

        // 2 * 1.5 degrees a frame for 30 frames: a quarter turn to the right.
        Hold(30, 0, 1.5f);
        Hold(60, 1, 0);
        AssertNear(0.02f, new Vector3(walk, 0, walk + run), player.transform.position);
        AssertNear(0.02f, player.transform.position + new Vector3(0.05f, movement.height, 0), Camera.mainCamera.transform.position);

        // At 30 frames a second, a second's walk goes as far.
        Engine.step = 1.0f / 30;
        Hold(30, 1, 0);
        AssertNear(0.02f, new Vector3(2 * walk, 0, walk + run), player.transform.position);
    }

    [Fact]
    public void AltHeldThenEnterTogglesFullScreenAndMTogglesTheCursor()
    {
        bool fullScreen = Screen.fullScreen, showCursor = Screen.showCursor;
        Hold(1, 0, 0, KeyCode.Return);
        Assert.Equal(fullScreen, Screen.fullScreen);

        Engine.held.Add(KeyCode.LeftAlt);
        Run(5);
        Hold(1, 0, 0, KeyCode.LeftAlt, KeyCode.Return);
        Assert.Equal(!fullScreen, Screen.fullScreen);

        Hold(1, 0, 0, KeyCode.M);
        Assert.Equal(!showCursor, Screen.showCursor);
    }

    [Fact]
    public void TheWalkBlendAveragesTheLastTenSpeeds()
    {
        Hold(60, 1, 0);
        Run(1);
        float ratio = movement.walkAnimRatio * movement.moveSpeed;
        float average = 9 * walk / 10;
        Assert.Equal((ratio - average) / ratio, player.GetComponent<Animation>()["idle"].weight, 3);
    }
}
