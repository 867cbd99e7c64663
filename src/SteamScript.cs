/*
 * Logs the Steam persona name at start and pauses or unpauses the game when the Steam overlay
 * opens or closes. It does neither when SteamManager is not initialized.
 */
using UnityEngine;

using Steamworks;


public class SteamScript : MonoBehaviour {
	
protected Callback<GameOverlayActivated_t> m_GameOverlayActivated;
	
	void Start () {
		if(SteamManager.Initialized){
			string name = SteamFriends.GetPersonaName();
			Debug.Log(name);
		}
	}
	
	void OnEnable () {
		if(SteamManager.Initialized){
			// The field keeps the Callback referenced so overlay events keep arriving while this
			// component exists.
			m_GameOverlayActivated = Callback<GameOverlayActivated_t>.Create(OnGameOverlayActivated);
		}
	}
	
	private void OnGameOverlayActivated(GameOverlayActivated_t pCallback){
		if(pCallback.m_bActive != 0){
			Debug.Log("Steam Overlay has been activated");
			GameManager.ins.Pause();
		}else{
			GameManager.ins.Unpause();
			Debug.Log("Steam Overlay has been closed");
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
