/*
 * Checks two of START's menu buttons, new game and level select, against the full scene list from
 * Scenes.AddAll. Each test gets its menu through Menu(), which loads "START" and runs one frame
 * before returning the scene's START.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : GameTest
{
    static START Menu()
    {
        Scenes.AddAll();
        SceneManager.LoadScene("START");
        Engine.Frame();
        return Object.FindObjectOfType<START>();
    }

    [Fact]
    public void NewGameClearsTheSelectionAndLoadsTheNextBuildIndex()
    {
        START menu = Menu();
        // The flags are set opposite to what start() must leave, so each assertion below shows
        // start() changed it.
        START.isdynamic = START.isnodynamic = START.isstar = true;
        START.isblue = false;
        menu.start();
        Engine.Frame();
        Assert.Equal(Scenes.FirstLevelIndex, SceneManager.GetActiveScene().buildIndex);
        Assert.False(START.isdynamic || START.isnodynamic || START.isstar);
        Assert.True(START.isblue);
    }

    [Fact]
    public void LevelSelectOpensOnlyUnlockedLevels()
    {
        SceneManager.AddScene(4, "scene4", () => { });
        START menu = Menu();
        player.isscene2 = 0;
        menu.key2();
        Engine.Frame();
        Assert.Equal("START", SceneManager.GetActiveScene().name);

        // timeScale 0 and baldsum 3 are set so the checks show key2 restores time and resets the
        // counter as it opens an unlocked level.
        player.isscene2 = 2;
        Time.timeScale = 0;
        explisionforce.baldsum = 3;
        Object.FindObjectOfType<START>().key2();
        Engine.Frame();
        Assert.Equal("scene4", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(-1, explisionforce.baldsum);
    }
}
