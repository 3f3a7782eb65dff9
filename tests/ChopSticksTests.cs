using UnityEngine;
using Xunit;

public class ChopSticksTests
{
    [Fact]
    public void GrabScoresCarriesTheFoodAwayAndSpawnsAnother()
    {
        Game.Start();
        GameObject food = Game.Grab();
        Assert.Equal(1, Game.Data.Score);
        Assert.True(food == null);
        Host.Frame();
        Assert.Equal(6, Object.FindObjectsOfType(typeof(FoodController)).Length);
        Assert.True(GameContext.InGame);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TapWithNothingInLineEndsTheRoundOnTheGameOverScreen()
    {
        Game.Start();
        Game.Miss();
        Assert.Equal(EChopStickStatus.IDLE, GameContext.ChopStickStatus);
        Assert.Equal(UIDirector.UIType.GameOverUI, Game.UI.curUIType);
        Assert.False(Game.Shown(UIDirector.UIType.InGameUI));
        Assert.Equal("0", Game.Find("Score").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Empty(Host.Errors);
    }
}
