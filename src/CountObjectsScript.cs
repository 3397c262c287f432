/*
 * Plain integer counter that other scripts read, raise and lower.
 */
using UnityEngine;

public class CountObjectsScript : MonoBehaviour {
	
	int count = 0;

	public int Get(){
		return count;
	}

	public void Inc(){
		count++;
	}

	public void Dec(){
		count--;
	}
}
