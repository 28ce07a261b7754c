/*
 * Drives the level picker: it reads the "levels" unlock count (at least 1), shows lock overlays on
 * each level past it, and, when an unlocked picture is clicked, records the choice and rotates
 * this object. The ok button then loads build index selectedLevel + 3, and the back button returns
 * to scene 1 after half a second.
 */
using UnityEngine;
using System.Collections;

public class LevelSelectionSceneScript : MonoBehaviour {
	int totalLevels = 20; //TOtal no. of levels of game
	public AudioClip sound_touch;
	private RaycastHit hit;
	
	public GameObject[] LevelPictures;
	public GameObject levelLockedDialogue;
	public GameObject[] Locks;
	public GameObject Backbutton;
	public GameObject loading;
	int unlockedLevels, selectedLevel;
	
	private bool IsShowLevelLockDialogue;
	/// <summary>
	/// Kills needed per level, the same thresholds GamePlayScript uses, shown for the chosen level.
	/// </summary>
	private int[] totalKills;
	public GameObject ok;
	public TextMesh Kills;
	void Start () 
	{
		totalKills = new int[] {3,4,5,5};
		
		if(Application.platform == RuntimePlatform.Android){
			LeadBoltWrapper.LoadAlert();
		}
		
		// A missing or zero key starts the player with one level unlocked.
		if(PlayerPrefs.GetInt("levels",0)==0){
			PlayerPrefs.SetInt("levels",1);
		}
	
		unlockedLevels = PlayerPrefs.GetInt("levels");
		Debug.Log(unlockedLevels);
		LevelLockDisplay(unlockedLevels);
	}
	
	void Update () 
	{
		
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		if(Input.GetMouseButtonDown(0) && Physics.Raycast(ray,out hit))
		{
			for(int i = 0; i < LevelPictures.Length; i++)
			{
				if(hit.collider.gameObject == LevelPictures[i].gameObject && !IsShowLevelLockDialogue)
				{
					CheckLevelLocked(i);
				}
			}
			
			if(hit.collider.gameObject == Backbutton){
				audio.PlayOneShot(sound_touch);
				StartCoroutine(WaitForLevel());
			}
			
			if(hit.collider.gameObject == ok){
				audio.PlayOneShot(sound_touch);
				loading.SetActive(true);
				// selectedLevel is 0 until a level is picked, so ok alone loads scene 3.
				Application.LoadLevel(selectedLevel+3);
			}
			
		}
	}
	//----------------play sound---------	
	public void sound_click(){
		audio.PlayOneShot(sound_touch);
	}
	//-------------check level is locked or open----------
	public void CheckLevelLocked(int levelIndex)
	{
		Debug.Log(unlockedLevels);
		audio.PlayOneShot(sound_touch);
		// levelIndex is a zero-based picture index and unlockedLevels is a count, so index 1
		// needs levels of 2 or more.
		if(levelIndex < unlockedLevels)
		{
				// Stores the scene index (picture 0 maps to scene 3) under "level", a different
				// key from the "levels" unlock count.
				PlayerPrefs.SetInt("level",levelIndex+3);
				PlayerPrefs.Save();
				selectedLevel = levelIndex;
				// totalKills has four entries, one for each gameplay scene.
				Kills.text = totalKills[levelIndex].ToString();
				// Rotates this object linearly to a fixed Y angle over 0.5 seconds.
				iTween.RotateTo(gameObject,iTween.Hash("rotation",new Vector3(0,93.58148f,0),"easetype",iTween.EaseType.linear,"time",0.5f));
		}else{
			Debug.Log(levelIndex);
		}
	}
	//----------Lock the levels here---------
	public void LevelLockDisplay(int unlocked)
	{
		// Locks share the pictures' indexing: with unlocked = 2, locks from index 2 onward are
		// shown and locks 0 and 1 are left as set in the scene.
		for(int i = unlocked; i < Locks.Length; i++)
		{
			Locks[i].SetActive(true);
		}
	}
	
	/// <summary>
	/// Waits half a second after the click sound starts, then loads scene 1.
	/// </summary>
	IEnumerator WaitForLevel(){
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel(1);
	}
	void OnApplicationQuit()
	{
		FlurryAgent.Instance.logEvent("End Of Session");
		FlurryAgent.Instance.onEndSession();
	}
}
