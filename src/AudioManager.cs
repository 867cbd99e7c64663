using UnityEngine;

public class AudioManager : MonoBehaviour {

	public static AudioManager ins;

	// Use this for initialization

	public void Start () {
		asource.Play ();
		// A second copy finding an existing instance and a live "AudioManager" object removes
		// itself, keeping one persistent player.
		if (ins != null && GameObject.Find("AudioManager") != null) {
			Destroy(gameObject);
		} else {
			ins = this;
			ins.name = "AudioManager";
			DontDestroyOnLoad(ins);
		}
	}

	// Update is called once per frame

	public void Update ()

    {
        // Restarting whenever playback stops makes the current clip loop.
        if (!asource.isPlaying) {

			asource.Play ();

		}
	
		//music changing

		if (GameManager.ins.state == GameManager.GameState.Splash) {

			asource.clip = Songs [0];

		} else if (GameManager.ins.state == GameManager.GameState.Prepare) {

			asource.clip = Songs [1];

		}
	}

	public AudioClip[] Songs;
	// audio clips


	public AudioSource asource;
    // audio source
    
	public void Awake ()
    {
		asource = GetComponent<AudioSource>();

		// A reloaded copy leaves ins on the kept player, so Start can find and remove the copy.
		if (ins == null) {
			ins = this;
			DontDestroyOnLoad (ins);
		}

	}
}
