/*
 * Sways a branch along its right and up axes with a sine of time and rocks its z rotation in the
 * Game state, phase-shifted by its local depth.
 */
using UnityEngine;

public class branchWind : MonoBehaviour {
	float offset = 0f;
	public float amplitude = 0.04f;
	public float frequency =0.2f;

	// Use this for initialization
	void Start () {
		offset = Mathf.Abs(transform.localPosition.z);
	}
	
	// Update is called once per frame
	void Update () {
		if (GameManager.ins.state == GameManager.GameState.Game) {
			// Adds only this frame's change in the sine, so other movement of the transform stays
			// intact.
			transform.position += amplitude*(Mathf.Sin(2*Mathf.PI*frequency*(Time.time+offset))-Mathf.Sin(2*Mathf.PI*frequency*(Time.time+offset-Time.deltaTime)))*transform.right;
			transform.position += 0.03f*(Mathf.Sin(2*Mathf.PI*frequency*(Time.time+offset))-Mathf.Sin(2*Mathf.PI*frequency*(Time.time+offset-Time.deltaTime)))*transform.up;
			transform.localRotation = Quaternion.Euler (0, 0, Mathf.Sin (Time.realtimeSinceStartup + offset) * (1 + offset * .05f));
		}
	}
}
