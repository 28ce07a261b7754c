/*
 * Stretches the x scale and x position once at Start by 0.6 × width/height: on 800×480 the factor
 * is 1.0 and nothing changes, while on 1280×720 it is about 1.067.
 */
using UnityEngine;

public class MultiResGameObject : MonoBehaviour {
	 public bool MultiresPosition = true;
	 public bool MultiresScale = true;
	 void Start () {
		float Width = Screen.width;
		float Height = Screen.height;
		float WidthFactor = transform.localScale.x;
		 
		 float relativeScale = (WidthFactor * 480.0f / 800.0f) * (Width / Height);
		 
		 if(MultiresScale)
		 {
		 	transform.localScale = new Vector3 (relativeScale, transform.localScale.y, transform.localScale.z);
		 }
		 
		 if(MultiresPosition)
		 {
		 	float pos = (transform.localPosition.x * 480.0f / 800.0f) * (Width / Height);
		 	transform.localPosition = new Vector3 (pos, transform.localPosition.y, transform.localPosition.z);
		 }

	}
}
