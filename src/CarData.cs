using UnityEngine;

/// <summary>
/// One car: its price, its base stats (0 to 1) and the cost of each upgrade level. Whether it is
/// bought and its levels are kept in PlayerPrefs under the asset's name. The last entry of each
/// cost array is the top level, shown but never paid.
/// </summary>
public class CarData : ScriptableObject
{
    public int CoinCost;
    public bool purchased;

    // Base Stats
    public float Speed;
    public float Handling;
    public float Armour;

    // Cost Of Each Level
    public int[] SpeedCosts;
    public int[] HandlingCosts;
    public int[] ArmorCosts;

    // Current Levels
    public int SpeedCounter;
    public int HandlingCounter;
    public int ArmourCounter;

    void OnEnable()
    {
        if (PlayerPrefs.HasKey(name + "Purchased"))
        {
            purchased = PlayerPrefs.GetInt(name + "Purchased") == 1;
            SpeedCounter = PlayerPrefs.GetInt(name + "SpeedCounter");
            HandlingCounter = PlayerPrefs.GetInt(name + "HandlingCounter");
            ArmourCounter = PlayerPrefs.GetInt(name + "ArmourCounter");
        }
    }

    public void SaveData()
    {
        PlayerPrefs.SetInt(name + "Purchased", purchased ? 1 : 0);
        PlayerPrefs.SetInt(name + "SpeedCounter", SpeedCounter);
        PlayerPrefs.SetInt(name + "HandlingCounter", HandlingCounter);
        PlayerPrefs.SetInt(name + "ArmourCounter", ArmourCounter);
    }

    // The bar value: the base stat rising evenly to 1 at the last level
    public float GetSpeed() { return Level(Speed, SpeedCounter, SpeedCosts); }
    public float GetHandling() { return Level(Handling, HandlingCounter, HandlingCosts); }
    public float GetArmour() { return Level(Armour, ArmourCounter, ArmorCosts); }

    // Another level exists
    public bool TestSpeed() { return SpeedCounter < SpeedCosts.Length - 1; }
    public bool TestHandling() { return HandlingCounter < HandlingCosts.Length - 1; }
    public bool TestArmor() { return ArmourCounter < ArmorCosts.Length - 1; }

    // The current level's cost can be paid
    public bool BCostSpeed() { return SpeedCosts[SpeedCounter] <= Game_System_Logic.GSL.GlobalCoins; }
    public bool BCostHandling() { return HandlingCosts[HandlingCounter] <= Game_System_Logic.GSL.GlobalCoins; }
    public bool BCostArmor() { return ArmorCosts[ArmourCounter] <= Game_System_Logic.GSL.GlobalCoins; }

    public void UpgradeSpeed()
    {
        if (TestSpeed() && BCostSpeed())
        {
            Game_System_Logic.GSL.GlobalCoins -= SpeedCosts[SpeedCounter++];
            SaveData();
        }
    }

    public void UpgradeHandling()
    {
        if (TestHandling() && BCostHandling())
        {
            Game_System_Logic.GSL.GlobalCoins -= HandlingCosts[HandlingCounter++];
            SaveData();
        }
    }

    public void UpgradeArmor()
    {
        if (TestArmor() && BCostArmor())
        {
            Game_System_Logic.GSL.GlobalCoins -= ArmorCosts[ArmourCounter++];
            SaveData();
        }
    }

    static float Level(float baseValue, int counter, int[] costs)
    {
        return baseValue + (1 - baseValue) * counter / (costs.Length - 1);
    }
}
