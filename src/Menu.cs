using UnityEngine;

//Menu manages the GUI display.
public class Menu : MonoBehaviour {
	public delegate void Command(); //delegate signature for calling functions from a menu item
	public struct Item { //holds the functionality and name of an item
		public string name;
		public Command command;
		public Item(string name, Command command) { //constructor
			this.name=name; this.command=command; 
		}
	}
	
	/// <summary>
	/// GUI.Label only works during OnGUI, so call this from there. Items stack interval apart from
	/// pos, so pos 100 and interval 30 put the third item at 160.
	/// </summary>
	public void GUIMenu(int idx, float pos, float interval, Item[] items, float time) { //a function to configure Unity GUI
		int y=0; //map each item to a distance from the top
		foreach (Item i in items) {
			GUI.Label(new Rect(0,pos+y*interval,Screen.width,Screen.height),
			          i.name);
			y++;
		}
	}

}
