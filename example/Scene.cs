/*
 * Creates every object the game needs at start and wires the logic components to them. The pool
 * and four inactive item templates come first, then the player, two road generators, the item
 * generator and other helpers, then the menu, HUD, pause, fail, loading, shop and temp panels with
 * their labels, bars and buttons. The three logic components are added to inactive objects, given
 * all their references, and then activated one at a time. Child parents a new object and returns
 * its component of the requested type, and Button adds an Input_Button carrying the Game_Buttons
 * value.
 */
using DestroyIt;
using UnityEngine;

/// <summary>
/// Builds the game scene in code: what Unity's scene file would hold.
/// </summary>
public static class Scene
{
    public static void Load()
    {
        // Pooling and the pooled templates
        new GameObject("ObjectPool").AddComponent<ObjectPool>();
        GameObject road = Template("Road", "Untagged", Vector3.zero);
        // The Coin, Traffic and Boost tags are the ones Player.OnTriggerEnter switches on; Road
        // gets no collider because its size is zero.
        GameObject coin = Template("Coin", "Coin", Vector3.one);
        GameObject traffic = Template("Traffic", "Traffic", new Vector3(2, 1, 4));
        GameObject boost = Template("Boost", "Boost", Vector3.one);

        // The world
        GameObject playerObject = new GameObject("Player") { tag = "Player" };
        Player player = playerObject.AddComponent<Player>();
        playerObject.AddComponent<BoxCollider>().size = new Vector3(2, 1, 4);
        // Unity raises trigger events only when a Rigidbody is in the pair; the item templates
        // carry none, so this kinematic body lets the player's box meet their triggers while
        // Player.FixedUpdate sets its position directly.
        playerObject.AddComponent<Rigidbody>().isKinematic = true;
        RoadGenerator menuRoad = new GameObject("MenuRoad").AddComponent<RoadGenerator>();
        menuRoad.RoadPiece = road;
        RoadGenerator gameRoad = new GameObject("GameRoad").AddComponent<RoadGenerator>();
        gameRoad.RoadPiece = road;
        ItemGen itemGen = new GameObject("ItemGen").AddComponent<ItemGen>();
        // ItemGen picks with Random.Range over the four slots, so listing coin twice makes a coin
        // come up 2 times in 4, and traffic and boost 1 in 4 each.
        itemGen.Items = new[] { coin, coin, traffic, boost };
        new GameObject("FBmanager").AddComponent<fb_leaderboard>();
        new GameObject("CustomGUI").AddComponent<KGFCustomGUITutorial>();

        // The user interface
        GameObject menus = new GameObject("Menus");
        // Menus is made active rather than through Panel, so the main menu's buttons are live as
        // soon as the scene is built; Show reads this Animator's last trigger.
        menus.AddComponent<Animator>();
        // Each of these buttons is named after its own Game_Buttons value.
        foreach (Game_Buttons b in new[] { Game_Buttons.CarMenu, Game_Buttons.OptionsMenu, Game_Buttons.UpgradesMenu, Game_Buttons.MainMenu,
            Game_Buttons.LeaderBoard, Game_Buttons.BuyCoins, Game_Buttons.NextCar, Game_Buttons.PrevCar })
            Button(menus, b.ToString(), b);
        GameObject btnBuy = Button(menus, "BtnBuy", Game_Buttons.BuyCar);
        GameObject btnPlay = Button(menus, "BtnPlay", Game_Buttons.Start);
        GameObject upgradeSpeed = Button(menus, "UpgradeSpeed", Game_Buttons.UpgradeSpeed);
        GameObject upgradeHandling = Button(menus, "UpgradeHandling", Game_Buttons.UpgradeHandling);
        GameObject upgradeArmor = Button(menus, "UpgradeArmor", Game_Buttons.UpgradeArmor);

        // The HUD starts inactive, and its buttons and labels are children, so they stay out of
        // FindObjectsOfType results until the HUD is activated.
        GameObject hud = Panel("Game_Hud");
        foreach (Game_Buttons b in new[] { Game_Buttons.Pause, Game_Buttons.Left, Game_Buttons.Right, Game_Buttons.Brake })
            Button(hud, b.ToString(), b);
        UILabel score = Child<UILabel>(hud, "Score");
        score.gameObject.AddComponent<UIScore>();
        UILabel gold = Child<UILabel>(hud, "Gold");
        gold.gameObject.AddComponent<UIGold>();
        // X2 and Minus need only a GameObject, so Child asks for Transform, which every object
        // already has.
        GameObject x2 = Child<Transform>(hud, "X2").gameObject;
        GameObject minus = Child<Transform>(hud, "Minus").gameObject;

        GameObject pauseMenu = Panel("Pause_Menu");
        foreach (Game_Buttons b in new[] { Game_Buttons.ResumeGame, Game_Buttons.ReturnToMenu, Game_Buttons.RestartGame })
            Button(pauseMenu, b.ToString(), b);

        GameObject failMenu = Panel("Fail_Menu");
        // The fail menu is inactive, so UIScoreBoard's Awake waits until the menu is shown; its
        // four labels are set before that.
        UIScoreBoard scoreBoard = failMenu.AddComponent<UIScoreBoard>();
        scoreBoard.CoinsLabel = Child<UILabel>(failMenu, "RoundCoins");
        scoreBoard.YourScoreLabel = Child<UILabel>(failMenu, "YourScore");
        scoreBoard.TopScoreLabel = Child<UILabel>(failMenu, "TopScore");
        scoreBoard.CoinsTotalLabel = Child<UILabel>(failMenu, "CoinsTotal");
        // RestartGame and ReturnToMenu also exist on the pause menu; Input_Button tells them apart
        // only by value, not by panel.
        Button(failMenu, "RestartGame", Game_Buttons.RestartGame);
        Button(failMenu, "ReturnToMenu", Game_Buttons.ReturnToMenu);
        GameObject failedUpgradeButton = Button(failMenu, "FailedUpgradeButton", Game_Buttons.BuyUpgrade);

        GameObject loadingScreen = Panel("LoadingScreen");
        GameObject shop = Panel("NGUISHOP");
        GameObject temp = Panel("temp");
        // btn1 to btn3 and CarSelAnims are left active and unparented; only the menu logic refers
        // to them.
        GameObject btn1 = new GameObject("btn1"), btn2 = new GameObject("btn2"), btn3 = new GameObject("btn3");
        Animator carSelAnims = new GameObject("CarSelAnims").AddComponent<Animator>();

        // The logic, every inspector field set, woken in this order
        GameObject systemObject = Panel("Game_System_Logic");
        Game_System_Logic system = systemObject.AddComponent<Game_System_Logic>();
        system.MainMenu = menus;
        system.MainGame = hud;
        system.temp = temp;
        system.MenuRoad = menuRoad;
        system.GameRoad = gameRoad;
        system.itemGen = itemGen;

        GameObject playObject = Panel("Game_Play_Logic");
        Game_Play_Logic play = playObject.AddComponent<Game_Play_Logic>();
        play.UIScore = score.GetComponent<UIScore>();
        play.uiGold = gold.GetComponent<UIGold>();
        play.UIX2 = x2;
        play.UIMinus = minus;
        play.player = player;

        GameObject menuObject = Panel("Game_Menu_Logic");
        Game_Menu_Logic menu = menuObject.AddComponent<Game_Menu_Logic>();
        menu.btn1 = btn1;
        menu.btn2 = btn2;
        menu.btn3 = btn3;
        menu.NGUISHOP = shop;
        menu.Game_Hud = hud;
        menu.Menus = menus;
        menu.Pause_Menu = pauseMenu;
        menu.Fail_Menu = failMenu;
        menu.LoadingScreen = loadingScreen;
        menu.FailedUpgradeButton = failedUpgradeButton;
        // The bars, cost labels and upgrade buttons are all children of the active Menus object.
        menu.Speed = Child<UIProgressBar>(menus, "Speed");
        menu.Handling = Child<UIProgressBar>(menus, "Handling");
        menu.Armour = Child<UIProgressBar>(menus, "Armour");
        menu.BtnBuy = btnBuy;
        menu.BtnPlay = btnPlay;
        menu.CarSelAnims = carSelAnims;
        menu.UICost = Child<UILabel>(menus, "Cost");
        menu.UICoins = Child<UILabel>(menus, "Coins");
        menu.UISpeedCost = Child<UILabel>(menus, "SpeedCost");
        menu.UIHandlingCost = Child<UILabel>(menus, "HandlingCost");
        menu.UIArmorCost = Child<UILabel>(menus, "ArmorCost");
        // These reuse the UIButton that Button's Child<UIButton> call added.
        menu.UIBtnUSpeed = upgradeSpeed.GetComponent<UIButton>();
        menu.UIBtnUHandling = upgradeHandling.GetComponent<UIButton>();
        menu.UIBtnUArmor = upgradeArmor.GetComponent<UIButton>();

        // Each SetActive(true) runs that component's Awake at once, so system wakes before play
        // and play before menu, each with its fields already assigned.
        systemObject.SetActive(true);
        playObject.SetActive(true);
        menuObject.SetActive(true);
    }

    // An inactive pooled template with a trigger box of the given size, or none for a zero size
    static GameObject Template(string name, string tag, Vector3 size)
    {
        GameObject template = new GameObject(name) { tag = tag };
        template.SetActive(false);
        // Only x is tested, so any size with x of zero gets no collider whatever its other values.
        if (size.x > 0)
        {
            BoxCollider box = template.AddComponent<BoxCollider>();
            box.size = size;
            box.isTrigger = true;
        }
        return template;
    }

    static GameObject Panel(string name)
    {
        GameObject panel = new GameObject(name);
        panel.SetActive(false);
        return panel;
    }

    static T Child<T>(GameObject parent, string name) where T : Component
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        // For a type the object already has, such as Transform, the existing component is returned
        // instead of adding a second; a child under an inactive panel is inactive in the hierarchy
        // too.
        return child.GetComponent<T>() ?? child.AddComponent<T>();
    }

    static GameObject Button(GameObject parent, string name, Game_Buttons button)
    {
        GameObject child = Child<UIButton>(parent, name).gameObject;
        // The Input_Button sits beside the UIButton, so a touch sent to this object reaches
        // OnPress, and Program.Touch can check UIButton.isEnabled on it.
        child.AddComponent<Input_Button>().MyButton = button;
        return child;
    }
}
