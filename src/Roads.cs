using UnityEngine;

public class Roads : MonoBehaviour {

	public Transform[] roads;


	// Use this for initialization
	void Start () {
		Instantiate(roads[Random.Range(0, roads.Length)]);

	}
}
