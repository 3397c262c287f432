/*
 * Serializable pair of 2D corners, min and max, both starting at zero.
 */
using UnityEngine;

[System.Serializable]
public class Boundary {
	public Vector2 min = new Vector2();
	public Vector2 max = new Vector2();
	public Boundary (){
		min = Vector2.zero;
		max = Vector2.zero;
	}
}
