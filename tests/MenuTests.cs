using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void PlayGameAsksForLevelOne()
    {
        var menu = new GameObject("Menu").AddComponent<MainMenu>();
        menu.Wallpaper = new GameObject("Wallpaper").AddComponent<GUITexture>();

        Click(512, 344);

        Assert.Equal(1, Engine.levelAsked);
        Assert.False(menu.Wallpaper.enabled);
    }
}
