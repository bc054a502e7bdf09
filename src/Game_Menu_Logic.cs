/*
 * Runs the menu and HUD layer of a car game: one instance receives every UI button event through
 * ButtonPress and then switches NGUI panels, fires menu animator triggers and sets Time.timeScale
 * to freeze, slow or resume play. The car select and upgrade screens read the CarData assets under
 * Resources/CarData, indexed by Game_Play_Logic.GPL.CarToUse. GetCarStats redraws bars, cost
 * labels, colours and button states after every car change, purchase or upgrade. Coin totals are
 * held in Game_System_Logic.GSL.GlobalCoins, which this code both reads and writes. Awake reads
 * GPL.CarToUse, so that singleton must already be assigned.
 */
#region Using Statements

using System;
using UnityEngine;

#endregion

public class Game_Menu_Logic : MonoBehaviour
{
    /// <summary>
    /// Static handle to the instance kept by Awake; it is the way other scripts reach this menu.
    /// </summary>
    public static Game_Menu_Logic GML;

    // The three buttons

    public GameObject btn1;
    public GameObject btn2;
    public GameObject btn3;

    #region Stuff That Needs to be Set

    // Top Level Groups
    public GameObject NGUISHOP;
    Game_Buttons Buttons;
    /// <summary>
    /// Cached from Menus in Awake; ButtonPress and MainMenuThenUpgrades fire its "Options", "Main",
    /// "Cars" and "Upgrades" triggers.
    /// </summary>
    Animator menuAnims;
    public GameObject Game_Hud;
    public GameObject Menus;
    public GameObject Pause_Menu;
    public GameObject Fail_Menu;
    public GameObject LoadingScreen;
    /// <summary>
    /// FailMenu shows this through CheckForAbilityToBuyUpgrades when at least one upgrade is
    /// affordable.
    /// </summary>
    public GameObject FailedUpgradeButton;

    // Progress Bars
    public UIProgressBar Handling;
    public UIProgressBar Armour;
    public UIProgressBar Speed;

    // Car Select Buttons
    public GameObject BtnBuy;
    public GameObject BtnPlay;

    // The Animator For Cars
    public Animator CarSelAnims;

    public UILabel UICost;
    public UILabel UICoins;

    // Cost Levels For The Upgrades
    public UILabel UISpeedCost;
    public UILabel UIHandlingCost;
    public UILabel UIArmorCost;

    // Buttons For The Upgrades
    public UIButton UIBtnUSpeed;
    public UIButton UIBtnUHandling;
    public UIButton UIBtnUArmor;
    #endregion

    #region Initialisation
    /// <summary>
    /// The CarData at the current CarToUse index. GetCarStats and CheckForAbilityToBuyUpgrades
    /// reassign it, and the upgrade cases in ButtonPress call methods on it, so Awake must have
    /// filled it first.
    /// </summary>
    CarData car;

    /// <summary>
    /// The first instance becomes GML and survives scene loads, and any later one destroys its own
    /// object. Both paths then cache the menu animator, set the car select animator's "Cars"
    /// integer to the stored car index and fill the stat panel.
    /// </summary>
    void Awake()
    {
        if (GML == null)
        {
            DontDestroyOnLoad(gameObject);
            GML = this;
        }
        else if (GML != this)
        {
            Destroy(gameObject);
        }
        menuAnims = Menus.GetComponent<Animator>();

        // set thee animation
        CarSelAnims.SetInteger("Cars", Game_Play_Logic.GPL.CarToUse);

        GetCarStats();
    }

    public void Start()
    {
        btn1.SetActive(true);
        btn2.SetActive(false);
        btn3.SetActive(true);
    }

    #endregion

    // Handles All Button Presses
    public void ButtonPress(Game_Buttons MyButton, bool ButtonState)
    {
        // The click sound plays for either ButtonState, but every case below acts only when
        // ButtonState is false. A caller that reports true and then false for one press therefore
        // gets one action. Quit and any unlisted button do nothing beyond the sound.
        AudioController.Play("ButtonPress");
        switch (MyButton)
        {
            case Game_Buttons.LeaderBoard:
                if (!ButtonState)
                {
                    LeaderBoardRequest();
                }
                break;
            case Game_Buttons.BuyCoins:
                if (!ButtonState)
                {
                    BuyCoinsRequest();
                }
                break;
            case Game_Buttons.BuyUpgrade:
                if (!ButtonState)
                {
                    BuyUpGradeRequest();
                    // The house ad and the friends wall are found by their scene names and removed
                    // before the upgrade screen opens.
                    Destroy(GameObject.Find("housead"));
                    Destroy(GameObject.Find("Friendswall(Clone)"));
                }
                break;
            case Game_Buttons.Start:
                if (!ButtonState)
                {
                    // Order matters here: menus hide, GSL starts play, the HUD appears, and
                    // ResumeGame sets the time scale to 1 and puts the three buttons in their
                    // in-game state.
                    ShowMenus(false);
                    Game_System_Logic.GSL.PlayGame();
                    ShowGameHud(true);
                    ResumeGame();
                }
                break;
            case Game_Buttons.Pause:
                if (!ButtonState)
                {
                    PauseMenu();
                }
                break;
            case Game_Buttons.Quit:
               break;
            case Game_Buttons.OptionsMenu:
                if (!ButtonState)
                {
                    menuAnims.SetTrigger("Options");
                    Destroy(GameObject.Find("housead"));
                }
                break;
            case Game_Buttons.MainMenu:
                if (!ButtonState)
                {
                    menuAnims.SetTrigger("Main");
                    // Instantiate appends "(Clone)" to the name, so the copy is renamed so that
                    // later GameObject.Find("housead") calls match it.
                    Instantiate(Resources.Load("housead")).name = "housead";
                }
                break;
            case Game_Buttons.CarMenu:
                if (!ButtonState)
                {
                    menuAnims.SetTrigger("Cars");
                    Destroy(GameObject.Find("housead"));
                }
                break;
            case Game_Buttons.UpgradesMenu:
                if (!ButtonState)
                {
                    menuAnims.SetTrigger("Upgrades");
                }
                break;
            case Game_Buttons.ResumeGame:
                if (!ButtonState)
                {
                    ResumeGame();
                }
                break;
            case Game_Buttons.ReturnToMenu:
                if (!ButtonState)
                {
                    // SFX stop at once with no fade. MainMenu then restores their volume only if
                    // the "Sound2" preference is 1.
                    AudioController.StopCategory("SFX", 0f);

                    MainMenu();
                    
                    // The current ad is removed and a fresh one is loaded under the same name, so
                    // the menu gets a new copy each time it is re-entered.
                    Destroy(GameObject.Find("housead"));
                    Instantiate(Resources.Load("housead")).name = "housead";

                    Destroy(GameObject.Find("Friendswall(Clone)"));
                }
                break;
            case Game_Buttons.RestartGame:
                if (!ButtonState)
                {
                    // ResumeGame runs both before and after GSL.RestartGame, so the time scale and
                    // panel states hold running values on both sides of the restart.
                    ResumeGame();
                    Destroy(GameObject.Find("housead"));
                    Destroy(GameObject.Find("Friendswall(Clone)"));
                    // remove spawned objects
                    Game_System_Logic.GSL.RestartGame();

                    // unPause
                    ResumeGame();

                }
                break;
            case Game_Buttons.NextCar:
                if (!ButtonState)
                {
                    NextCar();
                }
                break;
            case Game_Buttons.PrevCar:
                if (!ButtonState)
                {
                    PrevCar();
                }
                break;
            case Game_Buttons.BuyCar:
                if (!ButtonState)
                {
                    BuyCar();
                }
                break;
            case Game_Buttons.UpgradeSpeed:
                if (!ButtonState)
                {
                    // The upgrade acts on the cached car, and GetCarStats then redraws the bars,
                    // the next-level costs and whether each upgrade button can still be pressed.
                    car.UpgradeSpeed();
                    GetCarStats();
                }
                break;
            case Game_Buttons.UpgradeHandling:
                if (!ButtonState)
                {
                    car.UpgradeHandling();
                    GetCarStats();
                }
                break;
            case Game_Buttons.UpgradeArmor:
                if (!ButtonState)
                {
                    car.UpgradeArmor();
                    GetCarStats();
                }
                break;
            default:
                break;
        }
    }

    #region Different Menus

    void ShowMenus(bool TOF)
    {
        // TOF means true to show and false to hide; NGUITools.SetActive is used for every panel
        // toggle in this class.
        NGUITools.SetActive(Menus, TOF);
    }

    void ShowGameHud(bool TOF)
    {
        NGUITools.SetActive(Game_Hud, TOF);
    }

    public void ShowLoadingScreen(bool TOF)
    {
        NGUITools.SetActive(LoadingScreen, TOF);
    }

    // Shows Pause Menu
    public void PauseMenu()
    {
        // A time scale of 0 freezes time-scaled movement and animation until ResumeGame, MainMenu
        // or MainMenuThenUpgrades sets it back to 1.
        Game_System_Logic.GSL.SFXOff();

        NGUITools.SetActive(Game_Hud, false);
        NGUITools.SetActive(Pause_Menu, true);
        Time.timeScale = 0;
    }

    // Resumes Game From Pause
    void ResumeGame()
    {
        // Only btn2 stays visible during play, and any house ad left over from the menus is
        // removed.
        btn1.SetActive(false);
        btn2.SetActive(true);
        btn3.SetActive(false);
        Destroy(GameObject.Find("housead"));

        //It reads what the setting is and applys it
        if (PlayerPrefs.GetInt("Sound2") == 1)
        {
            AudioController.SetCategoryVolume("SFX", 1f);
        }

        NGUITools.SetActive(Game_Hud, true);
        NGUITools.SetActive(Pause_Menu, false);
        NGUITools.SetActive(Fail_Menu, false);
        Time.timeScale = 1;
    }

    // Shows The Main Menu
    public void MainMenu()
    {
        // Resets every panel to the menu layout and tells GSL to leave play. The time scale goes
        // back to 1 so that menu animations run after a pause or a fail.
        btn3.SetActive(true);
        if (PlayerPrefs.GetInt("Sound2") == 1)
        {
            AudioController.SetCategoryVolume("SFX", 1f);
        }

        NGUITools.SetActive(Menus, true);
        NGUITools.SetActive(Pause_Menu, false);
        NGUITools.SetActive(Fail_Menu, false);
        NGUITools.SetActive(Game_Hud, false);

        //stop spawning
        Game_System_Logic.GSL.ReturnToMenu();
        Time.timeScale = 1;
    }

    // Show Main Menu Then Go Straight To Upgrades Menu
    public void MainMenuThenUpgrades()
    {
        // Same steps as MainMenu except that btn3 is left alone, and it ends by firing the "Cars"
        // trigger so the menu opens on the car screen.
        if (PlayerPrefs.GetInt("Sound2") == 1)
        {
            AudioController.SetCategoryVolume("SFX", 1f);
        }

        NGUITools.SetActive(Menus, true);
        NGUITools.SetActive(Pause_Menu, false);
        NGUITools.SetActive(Fail_Menu, false);
        NGUITools.SetActive(Game_Hud, false);

        //stop spawning
        Game_System_Logic.GSL.ReturnToMenu();

        Time.timeScale = 1;

        menuAnims.SetTrigger("Cars");
    }

    // Displays The Fail Menu
    public void FailMenu()
    {
        
        btn1.SetActive(true);
        btn2.SetActive(false);
        btn3.SetActive(false);

        NGUITools.SetActive(Game_Hud, false);
        NGUITools.SetActive(Fail_Menu, true);

        // 0.1 slows play to a tenth of normal speed behind the fail menu rather than freezing it.
        Time.timeScale =0.1f;

        // Fail_Menu must carry a UIScoreBoard; the round coins, score, top score and total coins
        // are copied into it from GSL.
        UIScoreBoard FailMenuScriptRef = Fail_Menu.GetComponent<UIScoreBoard>();

        FailMenuScriptRef.Coins = Game_System_Logic.GSL.RoundCoins;
        FailMenuScriptRef.YourScore = Game_System_Logic.GSL.Score;
        FailMenuScriptRef.TopScore = Game_System_Logic.GSL.TopScore;
        FailMenuScriptRef.CoinsTotal = Game_System_Logic.GSL.GlobalCoins;

        //Checks For Coins - Show Upgrade Button On Fail Menu
        CheckForAbilityToBuyUpgrades();
    }

    // Pulls Info From The Car Scripatble Object
    public void update_states()
    {
        GetCarStats();
    }

    #endregion

    #region Car Menu

    // Buys a Car and Resets All Values
    void BuyCar()
    {
        // Works on the car currently shown. With 500 coins and a car costing 300, the car is
        // marked purchased, GlobalCoins becomes 200, the panel is redrawn and the CarData saves
        // itself. With fewer coins than the cost, nothing changes.
        CarData[] CarsArray = Resources.LoadAll<CarData>("CarData");
        int CoinsToSpend = Game_System_Logic.GSL.GlobalCoins;
        int CostOfCar = CarsArray[Game_Play_Logic.GPL.CarToUse].CoinCost;
        // read amount of cash you have
        // take away from hat value and store value
        if (CoinsToSpend >= CostOfCar)
        {
            CarsArray[Game_Play_Logic.GPL.CarToUse].purchased = true;

            CoinsToSpend -= CostOfCar;

            Game_System_Logic.GSL.GlobalCoins = CoinsToSpend;

            GetCarStats();

            CarsArray[Game_Play_Logic.GPL.CarToUse].SaveData();
        }
    }

    // Moves To Next Car
    void NextCar()
    {
        // The index wraps from 4 back to 0, so car indices run from 0 to 3; for example, 3 goes to
        // 4 and then resets to 0.
        Game_Play_Logic.GPL.CarToUse++;
        if (Game_Play_Logic.GPL.CarToUse == 4)
        {
            Game_Play_Logic.GPL.CarToUse = 0;
        }

        CarSelAnims.SetInteger("Cars", Game_Play_Logic.GPL.CarToUse);
        GetCarStats();
    }

    // Prevois Car
    void PrevCar()
    {
        // The mirror of NextCar: 0 goes to -1 and wraps to 3.
        Game_Play_Logic.GPL.CarToUse--;
        if (Game_Play_Logic.GPL.CarToUse == -1)
        {
            Game_Play_Logic.GPL.CarToUse = 3;
        }
        CarSelAnims.SetInteger("Cars", Game_Play_Logic.GPL.CarToUse);
        GetCarStats();
    }

    //Gets the stats of the selected car
    void GetCarStats()
    {
        // Reloads the assets on every call. Each upgrade counter indexes its cost array, so a
        // counter must stay below that array's length or the lookup throws.
        CarData[] CarsArray = Resources.LoadAll<CarData>("CarData");
        car = CarsArray[Game_Play_Logic.GPL.CarToUse];
        Handling.value = car.GetHandling();
        Armour.value = car.GetArmour();
        Speed.value = car.GetSpeed();
        UISpeedCost.text = car.SpeedCosts[car.SpeedCounter].ToString();
        UIHandlingCost.text = car.HandlingCosts[car.HandlingCounter].ToString();
        UIArmorCost.text = car.ArmorCosts[car.ArmourCounter].ToString();

        UICoins.text = Game_System_Logic.GSL.GlobalCoins.ToString();

        // check if own car this updates colours of buttons and bars
        if (car.purchased)
        {
            BtnBuy.SetActive(false);
            BtnPlay.SetActive(true);
            UICost.color = Color.green;
            UICost.text = "Owned";

            //check if car speed is owned
            if (car.TestSpeed())
            {
                if (car.BCostSpeed())
                {
                    UISpeedCost.color = Color.green;
                    UIBtnUSpeed.isEnabled = true;

                }
                else
                {
                    UISpeedCost.color = Color.red;
                    UIBtnUSpeed.isEnabled = false;
                }
            }
            else
            {
                UISpeedCost.color = Color.grey;
                UIBtnUSpeed.isEnabled = false;
            }

            //check if car Handling is owned
            if (car.TestHandling())
            {
                if (car.BCostHandling())
                {
                    UIHandlingCost.color = Color.green;
                    UIBtnUHandling.isEnabled = true;
                }
                else
                {
                    UIHandlingCost.color = Color.red;
                    UIBtnUHandling.isEnabled = false;
                }
            }
            else
            {
                UIHandlingCost.color = Color.grey;
                UIBtnUHandling.isEnabled = false;
            }

            //check if car Armor is owned
            if (car.TestArmor())
            {
                if (car.BCostArmor())
                {
                    UIArmorCost.color = Color.green;
                    UIBtnUArmor.isEnabled = true;
                }
                else
                {
                    UIArmorCost.color = Color.red;
                    UIBtnUArmor.isEnabled = false;
                }
            }
            else
            {
                UIArmorCost.color = Color.grey;
                UIBtnUArmor.isEnabled = false;
            }
        }
        else
        {
            // An unowned car shows the buy button instead of play, and all three upgrades are
            // greyed out and disabled.
            BtnBuy.SetActive(true);
            BtnPlay.SetActive(false);

            //All buttons diactive
            UISpeedCost.color = Color.grey;
            UIBtnUSpeed.isEnabled = false;
            UIHandlingCost.color = Color.grey;
            UIBtnUHandling.isEnabled = false;
            UIArmorCost.color = Color.grey;
            UIBtnUArmor.isEnabled = false;

            UICost.text = "" + car.CoinCost;
            // Equal cost counts as affordable, matching BuyCar's >= test. For example, a cost of
            // 300 with 300 coins gives a green price and an enabled buy button.
            if (car.CoinCost > Game_System_Logic.GSL.GlobalCoins)
            {
                UICost.color = Color.red;
                BtnBuy.GetComponent<UIButton>().isEnabled = false;
            }
            else
            {
                UICost.color = Color.green;
                BtnBuy.GetComponent<UIButton>().isEnabled = true;
            }
        }
    }
    #endregion

    // Resets All To It's Initial State
    void ResetAll()
    {
        // Only redraws the car panel; no stored values are changed here.
        GetCarStats();
    }
        #region In App Purchase - Server Requests
    void LeaderBoardRequest()
    {
    }

    void BuyCoinsRequest()
    {
        // Opens the coin shop panel.
        NGUISHOP.SetActive(true);
    }

    void BuyUpGradeRequest()
    {
        // On the fail screen this leads the player back to the menus, landing on the car screen.
        MainMenuThenUpgrades();
    }
    #endregion
    void CheckForAbilityToBuyUpgrades()
    {
        // Reassigns the cached car and compares only the current-level price of each stat with the
        // coin total; ownership and the Test checks are not consulted. With costs of 100, 250 and
        // 400 and 120 coins, the speed upgrade is affordable and the button is shown.
        CarData[] CarsArray = Resources.LoadAll<CarData>("CarData");
        car = CarsArray[Game_Play_Logic.GPL.CarToUse];

        int SpeedCost = car.SpeedCosts[car.SpeedCounter];
        int HandlingCost = car.HandlingCosts[car.HandlingCounter];
        int ArmourCost = car.ArmorCosts[car.ArmourCounter];
        int Coins = Game_System_Logic.GSL.GlobalCoins;

        if (SpeedCost <= Coins || HandlingCost <= Coins || ArmourCost <= Coins)
        {
           FailedUpgradeButton.SetActive(true);
        }
        else
        {
            FailedUpgradeButton.SetActive(false);
        }
    }
}
