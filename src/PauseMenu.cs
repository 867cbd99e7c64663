using UnityEngine;
using System.Collections;

//A simple menu driven by Unity GUI. Items are set prior to run time, though could be modified at runtime if necessary (i.e. adding characters to a display).
//No virtual inputs. But there is a timer implemented to make delays work.

//Also, there is a statis variable, dones, that we will use to determine which class we will go to. first it goes to splash, script will set this, then we will check it here in update.
//and return accordingly.
public class PauseMenu : Menu {
	public GameManager GM;

	public Texture2D backgroundTexture;   // make it long vertically
	public Color backgroundColor;
	public GUISkin skin;  //gives stuff a specific skin

	private float timer;
	public bool pressed;

	/// <summary>
	/// Field initializers cannot reach instance members, so the command calls a static method that
	/// only sets a static flag.
	/// </summary>
	Menu.Item[] items = new Menu.Item[] {
		new Menu.Item("quit to title",  delegate() {returnMenu();})
	};
	public static void returnMenu(){
		dones = true;
	}
	public static bool dones = false; //this needs to be static, gets set in command fro pause command above
	int idx; //which menu term is visible? Initial is 0
	// Use this for initialization
	void Start () {
		GM = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		pressed = false;
	}
	
	// Update is called once per frame
	void Update () {
		// The quit command takes effect here on a later Update. The flag is then cleared so it
		// fires once. SendMessage calls the named methods on GM's components.
		if (dones) {
			GM.SendMessage ("Unpause");
			GM.SendMessage ("BackToSplash");
			dones = false;
		}
		timer += Time.deltaTime; //for delays
		
		if (GM.ctrls == GameManager.Port.Mac || GM.ctrls == GameManager.Port.Keyboard) {
			// The quit keys, like the controller buttons, count on the first frame of a press
			// only, so a held key quits once. Back uses GetKey, true every frame it is held.
			if (Input.GetButtonDown ("Attack1_Mac_Controller") || Input.GetButtonDown ("Attack2_Mac_Controller") || Input.GetKeyDown (KeyCode.RightShift) || Input.GetKeyDown (KeyCode.LeftShift) || Input.GetKeyDown (MenuManager.mins.p1ctrl.Attk) || Input.GetKeyDown (MenuManager.mins.p2ctrl.Attk)) {
				// idx is never changed here, so this always runs the single item.
				items [idx].command (); //if we press A, execute the command
			}
			if (Input.GetButtonDown ("Cancel1_Mac_Controller") || Input.GetButtonDown ("Cancel2_Mac_Controller") || Input.GetKey (KeyCode.Backspace)) { //if we press back, unpause
				GameManager.ins.Unpause ();
			}
		} else if (GM.ctrls == GameManager.Port.PC || GM.ctrls == GameManager.Port.Linux || GM.ctrls == GameManager.Port.Keyboard) {
			if (Input.GetButtonDown ("Attack1_PC_Controller") || Input.GetButtonDown ("Attack2_PC_Controller") || Input.GetKeyDown (KeyCode.RightShift) || Input.GetKeyDown (KeyCode.LeftShift) || Input.GetKeyDown (MenuManager.mins.p1ctrl.Attk) || Input.GetKeyDown (MenuManager.mins.p2ctrl.Attk)) {
				items [idx].command (); //if we press A, execute the command
			}
			if (Input.GetButtonDown ("Cancel1_PC_Controller") || Input.GetButtonDown ("Cancel2_PC_Controller") || Input.GetKey (KeyCode.Backspace)) { //if we press back, unpause
				GameManager.ins.Unpause ();
			}
		}
	}
	public IEnumerator CD(){
		pressed = false;
		yield return 0;
	}


}
