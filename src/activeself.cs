using UnityEngine;
using System.Collections;

public class activeself : MonoBehaviour {


	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
		// Starts a new coroutine every frame. The first one to finish disables the object after 2
		// s, which stops the rest.
		StartCoroutine(Inactive());
	}

	IEnumerator Inactive()
	{
		yield return new WaitForSeconds(2.0f);
		transform.gameObject.SetActive(false);
	}
}
