using UnityEngine;

/// <summary>
/// This holds an id and a rotation but has no behaviour yet.
/// </summary>
public class tileRotate : MonoBehaviour {

    public int id;
    Quaternion newRot;
	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
