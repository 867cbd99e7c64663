/*
 * Shows player id's score as lit tick sprites plus up to two extra signs, reading GameManager's
 * score in the Setup4 and End states and clearing it all in Epilogue.
 */
using UnityEngine;

public class Score1 : MonoBehaviour {
	
	private GameManager GM;
	public int id;
	public int score;
	public SpriteRenderer[] ticks;
	//ticks[0] is 1 point
	// 1-20 OF 1
	
	public GameObject[] decSigns;
	
	void Start () {
	
	}
	
	void Update () {
		if(GameManager.ins.state == GameManager.GameState.Setup4|| GameManager.ins.state == GameManager.GameState.End){
		GM = GameManager.ins;
			switch(id){
			case 1:
				score = GM.p1score;
				break;
			case 2:
				score = GM.p2score;
				break;
			}
				// Score 23 takes the second band, where ticks[2] is lit, the loop lights ticks[0]
				// and ticks[1], and decSigns[0] is shown. Scores of zero or below, or above 60,
				// light nothing. Ticks are only switched on here and only switched off in
				// Epilogue.
				if(score > 0 && score <= 20){
					ticks[score-1].enabled = true;
					for(int i = 0; i < score; i++){
						if(i != 0){
							ticks[i-1].enabled = true;
						}
					}
				} else if(score > 20 && score <= 40){
					ticks[score-21].enabled = true;
					for(int i = 0; i < score-20; i++){
						if(i != 0){
							ticks[i-1].enabled = true;
						}
					}
					decSigns[0].SetActive(true);
				} else if(score > 40 && score <= 60){
					ticks[score-41].enabled = true;
					for(int i = 0; i < score-40; i++){
						if(i != 0){
							ticks[i-1].enabled = true;
						}
					}
					decSigns[0].SetActive(true);
					decSigns[1].SetActive(true);
				}
			
		} else if(GameManager.ins.state == GameManager.GameState.Epilogue){
			for(int i = 0; i < ticks.Length; i++){
				ticks[i].enabled = false;
			}
			decSigns[0].SetActive(false);
			decSigns[1].SetActive(false);
		}
	}
}
