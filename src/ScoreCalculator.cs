/*
 * Keeps the level score, adding 100 per normal hit and 300 per headshot only while the game is
 * neither paused nor over, and shows it in TM. It writes the score to "CurrentScore" and adds to a
 * running "ScoreCalculate" total. A headshot also floats a label up from its saved start position
 * and hides it when the tween ends.
 */
using UnityEngine;

public class ScoreCalculator : MonoBehaviour {

	public GameObject HeadShotScore;
	Vector3 StartPosition;
	public TextMesh TM;

	int Score;
	// Use this for initialization
	void Start () {
		Score = 0;
		StartPosition = HeadShotScore.transform.localPosition;
		// GetInt gives 0 for a missing key, so any stored value of zero or more, or no key at all,
		// is reset to 0 at scene start.
		if(PlayerPrefs.GetInt("CurrentScore")>=0){
				PlayerPrefs.SetInt("CurrentScore",0);
		}
	}

	public void ScoreCalculate(){

		if(!GamePlayScript.IsGamePaused && !GamePlayScript.IsgameOver){
				Score+=100;
				// "ScoreCalculate" is not reset in this class, so it keeps adding up across
				// levels.
				PlayerPrefs.SetInt("ScoreCalculate",100+PlayerPrefs.GetInt("ScoreCalculate"));
				PlayerPrefs.SetInt("CurrentScore",Score);
				TM.text = Score.ToString();
		}
	}
	public void ScoreCalculateHeadShot(){
		if(!GamePlayScript.IsGamePaused && !GamePlayScript.IsgameOver){
				Score+=300;
				PlayerPrefs.SetInt("ScoreCalculate",300+PlayerPrefs.GetInt("ScoreCalculate"));
				PlayerPrefs.SetInt("CurrentScore",Score);
				TM.text = Score.ToString();
				
				HeadShotScore.transform.localPosition = StartPosition;
				HeadShotScore.SetActive(true);
				// Moves the label to local y 19.25 over 0.7 s, then iTween calls Disappear on this
				// object.
				iTween.MoveTo(HeadShotScore,iTween.Hash("y",19.25125f,"islocal",true,"time",0.7f,"easetype",iTween.EaseType.easeInOutSine,"oncomplete","Disappear","oncompletetarget",transform.gameObject));
		}
	}

	void OnGUI()
	{
	}
	void Disappear(){
		HeadShotScore.SetActive(false);
	}
}
