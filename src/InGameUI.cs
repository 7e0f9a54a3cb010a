/*
 * Shows per-mode score texts read from GameManager and toggles a pause panel that freezes the game
 * through Time.timeScale.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameUI : MonoBehaviour {

	public Image item1, item2, weapon;

	public GameObject pausePanel;

	public Text minionScore, tortugaScore, houdiniScore, dueloScore, bombaScore, mainScore, resultsScore;

	bool isGamePause;

	// Use this for initialization
	void Start () {
		isGamePause = false;
	}

	public void UpdateScore(){
		mainScore.text = "Score: " + GameManager.Instance.GetScore ();
		minionScore.text = "Minions: " + GameManager.Instance.GetMinionScore();
		tortugaScore.text = "Tortuga: " + GameManager.Instance.GetTortugaScore();
		houdiniScore.text = "Houdini: " + GameManager.Instance.GetHoudiniScore();
		dueloScore.text = "Duelo: " + GameManager.Instance.GetDueloScore();
		bombaScore.text = "Bomba: " + GameManager.Instance.GetBombasScore();
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void PauseGameButton(){
		if (!isGamePause) {
			pausePanel.SetActive (true);
			// A timescale of 0 halts scaled time, so physics and Invoke stop until the next press
			// restores 1.
			Time.timeScale = 0;
		} else {
			pausePanel.SetActive (false);
			Time.timeScale = 1.0f;
		}
		// Flipped after the branch, so the first press pauses.
		isGamePause = !isGamePause;
	}

}
