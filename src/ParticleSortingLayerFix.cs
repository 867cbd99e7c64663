using UnityEngine;

/// <summary>
/// Start also runs in the editor, so the sorting order shows while editing.
/// </summary>
[ExecuteInEditMode]
public class ParticleSortingLayerFix : MonoBehaviour {
	public bool isSmoke;
	public int order;
	// Use this for initialization
	void Start () {
		// Non-smoke particles always draw at order 200; smoke uses the order field.
		if (!isSmoke) {
			GetComponent<ParticleSystem> ().GetComponent<Renderer> ().sortingOrder = 200;
		} else {
			GetComponent<ParticleSystem> ().GetComponent<Renderer> ().sortingOrder = order;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
