/*
 * Drives whole frames of a scene with a player and a cow enemy, and checks melee combat from the
 * player's side. A click starts an attack whose hit lands a set number of frames later. Each test
 * then checks the damage roll, the halving by a raised guard, the killing blow with its ragdoll
 * and death count, and the combat log drawn on screen.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The player, as the example builds it, faces a cow two units ahead, its first cooldowns over.
/// </summary>
public class CombatTests : SceneTest
{
    readonly GameObject cow;
    readonly StatusManager cowStatus;
    readonly CombatSystem playerCombat;

    public CombatTests()
    {
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        var player = Program.Character("Player", "Player", 0, 0);
        player.AddComponent<PlayerInput>();
        playerCombat = player.GetComponent<CombatSystem>();
        cow = Program.Character("Cow", "Enemy", 0, 2);
        cowStatus = cow.GetComponent<StatusManager>();
        // At the 60 frames a second set by SceneTest, 100 frames is about 1.7 seconds of play
        // before any test acts.
        Run(100);
    }

    /// <summary>
    /// Holds the left mouse button for exactly one frame and then lets it go, so each call is a
    /// single press and not a held button.
    /// </summary>
    static void Click()
    {
        Engine.held.Add(KeyCode.Mouse0);
        Run(1);
        Engine.held.Clear();
    }

    [Fact]
    public void AnAttackLandsHalfwayThroughItsDelayForTheRoll()
    {
        // Setting the minimum and the maximum to the same value fixes every roll at 20, so each
        // health check can be exact.
        playerCombat.damage_minium = playerCombat.damage_maximum = 20;
        Click();
        // The click frame plus 19 makes 20 frames with no hit, and 3 more frames bring health to
        // 80, so the blow lands on frame 21, 22 or 23 after the click.
        Run(19);
        Assert.Equal(100, cowStatus.Health);
        Run(3);
        Assert.Equal(80, cowStatus.Health);
        Assert.Contains("Cow emits 4 particles", Engine.log);
        Assert.Contains("Player plays attack1", Engine.log);
        Assert.Contains(Engine.drawn, d => d.text == "Player attacked Cow for 20 damage.");

        // This click comes 23 frames after the first, and no hit lands in the next 30 frames.
        Click();
        Run(30);
        Assert.Equal(80, cowStatus.Health);

        // Every roll is exactly 20, never one below.
        for (int i = 0; i < 3; i++)
        {
            // Clicks 46 frames apart each land, and three hits of 20 take health from 80 to 20.
            Click();
            Run(45);
        }
        Assert.Equal(20, cowStatus.Health);
    }

    [Fact]
    public void ARaisedGuardTakesHalfTheBlow()
    {
        playerCombat.damage_minium = playerCombat.damage_maximum = 20;
        // With the cow's guard up, the 20-point roll takes only 10, leaving 90.
        cow.GetComponent<CombatSystem>().defend(true);
        Click();
        Run(22);
        Assert.Equal(90, cowStatus.Health);
    }

    [Fact]
    public void TheLastBlowKillsCountsTheEnemyAndThrowsItsRagdoll()
    {
        cow.GetComponent<CombatSystem>().ragdoll = Program.Ragdoll("Cow ragdoll");
        cowStatus.Health = 10;
        // The count is static and outlives each test, so it is read first and the check below
        // compares against it.
        int died = EnemyCount.getArenaEnemyDiedCount();
        Click();
        Run(30);

        Assert.Equal(0, cowStatus.Health);
        Assert.True(cow == null);
        // The cow stood at z 2, so a clone past z 3 shows that the ragdoll was thrown away from
        // the player.
        Assert.True(Engine.objects.Single(o => o.name == "Cow ragdoll(Clone)").transform.position.z > 3);
        // At the count's floor of one, the death asks for level 4 instead.
        if (died < 9) Assert.Equal(died + 1, EnemyCount.getArenaEnemyDiedCount());
        else Assert.Equal(4, Engine.levelAsked);
    }

    [Fact]
    public void TheLogDrawsItsLastFiveEntriesOnceOldestFirst()
    {
        for (int n = 1; n <= 6; n++)
        {
            playerCombat.addCombat("Player", "Cow" + n, n);
            Run(1);
            var drawn = Engine.drawn.Where(d => d.text != null && d.text.StartsWith("Player attacked")).Select(d => d.text);
            // For n = 6 this expects Cow2 to Cow6; for n = 3 it expects Cow1 to Cow3, so the first
            // entry drops out only once there are more than five.
            var kept = Enumerable.Range(Math.Max(1, n - 4), Math.Min(n, 5)).Select(k => "Player attacked Cow" + k + " for " + k + " damage.");
            Assert.Equal(kept, drawn);
        }
    }
}
