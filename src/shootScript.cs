/*
 * Shows an overlay sprite on top of the opposing player while spriteScript.shot is true. Start
 * caches the owning player, its opponent and the player id from spriteScript, so
 * spriteScript.player and its oppScript must be set before this Start runs. Each frame in the Game
 * or End state, the overlay's container follows the opponent and takes a sorting order from the
 * opponent's level. It then picks a sprite, a scale and sometimes a tilt from the owner's facing
 * crossed with the opponent's power.
 */
using UnityEngine;

public class shootScript : MonoBehaviour {

    /// <summary>
    /// The arrays that Update reads are indexed by direction: 0 for Up, 1 for Down, and 2 shared by
    /// Left and Right, so each needs three entries.
    /// </summary>
    public Sprite[] Hunters;
    public Sprite[] Mechanics;
    public Sprite[] Hitwoman;
    public Sprite[] Kid;
    public Sprite[] Matador;
    public Sprite[] Botanist;

    private SpriteRenderer myRenderer;
    public mySprite spriteScript;

    public GameObject container;
    /// <summary>
    /// Player number copied from the owner in Start. The values 1 and 2 choose which opponent level
    /// field is read and which way the overlay tilts; any other value leaves both untouched.
    /// </summary>
    int id;
    PlayerScript myScript, theirScript;



    // Use this for initialization
    void Start ()
    {
        
        id = spriteScript.player.id;
        // The layer is offset by id, so player 1's overlay lands on layer 8 and player 2's on
        // layer 9.
        gameObject.layer = 7 + id;
        // Update writes this renderer's sprite and sorting order on every frame that it acts.
        myRenderer = GetComponent<SpriteRenderer> ();
        myScript = spriteScript.player;
        // The opponent reference is captured once, so a later change to oppScript is not seen
        // here.
        theirScript = spriteScript.player.oppScript;


	}
	
	// Update is called once per frame
	void Update ()
    {


        // The End state still updates, so the overlay keeps tracking the opponent after play
        // stops.
        if (GameManager.ins.state == GameManager.GameState.Game || GameManager.ins.state == GameManager.GameState.End)
        {
            // Nothing is reset when shot turns false, so the container keeps its last position,
            // scale, rotation and sprite.
            if (spriteScript.shot)
            {
                // Moving the container rather than this object carries the overlay to the
                // opponent, and the scale and rotation below also go on the container.
                container.transform.position = theirScript.transform.position;
                // Player 1 reads the opponent's level and player 2 reads level2, times ten plus
                // five. For example, level 3 gives sorting order 35, which sits between 30 and 40.
                switch (id)
                {
                    case 1:
                        myRenderer.sortingOrder = (theirScript.tScript.level * 10) + 5;
                        break;
                    case 2:
                        myRenderer.sortingOrder = (theirScript.tScript.level2 * 10) + 5;
                        break;
                }

                // The owner's facing picks the sprite index, and the opponent's power picks the
                // sprite set and scale. A power that matches no case leaves the sprite and scale
                // from the last frame.
                switch (myScript.face)
                {
                    case PlayerScript.Facing.Up:

                        switch (theirScript.power)
                        {
                            case PlayerScript.Power.Hunter:

                                // Scales differ per power and direction; for example, the Up
                                // hunter uses 0.115 while the Up kid uses 0.1.
                                container.transform.localScale = new Vector3(0.115f, 0.115f, 0.115f);

                                myRenderer.sprite = Hunters[0];
                                break;
                            case PlayerScript.Power.Kid:
                                container.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);

                                myRenderer.sprite = Kid[0];
                                break;
                            case PlayerScript.Power.Mechanic:
                                container.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);

                                myRenderer.sprite = Mechanics[0];
                                break;
                            case PlayerScript.Power.Matador:
                                myRenderer.sprite = Matador[0];
                                container.transform.localScale = new Vector3(0.11f, 0.11f, 0.11f);
                                break;

                            case PlayerScript.Power.Botanist:
                                myRenderer.sprite = Botanist[0];
                                container.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
                                break;
                        }
                        break;
                    case PlayerScript.Facing.Down:
                        switch (theirScript.power)
                        {
                            case PlayerScript.Power.Hunter:
                                // A negative x scale mirrors the hunter overlay for Down only;
                                // every other hunter direction uses positive scales.
                                container.transform.localScale = new Vector3(-0.11f, 0.11f, 0.11f);

                                myRenderer.sprite = Hunters[1];
                                break;
                            case PlayerScript.Power.Kid:
                                container.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);

                                myRenderer.sprite = Kid[1];
                                break;
                            case PlayerScript.Power.Mechanic:
                                container.transform.localScale = new Vector3(0.117f, 0.117f, 0.117f);
                                myRenderer.sprite = Mechanics[1];
                                break;
                            case PlayerScript.Power.Matador:
                                myRenderer.sprite = Matador[1];
                                container.transform.localScale = new Vector3(0.11f, 0.11f, 0.11f);
                                break;

                            case PlayerScript.Power.Botanist:
                                myRenderer.sprite = Botanist[1];
                                container.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
                                break;
                        }
                        break;
                    case PlayerScript.Facing.Left:
                        switch (theirScript.power)
                        {
                            case PlayerScript.Power.Hunter:
                                container.transform.localScale = new Vector3(0.12f, 0.12f, 0.12f);
                                myRenderer.sprite = Hunters[2];
                                break;
                            case PlayerScript.Power.Kid:
                                container.transform.localScale = new Vector3(0.09f, 0.09f, 0.09f);
                                // Left and Right tilt the container only for Kid, Matador and
                                // Botanist, rotating it about the z axis alone. The two
                                // quaternions turn in opposite directions, and each player uses a
                                // different one. Hunter and Mechanic set no rotation, so a tilt
                                // from an earlier frame stays on the container.
                                if (id == 1)
                                {
                                    container.transform.localRotation = new Quaternion(0, 0, -0.376f, 0.926f);
                                }
                                else if (id == 2)
                                {
                                    container.transform.localRotation = new Quaternion(0, 0, 0.225f, 0.974f);
                                }
                                myRenderer.sprite = Kid[2];
                                break;
                            case PlayerScript.Power.Mechanic:
                                myRenderer.sprite = Mechanics[2];
                                container.transform.localScale = new Vector3(0.11f, 0.11f, 0.11f);
                                break;
                            case PlayerScript.Power.Matador:
                                myRenderer.sprite = Matador[2];
                                if (id == 1)
                                {
                                    container.transform.localRotation = new Quaternion(0, 0, -0.376f, 0.926f);
                                }
                                else if (id == 2)
                                {
                                    container.transform.localRotation = new Quaternion(0, 0, 0.225f, 0.974f);
                                }
                                container.transform.localScale = new Vector3(0.11f, 0.11f, 0.11f);
                                break;

                            case PlayerScript.Power.Botanist:
                                myRenderer.sprite = Botanist[2];
                                if (id == 1)
                                {
                                    container.transform.localRotation = new Quaternion(0, 0, -0.376f, 0.926f);
                                }
                                else if (id == 2)
                                {
                                    container.transform.localRotation = new Quaternion(0, 0, 0.225f, 0.974f);
                                }
                                container.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
                                break;
                        }
                        break;
                    case PlayerScript.Facing.Right:
                        switch (theirScript.power)
                        {
                            case PlayerScript.Power.Hunter:
                                container.transform.localScale = new Vector3(0.11f, 0.11f, 0.11f);
                                // Right reuses index 2 of Hunters, like Left, and differs only in
                                // scale (0.11 against 0.12), with no flip.
                                myRenderer.sprite = Hunters[2];
                                break;
                            case PlayerScript.Power.Kid:
                                container.transform.localScale = new Vector3(0.09f, 0.09f, 0.09f);
                                if (id == 1)
                                {
                                    container.transform.localRotation = new Quaternion(0, 0, 0.225f, 0.974f);
                                }
                                else if (id == 2)
                                {
                                    // For Right the id mapping is the reverse of Left: player 1
                                    // gets the positive-z quaternion and player 2 the negative
                                    // one.
                                    container.transform.localRotation = new Quaternion(0, 0, -0.376f, 0.926f);
                                }
                                myRenderer.sprite = Kid[2];
                                break;
                            case PlayerScript.Power.Mechanic:
                                // Right uses the same Mechanics frame and scale as Left.
                                myRenderer.sprite = Mechanics[2];
                                container.transform.localScale = new Vector3(0.11f, 0.11f, 0.11f);
                                break;
                            case PlayerScript.Power.Matador:
                                myRenderer.sprite = Matador[2];
                                if (id == 1)
                                {
                                    container.transform.localRotation = new Quaternion(0, 0, 0.225f, 0.974f);
                                }
                                else if (id == 2)
                                {
                                    container.transform.localRotation = new Quaternion(0, 0, -0.376f, 0.926f);
                                }
                                container.transform.localScale = new Vector3(0.11f, 0.11f, 0.11f);
                                break;

                            case PlayerScript.Power.Botanist:
                                myRenderer.sprite = Botanist[2];
                                if (id == 1)
                                {
                                    container.transform.localRotation = new Quaternion(0, 0, 0.225f, 0.974f);
                                }
                                else if (id == 2)
                                {
                                    container.transform.localRotation = new Quaternion(0, 0, -0.376f, 0.926f);
                                }
                                container.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
                                break;
                        }
                        break;
                }
            }
        }
    }
}
