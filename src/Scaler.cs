/*
 * Starts an endless iTween ping-pong between the current scale and 1.6 × 1.6 (z 0), 0.5 s per leg.
 */
using UnityEngine;

public class Scaler : MonoBehaviour {
	
	
	void Start () {
	iTween.ScaleTo(transform.gameObject,iTween.Hash("scale",new Vector3(1.6f,1.6f,0.0f),"looptype",iTween.LoopType.pingPong,"time",0.5f));	
	}
	
	
	void Update () {
	}
}
