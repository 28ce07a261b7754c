using UnityEngine;

public class PlayerHealthScript : MonoBehaviour {

	public Transform[] playerhealth;
	float playerHealthCounter;
	int i = 10;
	/// <summary>
	/// Each hit hides one bar, counting down from index 10, so playerhealth needs at least 11
	/// entries. The hit made when i is 0 also ends the game, and later calls only lower i.
	/// </summary>
	public void HealthReduce(){
		if(i == 0){
			//Object game lost here
			GameObject.FindGameObjectWithTag("UiCamera").SendMessage("GameOvers",2);
		}
		if( i>=0)playerhealth[i].gameObject.SetActive(false);
		Debug.Log(i);
		i--;
	}
}
