/*
 * Declares the nine screen regions a touch can fall in and a struct holding a hit's index,
 * distance and name.
 */
using UnityEngine;

public enum TouchPosition
{
	Top,
	Middle,
	Bottom,
	TopLeft,
	TopRight,
	MiddleLeft,
	MiddleRight,
	BottomLeft,
	BottomRight

}
struct casthit{
	public int index;
	public float distance;
	public string name;
}
