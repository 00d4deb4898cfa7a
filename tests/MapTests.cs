/*
 * Checks the level map from a fresh install: level 1 is current and clickable while level 2 is
 * locked. Storing level 2 as open with two stars on level 1 and rebuilding makes level 1 done with
 * a 0.7 star fill and level 2 current.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MapTests
{
    [Fact]
    public void LevelButtonsShowLockedCurrentAndDoneWithStoredStars()
    {
        Game.Install();
        Assert.True(Game.Shown("Level1Current"));
        Assert.True(Game.Get<Button>("Level1").enabled);
        Assert.True(Game.Shown("Level2Locked"));
        Assert.False(Game.Get<Button>("Level2").enabled);
        Assert.Contains("nothing", Game.Do("click Level2Number"));

        PlayerPrefs.SetInt(GameConstants.levelNumber + 2, 1);
        PlayerPrefs.SetInt(GameConstants.levelStar + 1, 2);
        // Player.Begin rebuilds the screen, so the map is checked against the values just stored.
        Player.Begin();
        Assert.False(Game.Shown("Level1Current"));
        Assert.Equal("levelComplete", Game.Get<Image>("Level1Sign").sprite.name);
        Assert.Equal(0.7f, Game.Get<Image>("Level1StarFill").fillAmount);
        Assert.True(Game.Shown("Level2Current"));
        Assert.True(Game.Get<Animation>("Level2").isPlaying);
        Assert.Empty(Engine.errors);
    }
}
