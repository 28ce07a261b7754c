/*
 * Types a fixed phrase into a TextMesh one character every 0.1 seconds, then hides the text's
 * object.
 */
using UnityEngine;
using System.Collections;

public class MessageText : MonoBehaviour {

	public TextMesh TM;
	string[] Message;
	int counter;
	void Start () {
		// Each entry is one character longer than the one before it, so showing them in order
		// gives the typing effect.
		Message = new string[]{"R","Re","Res","Resc","Rescu","Rescue","Rescue ","Rescue t","Rescue th","Rescue the","Rescue the ",
		"Rescue the A","Rescue the Ar","Rescue the Are","Rescue the Area","Rescue the Area ",
		"Rescue the Area f","Rescue the Area fr","Rescue the Area fro",
		"Rescue the Area from","Rescue the Area from ","Rescue the Area from Z","Rescue the Area from Zo",
		"Rescue the Area from Zom","Rescue the Area from Zomb","Rescue the Area from Zombi","Rescue the Area from Zombie","Rescue the Area from Zombies"};
		StartCoroutine("WriteText");
	}
	
	void Update ()
	{
	}
	/// <summary>
	/// Each run shows entry counter and starts itself again by name; after the last entry, one more
	/// 0.1 s wait passes before TM is hidden.
	/// </summary>
	IEnumerator WriteText(){
		yield return new WaitForSeconds(0.1f);
		if(counter < Message.Length)
		{
			TM.text = Message[counter];
			counter++;
			StartCoroutine("WriteText");
		}else{
			StopCoroutine("WriteText");
			TM.gameObject.SetActive(false);
		}
		
	}
}
