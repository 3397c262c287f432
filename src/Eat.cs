/*
 * At start, drops the object onto the surface straight below it. It then destroys the object once
 * the player is farther away than both distance limits.
 */
using UnityEngine;

public class Eat : MonoBehaviour {
	
	public float maxRenderingDistance = 60.0f;
	public float destroyDistance = 100.0f;
	private Transform playerTransform;

	void Start(){
		playerTransform = GameObject.FindWithTag("Player").transform;
		
		RaycastHit hit;
		// The ray starts at the pivot, so subtracting the hit distance puts the pivot on the
		// surface.
		if (Physics.Raycast(transform.position, -Vector3.up, out hit))
		   transform.position -= new Vector3(0, hit.distance, 0);

	}

	void Update(){
		float distance = Vector3.Distance(playerTransform.position, transform.position);
		if ((distance > maxRenderingDistance) && (distance > destroyDistance))
			Destroy(gameObject);
	}
}
