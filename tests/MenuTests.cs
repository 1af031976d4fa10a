/*
 * Clicks the main menu along the screen's centre column and checks what each button does. The
 * buttons ask for a level or for quit, or show the directions, and a click between buttons does
 * nothing. Game Over's OK asks for level 0, and a freshly built menu then resets the arena's
 * static counts and boss flag on its first frame.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The menu as the example builds it: buttons 200 wide about the screen's centre at x 512.
/// </summary>
public class MenuTests : SceneTest
{
    [Theory]
    [InlineData(344, 1)]
    [InlineData(384, 2)]
    public void PlayGameAndCastleLevelAskForTheirLevelAndHideTheWallpaper(float y, int level)
    {
        var menu = Program.Menu();
        Click(512, y);
        Assert.Equal(level, Engine.levelAsked);
        Assert.False(menu.Wallpaper.enabled);
    }

    [Fact]
    public void InstructionsShowTheDirections()
    {
        var menu = Program.Menu();
        Click(512, 424);
        Assert.All(new[] { menu.Directions1, menu.Directions2, menu.Directions3, menu.Directions4, menu.Directions5, menu.Directions6 },
            text => Assert.True(text.enabled));
        Run(1);
        Assert.Contains(Engine.drawn, d => d.text == "W-Forward");
    }

    [Fact]
    public void QuitQuits()
    {
        Program.Menu();
        Click(512, 464);
        Assert.True(Engine.quitAsked);
    }

    [Fact]
    public void AClickOutsideTheButtonsDoesNothing()
    {
        var menu = Program.Menu();
        // y 300 lies above the first button at 344.
        Click(512, 300);
        Assert.Null(Engine.levelAsked);
        Assert.False(Engine.quitAsked);
        Assert.True(menu.Wallpaper.enabled);
        Assert.False(menu.Directions1.enabled);
    }

    [Fact]
    public void GameOverOkGoesBackToTheMenuWhichStartsANewGame()
    {
        new GameObject("Game Over").AddComponent<GameOver>();
        EnemyCount.arenaEnemyDied();
        EnemyCount.Boss_1_Defeated = true;
        Click(512, 334);
        Assert.Equal(0, Engine.levelAsked);

        // Engine.Clear empties the scene but leaves EnemyCount's static values, so the zero and
        // false asserted below must come from the new menu's first frame.
        Engine.Clear();
        Program.Menu();
        Run(1);
        Assert.Equal(0, EnemyCount.getArenaEnemyDiedCount());
        Assert.False(EnemyCount.Boss_1_Defeated);
    }
}
