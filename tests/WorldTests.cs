/*
 * Builds single pieces of the arena by hand and steps frames to check each one. The pieces are the
 * health bar and info box, breakable crates, the door and the level change driven by the arena's
 * death counts, the boss-locked gates, cow and wolf behaviour, and weapons that follow bones. The
 * boss flags are static, so tests that use them set them first and put them back to false at the
 * end.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The arena's parts, built as the example builds them.
/// </summary>
public class WorldTests : SceneTest
{
    /// <summary>
    /// A bare player with only a collider and a status, with no movement or combat, so tests move
    /// it by setting its position.
    /// </summary>
    static GameObject Player(float x)
    {
        var player = new GameObject("Player") { tag = "Player" };
        player.transform.position = new Vector3(x, 0, 0);
        player.AddComponent<Collider>();
        player.AddComponent<StatusManager>();
        return player;
    }

    static float Distance(GameObject a, GameObject b)
    {
        return (a.transform.position - b.transform.position).magnitude;
    }

    [Fact]
    public void TheHudShowsHealthAndGameInfo()
    {
        var status = Player(0).GetComponent<StatusManager>();
        var bar = new GameObject("HUD").AddComponent<HealthBar>();
        bar.progressBarEmpty = new Texture2D { name = "empty" };
        bar.progressBarFull = new Texture2D { name = "full" };
        Run(1);
        status.Health = 25;
        Run(1);
        Assert.Contains(new GUIDraw("texture", "empty", new Rect(870.4f, 38.4f, 200, 75)), Engine.drawn);
        // Health 25 gives a full-bar width of 50 out of 200, that is 2 pixels a point.
        Assert.Equal(50, Engine.drawn.Single(d => d.text == "full").rect.width);
        Assert.Contains(Engine.drawn, d => d.kind == "box" && d.text == "Game Info");
        status.Health = 150;
        Run(1);
        // Health 150 would give 300 at 2 a point, but the bar stops at its full 200.
        Assert.Equal(200, Engine.drawn.Single(d => d.text == "full").rect.width);
    }

    [Fact]
    public void EachHitPlaysTheNextClipAndTheLastBreaksTheCrate()
    {
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        var player = Player(0).AddComponent<CombatSystem>();
        // The cow's CombatSystem stands on an object that has no StatusManager or collider; it is
        // used only as the attacker of the barrel.
        var cow = new GameObject("Cow").AddComponent<CombatSystem>();
        var crates = new[] { "Crate", "Barrel" }.Select(name =>
        {
            var crate = new GameObject(name) { tag = "Destructible" };
            var clips = crate.AddComponent<Animation>();
            // Each clip is played by one hit in order, and the hit after the last clip breaks the
            // crate.
            clips.AddClip("crack", 0.5f);
            clips.AddClip("break", 0.5f);
            return crate.AddComponent<Destructible>();
        }).ToArray();
        Run(1);

        crates[0].inflictDamage(player);
        crates[0].inflictDamage(player);
        Assert.Equal(new[] { "Crate plays crack", "Crate plays break" }, Engine.log);
        crates[0].inflictDamage(player);
        crates[1].inflictDamage(cow);
        crates[1].inflictDamage(cow);
        crates[1].inflictDamage(cow);
        // The crates are destroyed only when a frame runs, so the null check comes after Run(1).
        Run(1);
        Assert.True(crates[0] == null && crates[1] == null);
        Assert.Contains(Engine.drawn, d => d.text == "Player have destroyed the Crate.");
        Assert.Contains(Engine.drawn, d => d.text == "Cow has destroyed the Barrel.");
    }

    [Fact]
    public void TheDoorOpensAfterFiveDeathsAndTheTenthAsksForLevelFour()
    {
        var door = new GameObject("Door");
        door.AddComponent<DoorOpen>();
        while (EnemyCount.getArenaEnemyDiedCount() < 5) EnemyCount.arenaEnemyDied();
        Run(1);
        Assert.True(door == null);

        while (EnemyCount.getArenaEnemyCount() > 1) EnemyCount.arenaEnemyDied();
        Assert.Null(Engine.levelAsked);
        EnemyCount.arenaEnemyDied();
        Assert.Equal(1, EnemyCount.getArenaEnemyCount());
        Assert.Equal(4, Engine.levelAsked);
    }

    [Fact]
    public void TheLevelTwoGateWarnsUntilBossOneIsDefeated()
    {
        EnemyCount.Boss_1_Defeated = false;
        var player = Player(5);
        // The gate stands at x 0 and the player starts at x 5, outside it, so the first frame sees
        // no entry.
        Program.Gate<LoadLevel2>("Gate", 0);
        Run(1);
        player.transform.position = Vector3.zero;
        Run(1);
        Assert.Contains(Engine.drawn, d => d.text == "You have no reason to come here...");
        player.transform.position = new Vector3(5, 0, 0);
        Run(1);
        // Engine.drawn holds only the last frame's drawing, so the warning is gone once the player
        // steps out.
        Assert.DoesNotContain(Engine.drawn, d => d.text == "You have no reason to come here...");
        Assert.Null(Engine.levelAsked);

        EnemyCount.Boss_1_Defeated = true;
        // The player left the gate above, so this is a fresh entry, now with the boss defeated.
        player.transform.position = Vector3.zero;
        Run(1);
        Assert.Equal(2, Engine.levelAsked);
        EnemyCount.Boss_1_Defeated = false;
    }

    [Fact]
    public void TheWinGateLetsOnlyThePlayerInOnceBossTwoIsDefeated()
    {
        EnemyCount.Boss_2_Defeated = false;
        var player = Player(5);
        var cow = Player(-5);
        cow.tag = "Enemy";
        Program.Gate<LoadWin>("Gate", 0);
        player.transform.position = Vector3.zero;
        Run(1);
        player.transform.position = new Vector3(5, 0, 0);
        EnemyCount.Boss_2_Defeated = true;
        // With the boss defeated, an enemy walking into the gate asks for nothing.
        cow.transform.position = Vector3.zero;
        Run(1);
        Assert.Null(Engine.levelAsked);

        // The player left before the flag was set, so this later entry is the one that counts.
        player.transform.position = Vector3.zero;
        Run(1);
        Assert.Equal("Win", Engine.levelAsked);
        EnemyCount.Boss_2_Defeated = false;
    }

    [Fact]
    public void AHurtCowRunsFromThePlayer()
    {
        var player = Player(0);
        // A cow 3 units from the player, at health 30, must be more than 3.5 units off after 180
        // frames, that is 3 seconds.
        var cow = Program.Cow("Cow", 0, 3);
        Run(1);
        cow.GetComponent<StatusManager>().Health = 30;
        Run(180);
        Assert.True(Distance(cow, player) > 3.5f);
    }

    [Fact]
    public void AWolfWithinFightDistanceClosesInAndBites()
    {
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        var player = Program.Character("Player", "Player", 0, 0);
        var wolf = Program.Wolf(5, 15);
        var status = player.GetComponent<StatusManager>();
        // Waits up to 1800 frames, 30 seconds, for the first bite.
        for (int frame = 0; frame < 1800 && status.Health == 100; frame++) Run(1);
        Assert.True(status.Health < 100);
        Assert.True(Distance(wolf, player) < 5);

        // A wolf that starts its attack in the waiting band, about 8 units off, where its wander
        // may have left it standing, still closes to its attack distance of about 2.65. The wander
        // is random, so six tries.
        for (int trial = 0; trial < 6; trial++)
        {
            Engine.Clear();
            new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
            player = Program.Character("Player", "Player", 0, 0);
            // From (4, 7) the wolf starts sqrt(65), about 8.06 units, from the player; an attack
            // delay of 0 starts its attack at once, and 600 frames give it 10 seconds to close in.
            wolf = Program.Wolf(4, 7);
            wolf.GetComponent<WolfAI>().attackDelayTime = 0;
            for (int frame = 0; frame < 600 && Distance(wolf, player) > 2.7f; frame++) Run(1);
            Assert.True(Distance(wolf, player) <= 2.7f);
        }
    }

    [Fact]
    public void SwordAndShieldFollowTheirBones()
    {
        var hand = new GameObject("Hand") { tag = "sword_follow" };
        var arm = new GameObject("Right Arm") { tag = "Right Arm" };
        foreach (var bone in new[] { hand, arm })
        {
            bone.transform.position = new Vector3(1, 2, 3);
            // Both bones get the same pose, so the sword and shield checks below use the same
            // numbers.
            bone.transform.rotation = Quaternion.AngleAxis(30, Vector3.up);
        }
        var sword = new GameObject("Sword").AddComponent<SwordAnimation>().transform;
        var shield = new GameObject("Shield").AddComponent<ShieldAnimation>().transform;
        Run(1);

        Assert.Equal(hand.transform.position, sword.position);
        Assert.Equal(arm.transform.position, shield.position);
        // Turned by (0, 90, 90) the sword points along the bone's right; by (0, 0, 90) the
        // shield keeps the bone's forward and its up lies along the bone's left.
        AssertNear(0.001f, hand.transform.rotation * new Vector3(1, 0, 0), sword.forward);
        AssertNear(0.001f, arm.transform.forward, shield.forward);
        AssertNear(0.001f, arm.transform.rotation * Vector3.left, shield.rotation * Vector3.up);
    }
}
