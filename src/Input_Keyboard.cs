using UnityEngine;

/// <summary>
/// Keyboard input is read in Game_Play_Logic.Update.
/// </summary>
public class Input_Keyboard : MonoBehaviour {

	// Use this for initialization
	void Start() {
	}
	
	// Update is called once per frame
	void Update() {
	} // end update function
	 
} // end class
