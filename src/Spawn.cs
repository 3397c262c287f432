/*
 * Once per second, while fewer objects tagged Enemy exist than botsNumber, this picks spawn points
 * whose distance from the player lies strictly between minDistance and maxDistance. It creates
 * createPerSecond zombies there and, on a coin flip, one food object. Each spawned object is a
 * root prefab with a randomly chosen visual prefab parented to it. Zombies are then given their
 * spawn area and wander radius through Zombie.Init. If no spawn point is in range that second,
 * nothing is created.
 */
using UnityEngine;
using System.Collections;

public class Spawn : MonoBehaviour {
	
	public int botsNumber;
	public float minDistance;
	public float maxDistance;
	public int createPerSecond;
	public Transform zombiePrefab;
	public Transform eatPrefab;
	public Transform[] eatPrefabs;
	public AnimationClip[] eatAnimationClips;
	public Transform[] zombiePrefabs;
	public GameObject[] spawnPoints;
	/// <summary>
	/// Compacted list of in-range spawn points. Only the first j slots are filled on each pass, and
	/// the rest stay null.
	/// </summary>
	private GameObject[] spawnPointsDistance;
	private GameObject[] bots;
	private Transform playerTransform;
	
	/// <summary>
	/// Requires an object tagged Player to exist; spawn points are collected once, so points added
	/// later are never used.
	/// </summary>
	void Awake(){
		spawnPoints = GameObject.FindGameObjectsWithTag("Spawnpoint");
			
		playerTransform = GameObject.FindWithTag("Player").transform;
		
		
		
	}

	void Start(){
		StartCoroutine(Do());
	}
	
	private IEnumerator Do(){
		while (true)  {
			bots = GameObject.FindGameObjectsWithTag("Enemy");
			if (bots.Length < botsNumber){
		
				spawnPointsDistance = new GameObject[spawnPoints.Length];
				// j counts the points that pass the distance filter and doubles as the next free
				// slot.
				int i,j = 0;
				
				for (i = 0; i < spawnPoints.Length; i++){
					float distance = Vector3.Distance(playerTransform.position, spawnPoints[i].transform.position);
					if ((distance > minDistance) && (distance < maxDistance)){
						spawnPointsDistance[j] = spawnPoints[i];
						j++;
					}
				}
			
				if ((bots.Length < botsNumber) && (j > 0)){	
					for (i = 0; i < createPerSecond; i++){
		
						// The integer form of Random.Range excludes the upper bound, so only the
						// filled slots 0 to j-1 are picked.
						Transform spawnPoint = spawnPointsDistance[Random.Range(0, j)].transform;
						
						Transform newZombie = Instantiate(zombiePrefab, NewPosition(spawnPoint), spawnPoint.rotation) as Transform;
						Transform newZombieAnimation = Instantiate(zombiePrefabs[Random.Range(0, zombiePrefabs.Length)]) as Transform;
						newZombieAnimation.parent = newZombie;
						// Sets the visual child one unit below the root's pivot.
						newZombieAnimation.localPosition = new Vector3(0, -1, 0);
						newZombieAnimation.localRotation = Quaternion.identity;	
						// The spawn point's z scale becomes the zombie's wander radius.
						newZombie.gameObject.GetComponent<Zombie>().Init(spawnPoint, spawnPoint.localScale.z);
					}
					// Random.Range(0, 2) returns 0 or 1, so food appears on about half of the
					// spawning seconds.
					if(Random.Range(0, 2) == 0){
						Transform spawnPoint = spawnPointsDistance[Random.Range(0, j)].transform;
						float newAngle = Random.Range(0.0f, 360.0f);
						Transform newEat = Instantiate(eatPrefab, NewPosition(spawnPoint), Quaternion.Euler(0, newAngle, 0)) as Transform;
						Transform newEatAnimation = Instantiate(eatPrefabs[Random.Range(0, eatPrefabs.Length)]) as Transform;
						newEatAnimation.parent = newEat;
						newEatAnimation.localPosition = Vector3.zero;
						newEatAnimation.localRotation = Quaternion.identity;
						// Assigns a random clip and crossfades to it by name, so each food object
						// can show a different animation.
						newEatAnimation.animation.clip = eatAnimationClips[Random.Range(0, eatAnimationClips.Length)];
						newEatAnimation.GetComponentInChildren<Animation>().CrossFade(newEatAnimation.animation.clip.name);
					}
				}
				
			}

			yield return new WaitForSeconds(1.0f);
		}
    }

	/// <summary>
	/// Picks a point uniformly within the spawn point's x/z footprint, using its scale as width and
	/// depth centred on its position, and keeps its height. For example, x position 10 with x scale
	/// 4 gives x between 8 and 12.
	/// </summary>
	Vector3 NewPosition(Transform spawnPoint){
		return new Vector3(Random.Range(spawnPoint.position.x - (spawnPoint.localScale.x / 2), spawnPoint.position.x + (spawnPoint.localScale.x / 2)), spawnPoint.position.y, Random.Range(spawnPoint.position.z - (spawnPoint.localScale.z / 2), spawnPoint.position.z + (spawnPoint.localScale.z / 2)));
	}
}
