/*
 * Drives the menus through Program commands and direct calls on the menu and system singletons,
 * then checks animator triggers, button states, coin arithmetic and what PlayerPrefs keep across
 * Game.Restart, which reloads the scene without clearing saved progress.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    static Game_System_Logic System { get { return Game_System_Logic.GSL; } }
    static Game_Menu_Logic Menu { get { return Game_Menu_Logic.GML; } }

    /// <summary>
    /// The last trigger set on the Menus animator shows which screen a button asked for.
    /// </summary>
    static string Trigger { get { return Menu.Menus.GetComponent<Animator>().lastTrigger; } }

    [Fact]
    public void MenuButtonsSetTheTriggerAndTheHouseAd()
    {
        Game.Start();
        Program.Run("press MainMenu");
        Assert.Equal("Main", Trigger);
        Assert.Single(Game.Active("housead"));
        Program.Run("press OptionsMenu");
        Assert.Equal("Options", Trigger);
        // The house ad shows on the main menu only and is hidden on Options and Cars.
        Assert.Empty(Game.Active("housead"));
        Program.Run("press MainMenu");
        Program.Run("press CarMenu");
        Assert.Equal("Cars", Trigger);
        Assert.Empty(Game.Active("housead"));
        Program.Run("press UpgradesMenu");
        Assert.Equal("Upgrades", Trigger);
        Program.Run("press BuyCoins");
        Assert.True(Menu.NGUISHOP.activeSelf);
        Assert.Equal(0, System.GlobalCoins);
    }

    [Fact]
    public void CarSelectWrapsAndShowsWhatCanBeBought()
    {
        Game.Start();
        System.GlobalCoins = 600;
        // From car 0, PrevCar wraps to car 3, whose cost of 3000 is beyond 600 coins, so the cost
        // is red and Buy is disabled.
        Program.Run("press PrevCar");
        Assert.Equal(3, Game_Play_Logic.GPL.CarToUse);
        Assert.Equal(3, Menu.CarSelAnims.GetInteger("Cars"));
        Assert.True(Menu.BtnBuy.activeSelf);
        Assert.False(Menu.BtnPlay.activeSelf);
        Assert.Equal("3000", Menu.UICost.text);
        Assert.Equal(Color.red, Menu.UICost.color);
        Assert.False(Menu.BtnBuy.GetComponent<UIButton>().isEnabled);
        Assert.Equal(Color.grey, Menu.UISpeedCost.color);
        Assert.Equal(0.7f, Menu.Speed.value);

        Program.Run("press NextCar");
        // Car 3 wraps to 0 and then to 1, which costs 500; 600 covers that, so buying leaves 100.
        Program.Run("press NextCar");
        Assert.Equal(1, Game_Play_Logic.GPL.CarToUse);
        Assert.Equal(Color.green, Menu.UICost.color);
        Assert.True(Menu.BtnBuy.GetComponent<UIButton>().isEnabled);

        Program.Run("press BuyCar");
        Assert.True(Game.Car(1).purchased);
        Assert.Equal(100, System.GlobalCoins);
        Assert.Equal("Owned", Menu.UICost.text);
        Assert.True(Menu.BtnPlay.activeSelf);
        Assert.Equal(Color.red, Menu.UISpeedCost.color);
        Assert.False(Menu.UIBtnUSpeed.isEnabled);
    }

    [Fact]
    public void BuyingWithoutEnoughCoinsChangesNothing()
    {
        Game.Start();
        // 499 is one coin short of car 1's 500.
        System.GlobalCoins = 499;
        Program.Run("press NextCar");
        Menu.ButtonPress(Game_Buttons.BuyCar, false);

        Assert.False(Game.Car(1).purchased);
        Assert.Equal(499, System.GlobalCoins);
        // The direct ButtonPress call must save nothing, not even the purchase key.
        Assert.False(PlayerPrefs.HasKey("Car1Purchased"));
    }

    [Fact]
    public void UpgradesPayRaiseTheBarAndTheNextRunUsesThem()
    {
        Game.Start();
        System.GlobalCoins = 1000;
        Menu.update_states();
        Program.Run("press UpgradeSpeed");

        Assert.Equal(900, System.GlobalCoins);
        // Speed levels cost 100, 200 and 300 and each raises the bar by 0.2 from car 0's 0.4, so
        // three levels leave 300 coins and a full bar, with the cost grey and the button off.
        Assert.Equal(1, Game.Car(0).SpeedCounter);
        Assert.Equal(0.6f, Menu.Speed.value, 4);
        Assert.Equal("200", Menu.UISpeedCost.text);
        Assert.Equal(1, PlayerPrefs.GetInt("Car0SpeedCounter"));
        Program.Run("press UpgradeSpeed");
        Program.Run("press UpgradeSpeed");
        Assert.Equal(300, System.GlobalCoins);
        Assert.Equal(1, Menu.Speed.value, 4);
        Assert.Equal(Color.grey, Menu.UISpeedCost.color);
        Assert.False(Menu.UIBtnUSpeed.isEnabled);

        Game.Car(0).UpgradeSpeed();
        // Calling UpgradeSpeed past the third level changes neither the counter nor the coins.
        Assert.Equal(3, Game.Car(0).SpeedCounter);
        Assert.Equal(300, System.GlobalCoins);

        Game.Only(0);
        Program.Run("press Start");
        Program.Run("wait 1");
        // With only coins on the road, the upgraded car covers about 20 units in its first second.
        Assert.InRange(Game.Position.z, 19, 21);
    }

    [Fact]
    public void BuyUpgradeOnTheFailMenuLeadsToTheCarScreen()
    {
        Game.Start();
        Game.Only(2);
        System.GlobalCoins = 100;
        Program.Run("press Start");
        // Fourteen seconds with only traffic end the run on the fail menu, where BuyUpgrade goes
        // to the car screen and takes the friends wall away.
        Program.Run("wait 14");
        Program.Run("press BuyUpgrade");

        Assert.True(Menu.Menus.activeSelf);
        Assert.False(Menu.Fail_Menu.activeSelf);
        Assert.Equal("Cars", Trigger);
        Assert.Empty(Game.Active("Friendswall(Clone)"));
    }

    [Fact]
    public void OptionsAreKeptForTheNextStart()
    {
        Game.Start();
        Program.Run("music on");
        Program.Run("sfx off");
        Assert.True(AudioController.MusicPlaying);
        Assert.Equal(0, AudioController.Volume["SFX"]);

        // Restart clears the audio state itself, so the music and SFX volume seen here come back
        // from what was saved.
        Game.Restart();
        Assert.True(AudioController.MusicPlaying);
        Assert.Equal(0, AudioController.Volume["SFX"]);
        Program.Run("music off");
        Program.Run("sfx on");
        Assert.False(AudioController.MusicPlaying);
        Assert.Equal(1, AudioController.Volume["SFX"]);

        Game.Restart();
        Assert.False(AudioController.MusicPlaying);
        // With SFX switched back on, nothing sets its volume on start, so the key is absent.
        Assert.False(AudioController.Volume.ContainsKey("SFX"));
    }

    [Fact]
    public void ProgressSurvivesARestart()
    {
        Game.Start();
        Assert.Equal(1, System.UnlockedMission);
        System.GlobalCoins = 700;
        Program.Run("press NextCar");
        Program.Run("press BuyCar");
        Program.Run("press UpgradeHandling");
        System.UnlockedMission = 5;
        System.CurrentMission = 3;
        System.Save();

        Game.Restart();
        // Car 1 was selected and bought, yet a restart comes back with car 0; 700 less car 1's 500
        // and the handling upgrade leave the 0 coins that were saved.
        Assert.Equal(0, Game_Play_Logic.GPL.CarToUse);
        Assert.Equal(0, System.GlobalCoins);
        Assert.True(Game.Car(1).purchased);
        Assert.Equal(1, Game.Car(1).HandlingCounter);
        Assert.Equal(5, System.UnlockedMission);
        Assert.Equal(3, System.MissionId());

        System.OverRideMissionId = true;
        System.OverRideMission = 7;
        // With the override set, Load makes MissionId give 7 instead of the saved 3.
        System.Load();
        Assert.Equal(7, System.MissionId());
    }
}
