/*
 * Runs the top-level game flow: it loads mission progress and sound settings from PlayerPrefs,
 * builds the menu road once pooling has started, and switches between menu and gameplay by
 * removing one RoadGenerator's track, broadcasting ResetAll and building the other road. Update
 * advances only the road chosen by RoadToUpDate, so each transition sets it to None while roads
 * are rebuilt. Other objects react to string messages that ShoutToAll sends to every root object.
 * Score, top score and coin totals are properties backed directly by PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

public class Game_System_Logic : MonoBehaviour {
	
	public static Game_System_Logic GSL;
	
	public GameObject MainMenu;
	public GameObject MainGame;
    public GameObject temp;

    private GameObject player;
	
	public RoadGenerator MenuRoad;
	public RoadGenerator GameRoad;
	
	public ItemGen itemGen;
	
	public bool Pressed = false;
	public bool OverRideMissionId = false;
	public bool MissionRunning = false;
	public bool ReachedLastMission = false;
	public bool SceneLoading = false;
	
	public bool debugMode = false;
    public int testint;
	
	public int MissionIndex = 2;
	public int LoadingIndex = 1;
	
	public int CurrentMission = 1;
	public int OverRideMission = 1;
	public int ObjectiveCount = 0;
	
	public int UnlockedMission = 19;
	public int Max_Missions = 20;
	
	public string PlayerSaveFile = "/PlayerInfo.dat";
	
	public float AirSpeedFloat;
	public string AirSpeed = "0";
	public float AltitudeFloat;
	public string Altitude = "Altitude";
	
	private int StartValue_MissionIndex = 1;
	
	private bool UnlockAllMissions = false;
	
	private RoadGenUpdate RoadToUpDate = RoadGenUpdate.None;
	
	private bool TOF = false;
	
	private int SceneIndex = 0;
   
    private int TempIndex = 0;
    private int MainMenuIndex = 0;

    private enum RoadGenUpdate
    {
        Menu,
        Game,
        None
    }
	
	
	public int MissionId() {
		return CurrentMission;
	}
	
	/// <summary>
	/// Uses the same single-instance pattern as Game_Play_Logic. Sound2 defaults to 1, so sound
	/// effects stay on unless it is later set to 0.
	/// </summary>
	void Awake() { // ensure only one instance of Game_System_Logic on first load only
		if (GSL == null) {
			DontDestroyOnLoad (transform.gameObject); //prevents it being destoryed when load new scene
			GSL = this; //assign reference variable to this
		} else if (GSL != this) { // if not same, destroy this game object
			Destroy (gameObject);
		}
        if (!PlayerPrefs.HasKey("Sound2"))
		 {
			PlayerPrefs.SetInt("Sound2", 1);
		 }
	} // end Awake function
	
	// Use this for initialization
	void Start() { // cause only happens along with awake, as is 'on load'
		// ShoutToAll broadcasts through this object, so a Player-tagged object must exist before
		// any transition.
		player = GameObject.FindGameObjectWithTag ("Player");
        // The flag is set before Load runs, so Load raises UnlockedMission to Max_Missions in
        // debug builds.
        if (Debug.isDebugBuild)
        {
            UnlockAllMissions = true;
        }
       Load ();
		if(PlayerPrefs.GetInt("Sound") == 1)
		{
			StartMusic();
		}
		if(PlayerPrefs.GetInt("Sound2") == 0)
		{
			
			AudioController.SetCategoryVolume("SFX",0);
			
		}
		StartCoroutine (WaitForPoolingToStart ());
	}
	
	IEnumerator WaitForPoolingToStart() {
		yield return new WaitForSeconds (0.1f); //pooling needs to have been created first on this first load, waits tiny bit for it to build
		StartMenu (); // build our initial roadway for the Main menu
	}
	
	// Update is called once per frame
	void Update() {
		// At most one road advances per frame; while the value is None, neither road nor the item
		// generator advances.
		if (RoadToUpDate == RoadGenUpdate.Game) {
			itemGen.GPL_Update ();
			GameRoad.GPL_Update ();
		}
		
		if (RoadToUpDate == RoadGenUpdate.Menu)	{
			MenuRoad.GPL_Update ();
		}		
		
		if (RoadToUpDate == RoadGenUpdate.None) {
			//no update needed
		}
	} // end update function
	
	/// <summary>
	/// Writes only keys that already exist; Load creates both, so calling Save after Load stores
	/// both values.
	/// </summary>
	public void Save() {
		if(PlayerPrefs.HasKey ("UnlockedMission")) {
			PlayerPrefs.SetInt("UnlockedMission", UnlockedMission);
		}
		if(PlayerPrefs.HasKey("CurrentMission")) {
			PlayerPrefs.SetInt("CurrentMission", CurrentMission);
		}
	} // end save function
	
	/// <summary>
	/// Missing keys are created: UnlockedMission starts at 1 and CurrentMission keeps its field
	/// value. Unlock-all then raises UnlockedMission to Max_Missions (20 by default), and
	/// OverRideMissionId replaces the loaded mission with OverRideMission without saving it.
	/// </summary>
	public void Load() {
		if(PlayerPrefs.HasKey("UnlockedMission")) {
			UnlockedMission = PlayerPrefs.GetInt("UnlockedMission");
		} else {
			UnlockedMission = 1;
			PlayerPrefs.SetInt("UnlockedMission", UnlockedMission);
		}
		if(UnlockAllMissions == true) {
			UnlockedMission = Max_Missions;
		}
		if(PlayerPrefs.HasKey("CurrentMission")) {
			CurrentMission = PlayerPrefs.GetInt("CurrentMission");
		} else {
			PlayerPrefs.SetInt("CurrentMission", CurrentMission);
		}
		if(OverRideMissionId == true) {
			CurrentMission = OverRideMission;
		}
	} // end load function
	
	private void StartMusic() {
		AudioController.PlayMusicPlaylist();
	}	
    // on / off buttons
	public void MusicOn () {
		AudioController.PlayMusicPlaylist();
	}
	public void MusicOff () {
		AudioController.StopMusic();
	}
	public void SFXOn () {
		AudioController.SetCategoryVolume("SFX",1);
	}
	public void SFXOff () {
		AudioController.SetCategoryVolume("SFX",0);
	}
	

	/// <summary>
	/// The order matters: pause road updates, remove the menu track, reset listeners, and build the
	/// game road. Only then are updates resumed and GameActive broadcast, so listeners start on a
	/// finished road.
	/// </summary>
	public void PlayGame() {
        var temphousead = GameObject.Find("housead");
        if (temphousead != null)
        {
            Destroy(temphousead);
        }
        Game_Menu_Logic.GML.ShowLoadingScreen (true);
		RoadToUpDate = RoadGenUpdate.None;
		TOF = MenuRoad.RemoveAllTrack();
		
		
		TOF = ShoutToAll ("ResetAll");
		TOF = GameRoad.CreateInitialRoadway ();
		
		RoadToUpDate = RoadGenUpdate.Game;
		TOF = ShoutToAll ("GameActive");
        Game_Menu_Logic.GML.ShowLoadingScreen(false);
        GameObject.Find("Game_Menu_Logic").GetComponent<Game_Menu_Logic>().PauseMenu();

    } // end play game function
	
	public void ReturnToMenu() {
		Game_Menu_Logic.GML.ShowLoadingScreen (true);
		RoadToUpDate = RoadGenUpdate.None;
        TOF = GameRoad.RemoveAllTrack();
		
		
		TOF = ShoutToAll ("ResetAll");
		TOF = MenuRoad.CreateInitialRoadway ();
		
		TOF = ShoutToAll ("MenuActive");
		RoadToUpDate = RoadGenUpdate.Menu;//this is to be last
		Game_Menu_Logic.GML.ShowLoadingScreen (false);
	} // end return to menu function
    public void ReturnToUpgradeMenu()
    {
        Game_Menu_Logic.GML.ShowLoadingScreen(true);
        RoadToUpDate = RoadGenUpdate.None;
        TOF = GameRoad.RemoveAllTrack();


        TOF = ShoutToAll("ResetAll");
        TOF = MenuRoad.CreateInitialRoadway();

        TOF = ShoutToAll("MenuActive");
        RoadToUpDate = RoadGenUpdate.Menu;//this is to be last
        Game_Menu_Logic.GML.ShowLoadingScreen(false);
    } // end return to upgrade menu function
    public void StartMenu() {
		Game_Menu_Logic.GML.ShowLoadingScreen (true);
		RoadToUpDate = RoadGenUpdate.None;
		
		
		TOF = MenuRoad.CreateInitialRoadway ();
		
		TOF = ShoutToAll ("MenuActive");
		RoadToUpDate = RoadGenUpdate.Menu;
		Game_Menu_Logic.GML.ShowLoadingScreen (false);
	} // end start menu function
	
	/// <summary>
	/// Unlike PlayGame, the menu road is left alone; only the game road is removed and rebuilt,
	/// with ResetAll sent through ClearRoadWay.
	/// </summary>
	public void RestartGame() {
		RoadToUpDate = RoadGenUpdate.None;
        Game_Menu_Logic.GML.ShowLoadingScreen(true);

        TOF = RemoveGameRoad ();
		TOF = ClearRoadWay ();
		
		TOF = GameRoad.CreateInitialRoadway ();
		
		RoadToUpDate = RoadGenUpdate.Game;

        TOF = ShoutToAll ("GameActive");

		Game_Menu_Logic.GML.ShowLoadingScreen (false);
        GameObject.Find("Game_Menu_Logic").GetComponent<Game_Menu_Logic>().PauseMenu();
        
    }
	
	public bool RemoveGameRoad() {
		TOF = GameRoad.RemoveAllTrack();
		return true;
	}
	
	public bool ActivatePlayer() {
		TOF = ShoutToAll ("GameActive");
        RoadToUpDate = RoadGenUpdate.Game;
		return true;
	}
	
	public bool ClearRoadWay() {
		TOF = ShoutToAll ("ResetAll");
		return true;
	}
	
	/// <summary>
	/// Sends the message to the player's hierarchy and then to every active root object, each
	/// passing it down to its children. Objects without a matching method are skipped without
	/// error.
	/// </summary>
	private bool ShoutToAll(string MyMessage) {
		player.BroadcastMessage (MyMessage, SendMessageOptions.DontRequireReceiver);
		GameObject[] goArray = (GameObject[])GameObject.FindObjectsOfType(typeof(GameObject));
		foreach (GameObject g in goArray) {
			if (g && g.transform.parent == null) {
				g.BroadcastMessage(MyMessage, SendMessageOptions.DontRequireReceiver);
			}
		}
		return true; // obligatory statement
	}
	
	public void ButtonPress(Game_Buttons MyButton, bool ButtonState) {
	} // end button press function
	
	/// <summary>
	/// The top score is updated before CarsStop is broadcast, and the fail menu appears 2 seconds
	/// later. The ad sequence runs alongside it unless DisableAds is 1.
	/// </summary>
	public void PlayerCrashed() {
        if (PlayerPrefs.GetInt("DisableAds") != 1)
        {
            StartCoroutine(Delayedads());
        }
        if (Score > TopScore) {
            TopScore = Score;
        }
		TOF = ShoutToAll ("CarsStop");
		StartCoroutine(DelayedFailMenu());
	}  // end player crashed function
	
    /// <summary>
    /// Steps are spaced one second apart: show temp, set up and load an interstitial, hide temp,
    /// then create the two resource prefabs and submit the rounded score, e.g. 123.6 becomes "124".
    /// </summary>
    IEnumerator Delayedads()
    {
		
        yield return new WaitForSeconds(1f);
		temp.SetActive(true);
		yield return new WaitForSeconds(1f);
		AdmobAd.Instance ().Init ("YOUR_ADMOB_AD_UNIT_ID");
		AdmobAd.Instance ().LoadInterstitialAd ();
		yield return new WaitForSeconds(1f);
		temp.SetActive(false);
		AppConstant.GameName = "Highscore";
		Instantiate(Resources.Load("housead_ads"));
		Instantiate(Resources.Load("Friendswall"));
		StartCoroutine(submitfbscore(Mathf.Round(Game_System_Logic.GSL.Score).ToString()));
		}
		/// <summary>
		/// Waits 0.05 s, then looks up the FBmanager object by name and passes it the score string.
		/// </summary>
		IEnumerator submitfbscore(string score)
		{
			yield return new WaitForSeconds(0.05f);
			print("test score "+score);
				GameObject.Find("FBmanager").GetComponent<fb_leaderboard>().savescore(score);
			
		}
	IEnumerator DelayedFailMenu() {
        yield return new WaitForSeconds(2.0f); // delayed while we see car crash / sparks / etc
		AudioController.PauseCategory("SFX",0);
		Game_Menu_Logic.GML.FailMenu ();
	}

    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install reads zero coins; every
    /// set writes straight to PlayerPrefs.
    /// </summary>
    public int RoundCoins
    {
        get
        {
            return PlayerPrefs.GetInt("PlayerRoundCoins");
        }
        set
        {
            PlayerPrefs.SetInt("PlayerRoundCoins", value);
        }
    }
    public int GlobalCoins
    {
        get
        {
            return PlayerPrefs.GetInt("PlayerGlobalCoins");
        }
        set
        {
            PlayerPrefs.SetInt("PlayerGlobalCoins", value);
        }
    }
    public float TopScore
    {
        get
        {
            return PlayerPrefs.GetFloat("PlayerTopScore");
        }
        set
        {
            PlayerPrefs.SetFloat("PlayerTopScore", value);
        }
    }
    /// <summary>
    /// Read and written through PlayerPrefs on every access, including each FixedUpdate in
    /// Game_Play_Logic, so the value carries over between sessions until ResetAll sets it to 0.
    /// </summary>
    public float Score
    {
        get
        {
            return PlayerPrefs.GetFloat("PlayerScore");
        }
        set
        {
            PlayerPrefs.SetFloat("PlayerScore", value);
        }
    }

}
