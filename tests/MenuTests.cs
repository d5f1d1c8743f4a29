using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void SplashStoresTheEntryAndOpensTheMenuAfterHalfASecond()
    {
        Load("Splash");
        Tick(0.3f);
        Assert.Equal("Splash", Engine.ActiveScene);
        Tick(0.4f);
        Assert.Equal("MainMenu", Engine.ActiveScene);
        Assert.Equal(1, PlayerPrefs.GetInt("enterToGame"));
    }
}
