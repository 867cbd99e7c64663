/*
 * While fly is set, each frame advances a timer that picks flap sprites for three birds, eases
 * each bird toward a fresh random point high above, and fades them all, destroying the whole
 * object once the first bird is nearly transparent.
 */
using UnityEngine;

public class BirdScript : MonoBehaviour {

	public SpriteRenderer[] birds;

	public bool fly;

	public float rand1;
	public float rand2;

	public Sprite[] burds;
	public float burdCounter;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	    if (fly == true)
        {
			burdCounter += Time.deltaTime;
			FlyUp ();
		} 

	}

	public void FlyUp()
    {
		changeSprite ();

		// A new random target each frame makes the path wander; a factor of 0.03 closes 3% of the
		// remaining gap per frame.
		birds [0].gameObject.transform.localPosition = Vector2.Lerp (birds [0].gameObject.transform.localPosition, new Vector2 (Random.Range (-1f, 4f), Random.Range (7f, 9f)), 0.03f);
		birds [1].gameObject.transform.localPosition = Vector2.Lerp (birds [1].gameObject.transform.localPosition, new Vector2 (Random.Range (-1, 3.5f), Random.Range (7f, 9f)), 0.02f);
		birds [2].gameObject.transform.localPosition = Vector2.Lerp (birds [2].gameObject.transform.localPosition, new Vector2 (Random.Range (-1, 3.5f), Random.Range (7f, 9f)), 0.05f);

		for(int i = 0; i < birds.Length; i++)
        {

			// The fade is per frame, not per second: from alpha 1, about 91 frames pass before the
			// test below succeeds.
			birds [i].color = new Color (1, 1, 1, birds [i].color.a - 0.01f);

		}

		if (birds [0].color.a < 0.1f) 
        {

			Destroy (gameObject);

		}

	}

	void changeSprite()
    {
		if (burdCounter < 0.1f)
        {

			birds [0].sprite = burds [0];
			birds [1].sprite = burds [0];
			birds [2].sprite = burds [2];

		} else if (burdCounter > 0.2f && burdCounter < 0.4f) {

			birds [0].sprite = burds [1];
			birds [1].sprite = burds [1];
		} else if (burdCounter > 0.4f) {

			// Resetting past 0.4 repeats the flap cycle; between 0.1 and 0.2 the first two birds
			// keep their last sprite.
			burdCounter = 0;
		}

		if (burdCounter > 0.1f && burdCounter < 0.25f) {

			    birds [2].sprite = burds [3];

		} else if (burdCounter > 0.25f && burdCounter < 0.4f) {

			birds [2].sprite = burds [4];
		}
	}

}
