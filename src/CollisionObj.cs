/*
 * Keeps the rigidbody kinematic and heavy until something hits it with a relative speed above 5.
 * It then hands the body to physics and plays the hit clip from a temporary audio object.
 */
using UnityEngine;

public class CollisionObj : MonoBehaviour {

	public AudioClip ahit;
	
	void Start () {
		rigidbody.isKinematic = true;
		rigidbody.mass = 300;
	}

	AudioSource PlayAudioClip(AudioClip clip, Vector3 position, float volume) {
		var go = new GameObject("One shot audio");
		go.transform.position = position;
		var source = go.AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = volume;
		source.rolloffMode = AudioRolloffMode.Linear;
		source.Play();
		// The holder object is removed once the clip's length has passed.
		Destroy(go, clip.length);
		return source;		
	}
	
	void OnCollisionEnter(Collision collision) {
		if (collision.relativeVelocity.magnitude > 5) {
			rigidbody.isKinematic = false;
			PlayAudioClip(ahit, transform.position, 1);
		}
	}

}
