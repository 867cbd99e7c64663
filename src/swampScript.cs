/*
 * Rotates this object on every frame of the Prepare state to one of four rotations held by
 * MManager. It chooses by the map orientation of player 1 or player 2 according to id.
 */
using UnityEngine;

public class swampScript : MonoBehaviour {

    GameManager GM;
    MManager MM;

    public int id;
	// Use this for initialization
	void Start ()
    {
        // Find by name returns null when no object has that name, and GetComponent on it then
        // throws. The scene therefore needs objects named exactly GameManager and MGMT.
        GM = GameObject.Find("GameManager").GetComponent<GameManager>();
        MM = GameObject.Find("MGMT").GetComponent<MManager>();
    }
	
	// Update is called once per frame
	void Update ()
    {

        if(GM.state == GameManager.GameState.Prepare)
        {

        

        if (id == 2)
        {
            // Orientation values 1 to 4 map to Rotations[0] to [3]. Any other value, or an id
            // other than 1 or 2, leaves the current rotation unchanged.
            switch (MM.mapOrientation2)
            {
                case 1:
                    transform.localRotation = MM.Rotations[0];
                    break;
                case 2:
                    transform.localRotation = MM.Rotations[1];
                    break;
                case 3:
                    transform.localRotation = MM.Rotations[2];
                    break;
                case 4:
                    transform.localRotation = MM.Rotations[3];
                    break;
                default:
                    break;
            }
        }
        else if(id == 1)
        {
                switch (MM.mapOrientation1)
                {
                    case 1:
                        transform.localRotation = MM.Rotations[0];
                        break;
                    case 2:
                        transform.localRotation = MM.Rotations[1];
                        break;
                    case 3:
                        transform.localRotation = MM.Rotations[2];
                        break;
                    case 4:
                        transform.localRotation = MM.Rotations[3];
                        break;
                    default:
                        break;
                }
            }
        }
	}
}
