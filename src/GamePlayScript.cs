/*
 * Runs one gameplay scene: it starts a per-level countdown Timer, turns left clicks on UI
 * colliders into pause, resume, restart, next-level and main-menu actions, and watches the kill
 * count in PlayerPrefs to declare the level won. Other scripts share state with it through the
 * static IsGamePaused, IsgameOver and leveltime fields and the "CurrentScore", "TotalKills" and
 * "time" preference keys. Timer and PlayerHealthScript report losses by sending GameOvers to the
 * object tagged UiCamera, which reaches this component only when it is attached to that object. A
 * win raises the stored "levels" unlock count that the level selection screen reads.
 */
using UnityEngine;
using ChartboostSDK;

public class GamePlayScript : MonoBehaviour {
	
	
	private GameObject timer;
	private Timer levelTimer;

	public Camera  uiCamera;
	RaycastHit hit;
	public GameObject pausebutton;
	public static bool IsGamePaused;

	public static bool IsgameOver;

	//pause dialog
	public GameObject PauseDialogue;
	public AudioClip Click;

	/// <summary>
	/// The value picks the win rule in Update's switch, where the kill thresholds are 3, 4, 5 and
	/// 5.
	/// </summary>
	public enum Levels{
		Level1 = 0,
		Level2 = 1,
		Level3 = 2,
		Level4 = 3
	}

	public Levels level;
	int Score;
	public GameObject gameOverdailogues;
	/// <summary>
	/// Seconds allowed per level, indexed by build index minus 3, so the four gameplay scenes are
	/// build indices 3 to 6; Timer reads this array too.
	/// </summary>
	public static int[] leveltime;

	// game play buttons
	public GameObject restartGameplay;
	public GameObject mainMenuGameplay;
	public GameObject nextgameplay;
	// pause dialogue  button
	public GameObject Restartpause;
	public GameObject mainMenupause;
	public GameObject  resumepause;
	public Sprite Gameover, Timesup;
	public TextMesh ScoreShow,TimeShow;
	int kills;
	/// <summary>
	/// Set when a win is shown and cleared only after an interstitial is requested on Android, so
	/// on other platforms it stays true.
	/// </summary>
	bool showads;
	public virtual void Start()
	{
		// Resetting the key at scene start makes every attempt, including a restart, count kills
		// from zero.
		PlayerPrefs.SetInt("TotalKills",0);
		leveltime = new int[]{100,150,200,250};
		IsgameOver = false;
		IsGamePaused = false;

		// The timer lives on its own new GameObject rather than on this one.
		timer = new GameObject("timerForgame");

		levelTimer = timer.AddComponent<Timer> ();
		// For build index 4 this is leveltime[1] = 150 seconds; a scene index outside 3 to 6 falls
		// outside the array.
		levelTimer.SetTimeDuration(leveltime[Application.loadedLevel - 3]);
		levelTimer.Start();
	}

	//when pause button pressed
	void Update(){

		// Both values are re-read every frame because other scripts write them to PlayerPrefs.
		Score = PlayerPrefs.GetInt("CurrentScore");
		kills = PlayerPrefs.GetInt("TotalKills");
		Ray ray = uiCamera.ScreenPointToRay(Input.mousePosition);


		// Only the first collider on the ray is tested, and each button check below compares
		// against it independently.
		if(Input.GetMouseButtonDown(0)&& Physics.Raycast(ray,out hit)){

			if(hit.collider.gameObject == pausebutton){

					// Pausing is ignored once the level has ended.
					if(!IsgameOver){
							audio.PlayOneShot(Click);
							if(Application.platform == RuntimePlatform.Android){
									AdMob.showInterstitial();
									Debug.Log("Charboost Called");
							}
							PauseDialogue.SetActive(true);
							IsGamePaused = true;
							levelTimer.pause();
					}
			}

			if(hit.collider.gameObject == nextgameplay){
				audio.PlayOneShot(Click);
				NextLevel();
			}

			if(hit.collider.gameObject == restartGameplay){
				audio.PlayOneShot(Click);
				RestartGame();
			}
			if(hit.collider.gameObject == Restartpause){
				audio.PlayOneShot(Click);
				RestartGame();
			}

			if(hit.collider.gameObject == mainMenupause){
				audio.PlayOneShot(Click);
				MainMenuReturn();
			}
			if(hit.collider.gameObject == mainMenuGameplay){
				audio.PlayOneShot(Click);
				MainMenuReturn();
			}
			if(hit.collider.gameObject == resumepause){
				audio.PlayOneShot(Click);
				ResumeGame();
			}
		}

		// The inspector-set level field, not the scene index, chooses the kill threshold; the
		// first frame with enough kills sets IsgameOver, so each win block runs once.
		switch(level){
		case Levels.Level1:
			if(kills>=3 && !IsgameOver){
				IsgameOver=true;
				gameOverdailogues.SetActive(true);
				TimeShow.text = PlayerPrefs.GetInt("time").ToString();
				showads = true;
				TimeShow.gameObject.SetActive(true);
				ScoreShow.text = kills.ToString(); 
			 	ScoreShow.gameObject.SetActive(true);
				restartGameplay.SetActive(true);
				nextgameplay.SetActive(true);
				mainMenuGameplay.SetActive(true);
				// The unlock count grows only when this scene is the furthest reached: in scene 4
				// with "levels" = 2, 2 <= 2 holds and it becomes 3, while replaying scene 3 (2 <=
				// 1) leaves it unchanged.
				if(PlayerPrefs.GetInt("levels") <= (Application.loadedLevel-2)){
					PlayerPrefs.SetInt("levels",PlayerPrefs.GetInt("levels")+1);
				}
			}
			break;
		case Levels.Level2:
			if(kills>=4 && !IsgameOver){
				IsgameOver=true;
				gameOverdailogues.SetActive(true);
				TimeShow.text = PlayerPrefs.GetInt("time").ToString();
				showads = true;
				TimeShow.gameObject.SetActive(true);
				ScoreShow.text = kills.ToString();
				ScoreShow.gameObject.SetActive(true);
				restartGameplay.SetActive(true);
				nextgameplay.SetActive(true);
				mainMenuGameplay.SetActive(true);
				if(PlayerPrefs.GetInt("levels") <= (Application.loadedLevel-2)){
					PlayerPrefs.SetInt("levels",PlayerPrefs.GetInt("levels")+1);
				}
			}
			break;
		case Levels.Level3:
			if(kills>=5 &&!IsgameOver){
				IsgameOver=true;
				gameOverdailogues.SetActive(true);
				TimeShow.text = PlayerPrefs.GetInt("time").ToString();
				showads = true;
				TimeShow.gameObject.SetActive(true);
				ScoreShow.text = kills.ToString();
				ScoreShow.gameObject.SetActive(true);
				restartGameplay.SetActive(true);
				nextgameplay.SetActive(true);
				mainMenuGameplay.SetActive(true);
				if(PlayerPrefs.GetInt("levels") <= (Application.loadedLevel-2)){ 
					PlayerPrefs.SetInt("levels",PlayerPrefs.GetInt("levels")+1);
				}
			}
			break;
		case Levels.Level4:
			if(kills>=5 &&!IsgameOver){
				IsgameOver=true;
				gameOverdailogues.SetActive(true);
				showads=true;
				mainMenuGameplay.SetActive(true);
				// Scenes below 6 offer Next; in scene 6 the Restart button takes the Next button's
				// position instead.
				if(Application.loadedLevel < 6){
					nextgameplay.SetActive(true);
				}else{
					restartGameplay.SetActive(true);
					restartGameplay.transform.localPosition = nextgameplay.transform.localPosition;
				}
					TimeShow.text = PlayerPrefs.GetInt("time").ToString();
					TimeShow.gameObject.SetActive(true);
					ScoreShow.text = kills.ToString();
					ScoreShow.gameObject.SetActive(true);

				if(PlayerPrefs.GetInt("levels") <= (Application.loadedLevel-2)){
					PlayerPrefs.SetInt("levels",PlayerPrefs.GetInt("levels")+1);
				}
			}
			break;
		default:break;
		}

		if(showads)
		{
			if(Application.platform == RuntimePlatform.Android){
				CBExternal.showInterstitial (CBLocation.Default);	
				showads =false;
			}
		}
	}
	//Timer
	Timer gametime(int t){
		GameObject displaytime = (GameObject)Instantiate(timer, Vector3.zero, Quaternion.identity);
		displaytime.SetActive(true);	
		Timer count = displaytime.GetComponent<Timer>();
		count.SetTimeDuration(t);
		return count;
	}
	//when lose the game
	public void GameOvers(int id){
		if(id == 1){
			//timerup
			gameOverdailogues.SetActive(true);
			gameOverdailogues.GetComponent<SpriteRenderer>().sprite = Timesup;
			TimeShow.text = PlayerPrefs.GetInt("time").ToString();
			ScoreShow.text = kills.ToString();
			ScoreShow.gameObject.SetActive(true);
			TimeShow.gameObject.SetActive(true);

			restartGameplay.SetActive(true);
			mainMenuGameplay.SetActive(true);
			restartGameplay.transform.localPosition = nextgameplay.transform.localPosition;
			IsgameOver=true;
		}else if(id == 2){
			//gameover
			gameOverdailogues.SetActive(true);
			gameOverdailogues.GetComponent<SpriteRenderer>().sprite = Gameover;
			TimeShow.text = PlayerPrefs.GetInt("time").ToString();
			ScoreShow.text = kills.ToString();
			ScoreShow.gameObject.SetActive(true);
			TimeShow.gameObject.SetActive(true);
			restartGameplay.SetActive(true);
			mainMenuGameplay.SetActive(true);
			IsgameOver=true;
			restartGameplay.transform.localPosition = nextgameplay.transform.localPosition;
		}

	}
	/// <summary>
	/// Resuming hands the Timer the paused span, so elapsed time leaves it out.
	/// </summary>
	void ResumeGame(){
		levelTimer.resume();
		PauseDialogue.SetActive(false);
		IsGamePaused =false;
	}
	/// <summary>
	/// Reloading the current scene runs Start again, which resets kills, the static flags and the
	/// timer.
	/// </summary>
	void RestartGame(){
		Application.LoadLevel(Application.loadedLevel);
	}
	
	/// <summary>
	/// Depends on the gameplay levels being consecutive build indices.
	/// </summary>
	void NextLevel(){
		Application.LoadLevel (Application.loadedLevel + 1);
	}
	/// <summary>
	/// Sets "ad_flag" to 2 before loading scene 0.
	/// </summary>
	void MainMenuReturn(){
		if(PlayerPrefs.GetInt("ad_flag") != 2 ){
			PlayerPrefs.SetInt("ad_flag",2);
		}
		Application.LoadLevel(0);
	}

	/// <summary>
	/// Closes the analytics session when the app quits.
	/// </summary>
	void OnApplicationQuit()
	{
		FlurryAgent.Instance.logEvent("End Of Session");
		FlurryAgent.Instance.onEndSession();
	}
}
