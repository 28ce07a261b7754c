using UnityEngine;

public class PlayerHealthScript : MonoBehaviour {

	public Transform[] playerhealth;
	float playerHealthCounter;
	int healthIndex = 10;
	/// <summary>
	/// Each hit hides one bar, counting down from index 10, so playerhealth needs at least 11
	/// entries. The hit made when healthIndex is 0 also ends the game, and later calls only
	/// lower healthIndex.
	/// </summary>
	public void HealthReduce(){
		if(healthIndex == 0){
			//Object game lost here
			GameObject.FindGameObjectWithTag("UiCamera").SendMessage("GameOvers",2);
		}
		if( healthIndex>=0)playerhealth[healthIndex].gameObject.SetActive(false);
		Debug.Log(healthIndex);
		healthIndex--;
	}
}
