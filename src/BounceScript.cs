using UnityEngine;

public class BounceScript : MonoBehaviour {

	public bool bounce;

	public float min;
	public float max;

	// Use this for initialization
	void Start ()
    {

		min = transform.localPosition.y - 0.01f;
		max = transform.localPosition.y + 0.03f;

	}
	
	// Update is called once per frame
	void Update ()
	{
		if(bounce)
        {
			// y swings between min and max; one leg takes 0.2 seconds, since 0.04 divided by one
			// fifth is 0.2.
			transform.localPosition = new Vector3 (transform.localPosition.x, Mathf.PingPong (Time.time / 5, max - min) + min, transform.localPosition.z);
		}
	}
}
