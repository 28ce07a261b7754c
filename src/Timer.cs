/*
 * Measures level time as Time.timeSinceLevelLoad minus start minus the accumulated pause time.
 * While running, Update writes the whole seconds to the "time" preference and to the TextMesh on
 * the object named TimerDisplay. Toggle returns true once elapsed time has grown by timeDelay
 * since its last firing, and Update then sends GameOvers(1) to the UiCamera object. GamePlayScript
 * sets the duration and calls pause and resume.
 */
using UnityEngine;

public class Timer : MonoBehaviour {

	private bool isStarted;
	private bool isPaused;
	/// <summary>
	/// These start at -1 until reset runs in Start.
	/// </summary>
	double start = -1;
	double startTime = -1;
	double seconds = -1;
	double start_paused_seconds = -1;
	double paused_seconds = -1;
	
	private float timeDelay;
	GameObject TimeForDisplay;
	TextMesh TM;

	public void reset() {
		isStarted = false;
		start_paused_seconds = 0;
		paused_seconds = 0;
		isPaused = false;
		start =  Time.timeSinceLevelLoad;
		startTime = 0;
	}

	void Update(){
		// Toggle also refreshes seconds while running, so the display below shows the current
		// value.
		if(Toggle() && !GamePlayScript.IsgameOver){
				PlayerPrefs.SetInt("time",(int)seconds);
				GameObject.FindGameObjectWithTag("UiCamera").SendMessage("GameOvers",1);
		}

		if( !isPaused && !GamePlayScript.IsgameOver){
			int disSeconds = (int)seconds;
			// Shows text such as "42 / 100 Seconds", with the limit read from
			// GamePlayScript.leveltime.
			TM.text = disSeconds.ToString() + " / "+GamePlayScript.leveltime[Application.loadedLevel-3] +" Seconds";
			PlayerPrefs.SetInt("time",(int)seconds);
		}
	}
	public void Start(){	
		TimeForDisplay = GameObject.Find("TimerDisplay");
		TM = TimeForDisplay.GetComponent<TextMesh>();
        // reset clears isStarted, and the lines after it set the clock running again.
        reset();
	    startTime = 0;
		start =  Time.timeSinceLevelLoad;
		isStarted = true;
		isPaused = false;
	}
	
	public void pause() {
		start_paused_seconds = Time.timeSinceLevelLoad;
		isPaused = true;
	}

	public void resume() {
		isPaused = false;
		Debug.Log("Resume Called");
		// Example: paused at 30 s and resumed at 45 s adds 15, so elapsed time carries on from 30.
		paused_seconds += Time.timeSinceLevelLoad - start_paused_seconds;
	}

	public void SetTimeDuration(float t){
		timeDelay = t;
	}
	
	/// <summary>
	/// Increment the specified t.
	/// </summary>
	/// <param name="t">T.</param>
	/// t > 0
	public void Increment(float t) {
        // Moving start later shortens elapsed time, and pushing it past the current time resets
        // the clock.
        start += t;
        if (start > Time.timeSinceLevelLoad) {
            reset();
        }
	}
	
	
	/// <summary>
	/// Decrement the specified t.
	/// </summary>
	/// <param name="t">T.</param>
	/// t > 0
	public void Decrement(float t) {
        start -= t;
        if (start < 0) {
            reset();
        }
	}
	    
	/// <summary>
	/// Gets the elapsed time.
	/// </summary>
	/// <returns>The elapsed time.</returns>
	public  int GetElapsedTime() {
        if (!isPaused) {
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			return (int)seconds; 
		}
		return (int)seconds; 
	}
	
	/// <summary>
	/// Gets the elapsed seconds.
	/// </summary>
	/// <returns>The elapsed seconds.</returns>
	public  float GetElapsedSeconds() {
		if (!isPaused) {
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			return (float)seconds; 
		}
		return (float)seconds; 
	}
	
	/// <summary>
	/// Toggle Method for periodic firing.
	/// </summary>
	public  bool Toggle() {
		if (!isPaused) {
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			// With timeDelay 100 it fires on the first frame where seconds reaches 100, then
			// startTime moves there, so the next firing comes 100 s later.
			if (seconds - startTime >= timeDelay) {
				startTime = seconds;
				return true;
			}
			return false;
		}

		return false;
	}
}
