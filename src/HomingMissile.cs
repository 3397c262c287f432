/*
 * Flies the object forward at constant speed and turns it toward the Player-tagged object by no
 * more than turnSpeed degrees per second. It explodes when explosionTime runs out, or when the
 * target is nearer than one frame of travel. Exploding spawns the effect, removes the missile,
 * lowers the shared CarSS.Health and plays a sound from a temporary audio object.
 */
using UnityEngine;

public class HomingMissile : MonoBehaviour
{
	public float speed = 10.0f;
	public float turnSpeed = 100.0f;
	public float explosionTime = 5.0f; // если не врежется во что попало
	public Transform target;
    public GameObject explosionPrefab;
	public AudioClip aExplode;

	private Transform _thisTransform;

	void Awake()
	{
		_thisTransform = transform;
		// This replaces any target assigned in the Inspector.
		target = GameObject.FindWithTag("Player").transform;
	}

	void Update()
	{
		explosionTime -= Time.deltaTime;
		if (explosionTime <= 0f)
		{
			Explode();
			return;
		}

		Vector3 moveVect = _thisTransform.forward * speed * Time.deltaTime;

		if (target != null)
		{
			Vector3 targetDir = target.position - _thisTransform.position;
			// In degrees, like Vector3.Angle. At 100 per second and 0.02
			// s per frame, the missile turns 2 degrees.
			float maxDegreesDelta = turnSpeed * Time.deltaTime;
			float angle = Vector3.Angle(_thisTransform.forward, targetDir);

			if (angle <= maxDegreesDelta) _thisTransform.forward = targetDir.normalized;
			else _thisTransform.forward = Vector3.Slerp(_thisTransform.forward, targetDir.normalized, maxDegreesDelta / angle);

			float distanceToTarget = targetDir.magnitude;

			// At speed 10 and 0.02 s per frame the missile travels 0.2 units, so a target 0.15
			// away explodes it instead of being passed.
			if (distanceToTarget < moveVect.magnitude)
			{
				Explode();

				return;
			}
		}

		_thisTransform.position += moveVect;
	}

	AudioSource PlayAudioClip(AudioClip clip, Vector3 position, float volume)
	{
		var go = new GameObject("One shot audio");
		go.transform.position = position;
		var source = go.AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = volume;
		source.rolloffMode = AudioRolloffMode.Linear;
		source.Play();
		Destroy(go, clip.length);

		return source;
	}

	public void Explode()
	{
		if (explosionPrefab != null) Instantiate(explosionPrefab, _thisTransform.position, _thisTransform.rotation);
		Destroy(gameObject);
		// This applies on every explosion, including a timeout far from the player.
		CarSS.Health -= 0.03f;
		PlayAudioClip(aExplode, _thisTransform.position, 1f);
	}
}
