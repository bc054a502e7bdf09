/*
 * Starts from fresh progress and checks the first menu scene: the three logic singletons on
 * objects of their own names, the Sound2 setting saved as 1, the menu shown instead of the loading
 * screen, the menu road and car 0's labels.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartShowsTheMenuWithCarZeroOnTheBuiltMenuRoad()
    {
        Game.Start();

        Assert.Equal("Game_System_Logic", Game_System_Logic.GSL.gameObject.name);
        Assert.Equal("Game_Play_Logic", Game_Play_Logic.GPL.gameObject.name);
        Assert.Equal("Game_Menu_Logic", Game_Menu_Logic.GML.gameObject.name);
        Assert.Equal(1, PlayerPrefs.GetInt("Sound2"));
        Assert.True(Game_Menu_Logic.GML.Menus.activeSelf);
        Assert.False(Game_Menu_Logic.GML.LoadingScreen.activeSelf);
        GameObject[] road = Game.Active("Road(Clone)");
        Assert.Equal(6, road.Length);
        // Six road pieces, 30 apart from z 0.
        Assert.Equal(new[] { 0f, 30f, 60f, 90f, 120f, 150f }, road.Select(r => r.transform.position.z));
        Assert.Equal("Owned", Game.Find<UILabel>("Cost").text);
        Assert.Equal(Color.green, Game.Find<UILabel>("Cost").color);
        Assert.Equal("0", Game.Find<UILabel>("Coins").text);
        Assert.Equal(0.4f, Game.Find<UIProgressBar>("Speed").value);
        Assert.Equal("100", Game.Find<UILabel>("SpeedCost").text);
    }
}
