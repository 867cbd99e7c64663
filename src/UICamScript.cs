/*
 * Drives the two transition panels and the results screen from GameManager.ins.state, which it
 * reads every frame. The top and bottom panels are hidden, shown, or eased between positions
 * depending on the state. Epilogue runs in two phases split by resultsGo. The first frame places
 * the arms and stats block and picks the winner's arm sprite. Every later frame writes the
 * winner's numbers and slides both arms toward their resting spots.
 */
using UnityEngine;

public class UICamScript : MonoBehaviour {

    /// <summary>
    /// Set after the one Epilogue setup frame. While it is false, the arms are placed at their
    /// start points. Once it is true, the stats are shown and the arms ease in.
    /// </summary>
    bool resultsGo;
    public SpriteRenderer bottom;
    public SpriteRenderer top;
    public SpriteRenderer WonArm;
    public SpriteRenderer LostArm;
    public SpriteRenderer[] results;
    public TextMesh[] numbers;
    /// <summary>
    /// Indexed by character in one order shared by both players: 0 hunter, 1 kid, 2 mechanic, 3
    /// hitwoman, 4 botanist, 5 matador. It needs at least six entries.
    /// </summary>
    public Sprite[] arms;
    public GameObject stats;
    public GameObject armObj;
	// Use this for initialization
	void Start ()
    {

	}
	
	// Update is called once per frame
	void Update ()
    {
		// Splash and Setup4 snap the panels to their closed positions, so a later Prepare always
		// slides them out from the same place.
		if(GameManager.ins.state == GameManager.GameState.Splash)
        {
            bottom.enabled = false;
            top.enabled = false;
            bottom.transform.localPosition = new Vector3(0.35f, -.5f, 0);
            top.transform.localPosition = new Vector3(0.95f, 1f, 0);
        }
        else if (GameManager.ins.state == GameManager.GameState.Setup4)
        {
            bottom.enabled = true;
            top.enabled = true;
            bottom.transform.localPosition = new Vector3(0.35f, -.5f, 0);
            top.transform.localPosition = new Vector3(0.95f, 1f, 0);
        }
        else if (GameManager.ins.state == GameManager.GameState.Prepare)
        {
            // Lerp with Time.deltaTime times a factor moves each panel that fraction of the
            // remaining gap per frame, so it slows near the target. At 60 fps the first round
            // covers 1.5/60 = 0.025 of the gap per frame and later rounds cover 3.5/60 ≈ 0.058, so
            // the opening round separates more slowly.
            if (GameManager.ins.currentRound < 1)
            {
                bottom.transform.localPosition = Vector3.Lerp(bottom.transform.localPosition, new Vector3(0.35f, -5.5f, 0), Time.deltaTime * 1.5f);
                top.transform.localPosition = Vector3.Lerp(top.transform.localPosition, new Vector3(0.95f, 5.5f, 0), Time.deltaTime * 1.5f);
            }
            else
            {
                bottom.transform.localPosition = Vector3.Lerp(bottom.transform.localPosition, new Vector3(0.35f, -5.5f, 0), Time.deltaTime * 3.5f);
                top.transform.localPosition = Vector3.Lerp(top.transform.localPosition, new Vector3(0.95f, 5.5f, 0), Time.deltaTime * 3.5f);
            }
        }
        else if(GameManager.ins.state == GameManager.GameState.Game)
        {
            // Only the renderers are turned off, so Epilogue later eases the panels back from
            // wherever Prepare left them.
            bottom.enabled = false;
            top.enabled = false;
        }
        else if(GameManager.ins.state == GameManager.GameState.Epilogue)
        {
            bottom.enabled = true;
            top.enabled = true;
            // The bottom panel settles at y -0.35, slightly above the -0.5 that Setup4 gives it,
            // while the top returns to y 1.
            bottom.transform.localPosition = Vector3.Lerp(bottom.transform.localPosition, new Vector3(0.35f, -.35f,0), Time.deltaTime * 3.5f);
            top.transform.localPosition = Vector3.Lerp(top.transform.localPosition, new Vector3(0.95f, 1, 0), Time.deltaTime * 3.5f);

            // This branch runs for a single frame, so the slide in the else branch always starts
            // from these fixed points: y 10 for the won arm and y -7 for the lost arm.
            if (!resultsGo)
            {
                switch (GameManager.ins.killer)
                {
                    case GameManager.Winner.P2:
                        WonArm.transform.localPosition = new Vector3(-.5f, 10f, -1f);
                        LostArm.transform.localPosition = new Vector3(1.86f, -7f, -1f);
                        // Stats and arms swap sides by winner. P2 puts the stats at x -2.67 with
                        // the arm group unflipped, while P1 puts them at x 2.49 and mirrors armObj
                        // with an x scale of -1.
                        stats.transform.localPosition = new Vector3(-2.67f, 0, 0);
                        armObj.transform.localScale = new Vector3(1, 1, 1);
                        // A character that matches no case leaves WonArm with its previous sprite.
                        switch (GameManager.ins.twoChar)
                        {
                            case GameManager.P2Char.hunter:
                                WonArm.sprite = arms[0];
                                break;
                            case GameManager.P2Char.kid:
                                WonArm.sprite = arms[1];
                                break;
                            case GameManager.P2Char.mechanic:
                                WonArm.sprite = arms[2];
                                break;
                            case GameManager.P2Char.hitwoman:
                                WonArm.sprite = arms[3];
                                break;
                            case GameManager.P2Char.botanist:
                                WonArm.sprite = arms[4];
                                break;
                            case GameManager.P2Char.matador:
                                WonArm.sprite = arms[5];
                                break;
                        }
                        break;
                    case GameManager.Winner.P1:
                        WonArm.transform.localPosition = new Vector3(-.5f, 10f, -1f);
                        LostArm.transform.localPosition = new Vector3(1.86f, -7f, -1f);
                        stats.transform.localPosition = new Vector3(2.49f, 0, 0);
                        armObj.transform.localScale = new Vector3(-1, 1, 1);

                        switch (GameManager.ins.oneChar)
                        {
                            case GameManager.P1Char.hunter:
                                WonArm.sprite = arms[0];
                                break;
                            case GameManager.P1Char.kid:
                                WonArm.sprite = arms[1];
                                break;
                            case GameManager.P1Char.mechanic:
                                WonArm.sprite = arms[2];
                                break;
                            case GameManager.P1Char.hitwoman:
                                WonArm.sprite = arms[3];
                                break;
                            case GameManager.P1Char.botanist:
                                WonArm.sprite = arms[4];
                                break;
                            case GameManager.P1Char.matador:
                                WonArm.sprite = arms[5];
                                break;
                        }
                        break;
                }
                // Set even when killer matches neither case, so the next frame goes straight to
                // the stats.
                resultsGo = true;
            }
           
            else
            {
                // results and numbers each need at least three entries. The texts are rewritten
                // every frame, so they follow any score change during Epilogue.
                results[0].enabled = true;
                results[1].enabled = true;
                results[2].enabled = true;

                switch (GameManager.ins.killer)
                {

                    case GameManager.Winner.P1:

                        numbers[0].text = "" + GameManager.ins.p1score;
                        // speed1 is treated as seconds and split into two-digit minutes and
                        // seconds. For example, 125 gives Floor(125/60) = 2 and Floor(125 % 60) =
                        // 5, shown as "02 : 05".
                        string prefixMin = Mathf.Floor(GameManager.ins.speed1 / 60).ToString("00");
                        string postfixSec = Mathf.Floor(GameManager.ins.speed1 % 60).ToString("00");
                        numbers[1].text = "" + prefixMin + " : " + postfixSec;
                        numbers[2].text = "" + GameManager.ins.bestStreak1;
                        break;
                    case GameManager.Winner.P2:
                        numbers[0].text = "" + GameManager.ins.p2score;
                        string prefixMin2 = Mathf.Floor(GameManager.ins.speed2 / 60).ToString("00");
                        string postfixSec2 = Mathf.Floor(GameManager.ins.speed2 % 60).ToString("00");
                        numbers[1].text = "" + prefixMin2 + " : " + postfixSec2;
                        numbers[2].text = "" + GameManager.ins.bestStreak2;
                        break;
                }
                // Factor 5 settles the arms faster than the panels: the won arm comes down from y
                // 10 to 2.48 and the lost arm rises from -7 to -2.46.
                WonArm.transform.localPosition = Vector3.Lerp(WonArm.transform.localPosition, new Vector3(-.5f, 2.48f, -1), Time.deltaTime * 5f);
                LostArm.transform.localPosition = Vector3.Lerp(LostArm.transform.localPosition, new Vector3(1.86f, -2.46f, -1), Time.deltaTime * 5f);
            }
        }
	}
}
