/// <summary>
/// Every on-screen button; Input_Button hands its value to the three logic singletons.
/// </summary>
public enum Game_Buttons
{
    Start,
    Pause,
    Quit,
    Left,
    Right,
    Brake,
    LeaderBoard,
    BuyCoins,
    BuyUpgrade,
    OptionsMenu,
    MainMenu,
    CarMenu,
    UpgradesMenu,
    ResumeGame,
    ReturnToMenu,
    RestartGame,
    NextCar,
    PrevCar,
    BuyCar,
    UpgradeSpeed,
    UpgradeHandling,
    UpgradeArmor
}
