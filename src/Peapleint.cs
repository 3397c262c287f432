/*
 * Walks this object toward the Player-tagged object. On each physics step it turns about the
 * vertical axis toward the player, then sets the rigidbody velocity along its forward direction at
 * 3 units per second. Entering a trigger named "Main Trigger" destroys it.
 */
using UnityEngine;

public class Peapleint : MonoBehaviour
{
    public float reloadTime = -1f;
    public float destroyDistance = 100f;
    public float distanceMoving = 1f;
    public float turnSpeed = 90f;

    private float velocity ;
    private Transform thisTransform;
    private Transform playerTransform;
    private GameObject player;
    private GameObject miss;
    private Vector3 PointMiss;
    private GameObject[] Missions;

    public void Start()
    {
        velocity = 3f;
        thisTransform = transform;
        Missions = GameObject.FindGameObjectsWithTag("Mission");
        player = GameObject.FindWithTag("Player");
        playerTransform = player.transform;
    }

    void FixedUpdate()
    {
            RotateToPlayer();
            // Assigning velocity on each step overwrites whatever collisions or gravity added,
            // including the vertical part.
            rigidbody.velocity = thisTransform.forward * velocity;
    }

    void EnemyDestroy()
    {
        Destroy(gameObject);
    }

    void RotateToPlayer()
    {
            Vector3 targetVect = (playerTransform.position - thisTransform.position).normalized;
            float angle = Vector3.Angle(thisTransform.forward, targetVect);
            // This runs from FixedUpdate, so Time.deltaTime is the fixed step: 90 degrees per
            // second at 0.02 s gives 1.8 degrees.
            float maxAngleDelta = turnSpeed * Time.deltaTime;

            Quaternion targetRotation = Quaternion.LookRotation(playerTransform.position - thisTransform.position);
            // Zeroing x and z leaves only the turn about the vertical axis, so the walker does not
            // tilt toward the player's height.
            targetRotation.x = 0;
            targetRotation.z = 0;

            // With a 30 degree gap the Slerp covers 1.8/30 = 0.06 of it; once the gap fits in one
            // step, no turn is applied.
            if (maxAngleDelta < angle)
                {
                    // реальный поворот
                    thisTransform.rotation = Quaternion.Slerp(thisTransform.rotation, targetRotation, maxAngleDelta / angle);
                }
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
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Main Trigger")
        {
            EnemyDestroy();
        }
    }

    void OnTriggerExit(Collider other)
    {
    
    }

    void OnCollisionEnter(Collision collision)
    {
    
    }

}
