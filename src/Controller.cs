/*
 * Holds one player's key bindings, using Unity's PlayerPrefs as the store. Awake writes a default
 * set of six bindings for player 1 or 2 unless the stored "firstTime" value is 5. Start then reads
 * those six prefs back into the KeyCode fields. Unity runs Awake before Start, so on a fresh
 * install Start sees the defaults.
 */
using UnityEngine;

public class Controller : MonoBehaviour {

	public enum Controls { Keyboard, PC, Mac, Linux };

	public Controller.Controls ctrl;
	/// <summary>
	/// -1 means unassigned and only logs a warning; only ids 1 and 2 get defaults or loaded
	/// bindings.
	/// </summary>
	public int id = -1;
	
	public bool Charge = false;
	public bool Ability = false;
	public bool Bumper = false;
	public bool Attack = false;
	public bool Cancel = false;
	public bool Shake = false;
	public KeyCode Up;
	public KeyCode Down;
	public KeyCode Left;
	public KeyCode Right;
	public KeyCode Attk;
	public KeyCode Ccl;
	public KeyCode Chrge;
	public KeyCode Zoom;
	public KeyCode Grass;
	public KeyCode Abil;
	public KeyCode[] buttons;

	void Awake () {
		if (id == -1)
			Debug.LogWarning ("ID is not set");
        // A missing "firstTime" key reads as 0, so defaults are written for a new profile; any
        // value other than 5 rewrites them.
        if (PlayerPrefs.GetInt("firstTime") != 5)
        {
			switch (id) {
			case 1:
                    PlayerPrefs.SetInt("Attack1", (int)KeyCode.Slash);
                    PlayerPrefs.SetInt("Cancel1", (int)KeyCode.Backspace);
                    PlayerPrefs.SetInt("Charge1", (int)KeyCode.RightShift);
                    PlayerPrefs.SetInt("Zoom1", (int)KeyCode.Quote);
                    PlayerPrefs.SetInt("Shake1", (int)KeyCode.Comma);
                    PlayerPrefs.SetInt("Ability1", (int)KeyCode.Period);
				break;
			case 2:
                    PlayerPrefs.SetInt("Attack2", (int)KeyCode.C);
                    PlayerPrefs.SetInt("Cancel2", (int)KeyCode.Z);
                    PlayerPrefs.SetInt("Charge2", (int)KeyCode.LeftShift);
                    PlayerPrefs.SetInt("Zoom2", (int)KeyCode.F);
                    PlayerPrefs.SetInt("Shake2", (int)KeyCode.V);
                    PlayerPrefs.SetInt("Ability2", (int)KeyCode.E);
				break;
			}
		}
	}

	// Use this for initialization
	public void Start () {
		// Keys are suffixed with the id, e.g. id 2 reads "Attack2"; the "Shake" pref fills Grass.
		switch (id) {
		case 1:
			Attk = (KeyCode)PlayerPrefs.GetInt ("Attack1");
			Ccl = (KeyCode)PlayerPrefs.GetInt ("Cancel1");
			Chrge = (KeyCode)PlayerPrefs.GetInt ("Charge1");
			Zoom = (KeyCode)PlayerPrefs.GetInt ("Zoom1");
			Grass = (KeyCode)PlayerPrefs.GetInt ("Shake1");
			Abil = (KeyCode)PlayerPrefs.GetInt ("Ability1");
			break;
		case 2:
			Attk = (KeyCode)PlayerPrefs.GetInt ("Attack2");
			Ccl = (KeyCode)PlayerPrefs.GetInt ("Cancel2");
			Chrge = (KeyCode)PlayerPrefs.GetInt ("Charge2");
			Zoom = (KeyCode)PlayerPrefs.GetInt ("Zoom2");
			Grass = (KeyCode)PlayerPrefs.GetInt ("Shake2");
			Abil = (KeyCode)PlayerPrefs.GetInt ("Ability2");
			break;
		}
	}

}
