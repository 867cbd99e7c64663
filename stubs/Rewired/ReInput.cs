// Stand-in for the Rewired input plug-in (namespace Rewired): two players whose actions are read
// from the keyboard through a fixed map (README, "Keys"). Only the movement axes, the look axes,
// Start and Cancel are mapped; the action buttons of a gamepad are not, so they read as released.
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
	public static class ReInput
	{
		public static bool isReady { get { return true; } }
		public static readonly PlayerHelper players = new PlayerHelper();

		public sealed class PlayerHelper
		{
			readonly Player[] list = { new Player(0), new Player(1) };
			public Player GetPlayer(int playerId) { return list[playerId]; }
		}
	}

	public sealed class Player
	{
		readonly Dictionary<string, KeyCode[]> buttons;
		readonly Dictionary<string, KeyCode[]> axes; // positive key, negative key

		internal Player(int id)
		{
			bool one = id == 0;
			KeyCode up = one ? KeyCode.UpArrow : KeyCode.W, down = one ? KeyCode.DownArrow : KeyCode.S;
			KeyCode left = one ? KeyCode.LeftArrow : KeyCode.A, right = one ? KeyCode.RightArrow : KeyCode.D;
			buttons = new Dictionary<string, KeyCode[]> {
				{ "HorR", new[] { right } }, { "HorL", new[] { left } },
				{ "VertU", new[] { up } }, { "VertD", new[] { down } },
				{ "Start", new[] { one ? KeyCode.P : KeyCode.Q } },
				{ "Cancel", new[] { one ? KeyCode.Backspace : KeyCode.Z } },
			};
			axes = new Dictionary<string, KeyCode[]> {
				{ "Hor1", new[] { right, left } }, { "Vert1", new[] { up, down } },
				{ "Hor2", one ? new[] { KeyCode.Keypad6, KeyCode.Keypad4 } : new[] { KeyCode.Y, KeyCode.R } },
				{ "Vert2", one ? new[] { KeyCode.Keypad8, KeyCode.Keypad2 } : new[] { KeyCode.T, KeyCode.G } },
			};
		}

		bool Held(KeyCode[] keys)
		{
			foreach (KeyCode k in keys) if (Input.GetKey(k)) return true;
			return false;
		}

		public bool GetButton(string actionName)
		{
			return buttons.TryGetValue(actionName, out KeyCode[] keys) && Held(keys);
		}

		public bool GetButtonUp(string actionName)
		{
			if (!buttons.TryGetValue(actionName, out KeyCode[] keys)) return false;
			foreach (KeyCode k in keys) if (Input.GetKeyUp(k)) return true;
			return false;
		}

		public float GetAxis(string actionName)
		{
			if (!axes.TryGetValue(actionName, out KeyCode[] keys)) return 0f;
			return (Input.GetKey(keys[0]) ? 1f : 0f) - (Input.GetKey(keys[1]) ? 1f : 0f);
		}
	}
}
