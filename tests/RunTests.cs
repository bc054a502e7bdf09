/*
 * Plays runs through Program commands (press for buttons, keydown and keyup for keys, hold and
 * release for held buttons, wait for game time), then checks the car's position, score, coins,
 * menus, time scale and audio. Game.Only narrows the road to one item type in the car's lane, so
 * each run meets just coins, traffic or boosts.
 */
using UnityEngine;
using Xunit;

public class RunTests
{
    static Game_System_Logic System { get { return Game_System_Logic.GSL; } }
    static Game_Menu_Logic Menu { get { return Game_Menu_Logic.GML; } }

    [Fact]
    public void StartBuildsTheGameRoadAndDrivesAmongItems()
    {
        Game.Start();
        Program.Run("press Start");

        Assert.False(Menu.Menus.activeSelf);
        Assert.True(Menu.Game_Hud.activeSelf);
        Assert.Equal(1, Time.timeScale);
        // Starting lays six road pieces at full time scale; after one second the car is past z 5
        // with at least eight items placed.
        Assert.Equal(6, Game.Active("Road(Clone)").Length);
        Program.Run("wait 1");
        Assert.True(Game.Position.z > 5);
        Assert.NotEmpty(Game.Find<ItemGen>("ItemGen").Items);
        Assert.True(Game.Active("Coin(Clone)").Length + Game.Active("Traffic(Clone)").Length + Game.Active("Boost(Clone)").Length >= 8);
    }

    [Fact]
    public void KeysAndButtonsSteerWithinTheRoad()
    {
        Game.Start();
        Game.Only(0);
        Program.Run("press Start");

        Program.Run("keydown d");
        Assert.Equal(SteeringState.Right, Game_Play_Logic.GPL.SteeringPosition);
        Program.Run("keydown a");
        // With d and a both down the car goes straight; releasing d leaves it steering left, and
        // the up arrow steers right.
        Assert.Equal(SteeringState.Forward, Game_Play_Logic.GPL.SteeringPosition);
        Program.Run("keyup d");
        Assert.Equal(SteeringState.Left, Game_Play_Logic.GPL.SteeringPosition);
        Program.Run("keyup a");
        Program.Run("keydown up");
        Assert.Equal(SteeringState.Right, Game_Play_Logic.GPL.SteeringPosition);
        Program.Run("keyup up");
        Assert.Equal(SteeringState.Forward, Game_Play_Logic.GPL.SteeringPosition);

        Program.Run("hold Left");
        Program.Run("wait 3");
        Assert.Equal(SteeringState.Left, Game_Play_Logic.GPL.SteeringPosition);
        // Three seconds of left reach the road edge at x -5 and stop there; half a second of right
        // then moves about 2, to near -3.
        Assert.Equal(-5, Game.Position.x);
        Program.Run("release Left");
        Program.Run("hold Right");
        Program.Run("wait 0.5");
        Assert.InRange(Game.Position.x, -3.1f, -2.9f);
    }

    [Fact]
    public void ScoreRisesBySecondHalvedWhileBrakingAndDoubledWhileBoosting()
    {
        Game.Start();
        Game.Only(0);
        Program.Run("press Start");
        float before = System.Score;
        Program.Run("wait 1");
        Assert.InRange(System.Score - before, 0.99f, 1.01f);
        Program.Run("hold Brake");
        before = System.Score;
        Program.Run("wait 1");
        // One point per second, half that while braking.
        Assert.InRange(System.Score - before, 0.49f, 0.51f);
        Assert.True(Game_Play_Logic.GPL.UIMinus.activeSelf);

        Game.Start();
        Game.Only(3);
        Program.Run("press Start");
        Program.Run("wait 1");
        before = System.Score;
        Program.Run("wait 1");
        // The first second picks up a boost, so the next second scores 2 and addScore(5) then adds
        // 10, 12 in all since before.
        Assert.InRange(System.Score - before, 1.99f, 2.01f);
        Assert.True(Game_Play_Logic.GPL.UIX2.activeSelf);
        Assert.Equal(Mathf.Round(System.Score).ToString(), Game.Find<UILabel>("Score").text);
        Game_Play_Logic.GPL.addScore(5);
        Assert.InRange(System.Score - before, 11.99f, 12.05f);
    }

    [Fact]
    public void CoinsAddToTheRoundAndTheTotal()
    {
        Game.Start();
        Game.Only(0);
        Program.Run("press Start");
        Program.Run("wait 3");

        Assert.True(System.RoundCoins > 2);
        // Progress started at 0, so the total equals the round's coins.
        Assert.Equal(System.RoundCoins, System.GlobalCoins);
        Assert.Equal(System.RoundCoins.ToString(), Game.Find<UILabel>("Gold").text);
    }

    [Fact]
    public void TrafficCrashesTheCarIntoTheFailMenuAndTheAds()
    {
        Game.Start();
        Game.Only(2);
        System.GlobalCoins = 100;
        Program.Run("press Start");
        Program.Run("wait 1.5");

        Vector3 crashedAt = Game.Position;
        // The car has hit traffic within 1.5 s; TopScore must be set and at least 1 below Score.
        Assert.InRange(System.TopScore, 0.1f, System.Score - 1);
        Program.Run("wait 2");
        Assert.Equal(crashedAt, Game.Position);
        // After the crash the car stays put, the fail menu shows 0 round coins against 100 in
        // total, time runs at 0.1 and SFX is paused.
        Assert.True(Menu.Fail_Menu.activeSelf);
        Assert.Equal("0", Game.Find<UILabel>("RoundCoins").text);
        Assert.Equal("100", Game.Find<UILabel>("CoinsTotal").text);
        Assert.True(Menu.FailedUpgradeButton.activeSelf);
        Assert.Equal(0.1f, Time.timeScale);
        Assert.Contains("SFX", AudioController.Paused);

        Program.Run("wait 10");
        // Ten more seconds bring one house ad, the friends wall and a single posted score between
        // TopScore and one above Score.
        Assert.Single(Game.Active("housead_ads(Clone)"));
        Assert.Single(Game.Active("Friendswall(Clone)"));
        string posted = Assert.Single(Game.Find<fb_leaderboard>("FBmanager").scores);
        Assert.InRange(int.Parse(posted), System.TopScore, System.Score + 1);
    }

    [Fact]
    public void WithAdsOffAndNoCoinsTheFailMenuShowsNoAdAndNoUpgrade()
    {
        Game.Start();
        Game.Only(2);
        PlayerPrefs.SetInt("DisableAds", 1);
        Program.Run("press Start");
        Program.Run("wait 14");

        Assert.True(Menu.Fail_Menu.activeSelf);
        Assert.False(Menu.FailedUpgradeButton.activeSelf);
        Assert.Empty(Game.Active("housead_ads(Clone)"));
    }

    [Fact]
    public void AnArmourHitIsSurvived()
    {
        Game.Start();
        Game.Only(2);
        Game.Car(0).ArmourCounter = 1;
        Program.Run("press Start");
        Program.Run("wait 0.5");

        float z = Game.Position.z;
        Program.Run("wait 0.2");
        // One armour level keeps the car moving between 0.5 and 0.7 s.
        Assert.True(Game.Position.z > z);
        Program.Run("wait 0.5");
        z = Game.Position.z;
        Program.Run("wait 0.2");
        // By 1.2 s the car stands still.
        Assert.Equal(z, Game.Position.z);
    }

    [Fact]
    public void PauseStopsTimeAndResumeGoesOn()
    {
        Game.Start();
        Game.Only(0);
        Program.Run("press Start");
        Program.Run("press Pause");

        Assert.True(Menu.Pause_Menu.activeSelf);
        Assert.Equal(0, AudioController.Volume["SFX"]);
        Vector3 car = Game.Position;
        float score = System.Score;
        Program.Run("wait 1");
        Assert.Equal(car, Game.Position);
        // While paused, a second of waiting moves neither the car nor the score, and SFX volume
        // stays 0 until resume restores 1.
        Assert.Equal(score, System.Score);

        Program.Run("press ResumeGame");
        Assert.True(Menu.Game_Hud.activeSelf);
        Assert.Equal(1, AudioController.Volume["SFX"]);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void RestartBeginsANewRun()
    {
        Game.Start();
        Game.Only(0);
        Program.Run("press Start");
        Program.Run("wait 3");
        Program.Run("press Pause");
        Program.Run("press RestartGame");

        // Restart puts the car back near z 0, clears the score and round coins, lays six fresh
        // road pieces and drives again.
        Assert.True(Game.Position.z < 1);
        Assert.True(System.Score < 0.1f);
        Assert.Equal(0, System.RoundCoins);
        Assert.Equal(6, Game.Active("Road(Clone)").Length);
        Program.Run("wait 1");
        Assert.True(Game.Position.z > 5);
    }

    [Fact]
    public void ReturnToMenuStopsTheCarOnTheMenuRoad()
    {
        Game.Start();
        Game.Only(2);
        Program.Run("press Start");
        Program.Run("wait 4");
        Program.Run("press ReturnToMenu");

        Assert.True(Menu.Menus.activeSelf);
        Assert.False(Menu.Fail_Menu.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.Single(Game.Active("housead"));
        Assert.Equal(6, Game.Active("Road(Clone)").Length);
        // Returning to the menu clears traffic, lays the six menu road pieces and leaves the car
        // at the origin.
        Assert.Empty(Game.Active("Traffic(Clone)"));
        Program.Run("wait 1");
        Assert.Equal(Vector3.zero, Game.Position);
    }
}
