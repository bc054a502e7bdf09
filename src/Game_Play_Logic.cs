/*
 * Turns keyboard and on-screen button input into a steering state, and keeps the running score and
 * coins, which are stored on Game_System_Logic.GSL and shown in UI widgets. Update and ButtonPress
 * set the steer flags, LateUpdate turns them into SteeringPosition, and FixedUpdate adds
 * time-based score scaled by the player's boost or slow-down state.
 */
using UnityEngine;

public class Game_Play_Logic : MonoBehaviour {
	
	public static Game_Play_Logic GPL;
	public UISlider TubeDisplay;
	public UIScore UIScore;
	public UIGold uiGold;
    public GameObject UIX2,UIMinus;
	
	public Player player;
	
	private bool TubeReady = true;
	private bool SteerLeft = false;
	private bool SteerRight = false;
	private float TubeLevel = 1.0f;
	private Game_Buttons Buttons;
	
	public SteeringState SteeringPosition = SteeringState.Forward;
	
	public bool LeftInput = false;
	public bool RightInput = false;
	public bool BrakeInput = false;
	public bool BoostInput = false;
	
	public float SteeringEnd = 5.0f;

    [HideInInspector]
    public int CarToUse;
	
	/// <summary>
	/// The first instance claims GPL and survives scene loads; any later copy destroys its own
	/// GameObject.
	/// </summary>
	void Awake() { // ensure only one instance of Game_Play_Logic on first load only
		if (GPL == null) {
			DontDestroyOnLoad (gameObject); //prevents it being destoryed when load new scene
			GPL = this; //assign reference variable to this
		} else if (GPL != this) { // if not same, destroy this game object
			Destroy (gameObject);
		} // end else if
	} // end Awake function
	
	// Use this for initialization
	void Start() {

	}
	
	// Update is called once per frame
	void Update() {
        // "d" sets the flag only on the frame it is pressed, while UpArrow uses GetKey and sets it
        // again every frame it is held; releasing either key clears it.
        if (Input.GetKeyDown("d") || Input.GetKey(KeyCode.UpArrow))
        {
            SteerRight = true;
        }
        if (Input.GetKeyUp("d") || Input.GetKeyUp(KeyCode.UpArrow))
        {
            SteerRight = false;
        }
        if (Input.GetKeyDown("a") || Input.GetKey(KeyCode.DownArrow))
        {
            SteerLeft = true;
        }
        if (Input.GetKeyUp("a") || Input.GetKeyUp(KeyCode.DownArrow))
        {
            SteerLeft = false;
        }
    } // end update function
	
	void LateUpdate() {
		// Runs after all Update calls, so the steer flags set this frame are resolved once, after
		// the key checks.
		SetSteeringValue (); // needed after update buttons
	} // end LateUpdate function
	
	void FixedUpdate() {
		updateScore();
	} // end fixed update function
	
	/// <summary>
	/// Start, Pause and Quit are accepted but change nothing; Left, Right and Brake copy the
	/// pressed state straight into their flags.
	/// </summary>
	public void ButtonPress(Game_Buttons MyButton, bool ButtonState) {
		switch(MyButton) {
			case Game_Buttons.Start:
				break;
			
			case Game_Buttons.Pause:
				break;
			
			case Game_Buttons.Quit:
				break;
			
			case Game_Buttons.Left:
				if(ButtonState) {
					SteerLeft = true;
				} else {
					SteerLeft = false;
				}
				break;
			
			case Game_Buttons.Right:
				if(ButtonState) {
					SteerRight = true;
				} else {
					SteerRight = false;
				}
				break;
			
			case Game_Buttons.Brake:
				if(ButtonState) {
					BrakeInput = true;
				} else {
					BrakeInput = false;
				}
				break;
				
			default:
				break;
		} // end switch statement
	} // end button press function
	
	private void ResetButtons() {
		SteerLeft = false;
		SteerRight = false;
		BrakeInput = false;
	}
	
	private void SetSteeringValue() {
		// Holding both sides cancels out to Forward, and so does holding neither.
		if(SteerLeft) {
			if(SteerRight) {
				SteeringPosition = SteeringState.Forward;
			} else {
				SteeringPosition = SteeringState.Left;
			}
		}else if(!SteerLeft) {
			if(SteerRight) {
				SteeringPosition = SteeringState.Right;
			} else {
				SteeringPosition = SteeringState.Forward;
			}
		} 
	}

    /// <summary>
    /// Points are doubled while boosting, e.g. v = 5 adds 10 to the stored Score.
    /// </summary>
    public void addScore(int v) {
        if (player.boostState())
        {
            Game_System_Logic.GSL.Score += (v * 2);
        }
        else
        {
            Game_System_Logic.GSL.Score += (v);
        }

	}



    /// <summary>
    /// Private, but reached by Game_System_Logic's "ResetAll" broadcast, which clears steering
    /// flags, score and round coins before a road is rebuilt.
    /// </summary>
    void ResetAll() {
        ResetButtons();
        Game_System_Logic.GSL.Score = 0;
        Game_System_Logic.GSL.RoundCoins = 0;
        uiGold.Gold = Game_System_Logic.GSL.RoundCoins;
    }

	/// <summary>
	/// Coins go to both the round total and the lifetime total, but only the round total is
	/// displayed.
	/// </summary>
	public void addCoins(int v) {
		Game_System_Logic.GSL.RoundCoins += v;
        Game_System_Logic.GSL.GlobalCoins += v;
		uiGold.Gold = Game_System_Logic.GSL.RoundCoins;
	}
	
	private void updateScore() {

        // Boost is checked first, so it wins if both states hold. Inside FixedUpdate,
        // Time.deltaTime is the fixed step, so with a 0.02 s step a boost adds 0.04 per call: 2
        // points per second, against 1 normally and 0.5 when slowed.
        if(player.boostState())
        {
            UIX2.SetActive(true);
            UIMinus.SetActive(false);
            Game_System_Logic.GSL.Score += (Time.deltaTime * 2);
        }
        else if (player.slowDownState())
        {
            UIX2.SetActive(false);
            UIMinus.SetActive(true);
            Game_System_Logic.GSL.Score += (Time.deltaTime * 0.5f);
        }
        else
        {

            UIX2.SetActive(false);
            UIMinus.SetActive(false);
            Game_System_Logic.GSL.Score += (Time.deltaTime);
        }



        UIScore.Score = Game_System_Logic.GSL.Score;
	}
}
