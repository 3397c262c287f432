/*
 * Steers a walker toward the object named "building-scyscrapers_47", and while it is inside a
 * trigger named "Main Trigger", makes it move aside from the player instead. On each physics step
 * it measures how far two points, 2 units to the player's left and right, are from the building.
 * It then turns according to the current mode and sets the rigidbody velocity along its forward
 * direction at 5 units per second. The trigger callbacks switch walkToBuilding using the distances
 * from the latest step, and touching the building destroys the walker.
 */
using UnityEngine;

public class Peapleout : MonoBehaviour
{
    public float reloadTime = 1f;
    public float destroyDistance = 100f;
    public float distanceMoving = 1f;
    public float turnSpeed = 90f;

    private float velocity ;
    private Transform thisTransform;
    private GameObject target;
    private GameObject miss;
    private Vector3 PointMiss;
    private Transform player;
    private bool walkToBuilding;
    private float distL;
    private float distR;

    public void Start()
    {
        // Both lookups need the exact object names in the scene.
        target = GameObject.Find("building-scyscrapers_47");
        player = GameObject.Find("Player").transform;
        velocity = 5f;
        thisTransform = transform;
        walkToBuilding = true;
    }

    void FixedUpdate()
    {
        // A smaller distL means the building lies on the player's left side; with the building to
        // the player's right, distR is the smaller one.
        distL = Vector3.Distance(player.position - player.right * 2, target.transform.position);
        distR = Vector3.Distance(player.position + player.right * 2, target.transform.position);
        if (walkToBuilding)
        {
            RotateToBuilding();
        } 
        else RotateoutPlayer();
        rigidbody.velocity = thisTransform.forward * velocity;
    }

    void EnemyDestroy()
    {
        Destroy(gameObject);
    }

    void RotateoutPlayer()
    {
            Vector3 targetVect = (target.transform.position - player.position).normalized;
            // Above 90 degrees, the building is behind the player rather than ahead.
            float angle1 = Vector3.Angle(targetVect, player.forward);
            float maxAngleDelta = turnSpeed * Time.deltaTime;
            if (distL < distR)
            {
                // An object named "peapleR" takes the player's right as its heading, or the
                // player's backward direction when the building is behind; other objects head for
                // the building.
                if (gameObject.name == "peapleR")
                {
                    // The Slerp fraction below comes from the angle to the chosen heading.
                    float angle = Vector3.Angle(thisTransform.forward, player.right);
                    Quaternion targetRotation = Quaternion.LookRotation(player.right);
                    if (angle1 > 90)
                    {
                        angle = Vector3.Angle(thisTransform.forward, player.forward * -1);
                        targetRotation = Quaternion.LookRotation(player.forward * -1);
                    }
                    // As in RotateToBuilding, only the vertical-axis part of the rotation is kept.
                    targetRotation.x = 0;
                    targetRotation.z = 0;

                    if (maxAngleDelta < angle)
                    {
                        // реальный поворот
                        thisTransform.rotation = Quaternion.Slerp(thisTransform.rotation, targetRotation, maxAngleDelta / angle);
                    }
                }
                else
                {
                    targetVect = (target.transform.position - thisTransform.position).normalized;
                    float angle = Vector3.Angle(thisTransform.forward, targetVect);

                    Quaternion targetRotation = Quaternion.LookRotation(target.transform.position - thisTransform.position);
                    targetRotation.x = 0;
                    targetRotation.z = 0;

                    if (maxAngleDelta < angle)
                    {
                        // реальный поворот
                        thisTransform.rotation = Quaternion.Slerp(thisTransform.rotation, targetRotation, maxAngleDelta / angle);
                    }
                }
            }
            else
            {
                // This mirrors the branch above: "peapleL" takes the player's forward, or the
                // player's left when the building is behind.
                if (gameObject.name == "peapleL")
                {
                    float angle = Vector3.Angle(thisTransform.forward, player.forward);
                    Quaternion targetRotation = Quaternion.LookRotation(player.forward);
                    if (angle1 > 90)
                    {
                        angle = Vector3.Angle(thisTransform.forward, player.right * -1);
                        targetRotation = Quaternion.LookRotation(player.right * -1);
                    }
                    targetRotation.x = 0;
                    targetRotation.z = 0;

                    if (maxAngleDelta < angle)
                    {
                        // реальный поворот
                        thisTransform.rotation = Quaternion.Slerp(thisTransform.rotation, targetRotation, maxAngleDelta / angle);
                    }
                }
                else
                {
                    targetVect = (target.transform.position - thisTransform.position).normalized;
                    float angle = Vector3.Angle(thisTransform.forward, targetVect);

                    // The normalized vector gives the same look direction as the raw difference
                    // used in the other branch.
                    Quaternion targetRotation = Quaternion.LookRotation(targetVect);
                    targetRotation.x = 0;
                    targetRotation.z = 0;

                    if (maxAngleDelta < angle)
                    {
                        // реальный поворот
                        thisTransform.rotation = Quaternion.Slerp(thisTransform.rotation, targetRotation, maxAngleDelta / angle);
                    }
                }
            }
    }

    void RotateToBuilding()
    {
            Vector3 targetVect = (target.transform.position - thisTransform.position).normalized;
            float angle = Vector3.Angle(thisTransform.forward, targetVect);
            float maxAngleDelta = turnSpeed * Time.deltaTime;

            Quaternion targetRotation = Quaternion.LookRotation(target.transform.position - thisTransform.position);
            targetRotation.x = 0;
            targetRotation.z = 0;

            // At 90 degrees per second and a 0.02 s step, the turn limit is 1.8 degrees, so a 45
            // degree gap gives a Slerp fraction of 0.04. When the gap fits within one step, no
            // turn happens.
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
        // The 0.2 margin keeps the walker heading for the building when the player faces it almost
        // squarely; for example, distL 10.1 and distR 10.0 differ by only 0.1.
        if ((other.collider.name == "Main Trigger") && (Mathf.Abs(distL - distR) > 0.2))
        { 
            walkToBuilding = false;
        }
    }

    void OnTriggerExit(Collider other)
    {
        // Leaving always resumes the walk to the building.
        if (other.collider.name == "Main Trigger") walkToBuilding = true;
    }

    void OnTriggerStay(Collider other)
    {
        // This is rechecked on every step while inside, so the switch still happens once the
        // difference grows past 0.2.
        if ((other.collider.name == "Main Trigger") && (Mathf.Abs(distL - distR) > 0.2)) walkToBuilding = false;
    }

    void OnCollisionEnter(Collision collision)
    {
        // The match is by object name, the same name looked up in Start.
        if (collision.collider.name == "building-scyscrapers_47") EnemyDestroy();
    }
}
