using UnityEngine;

/// <summary>
/// Base of the scripts that stop while the match is paused; GameManager sets paused on every one.
/// </summary>
public class InGameBehaviour : MonoBehaviour {

	public bool paused;
}
