/*
 * Drives one zombie. Spawn calls Init to set its spawn area and pick a random set of clips, and
 * Start builds a ZombieBrain and a ZombieSpinalCord that share a ZombieAudioPlay. While the zombie
 * is within maxRenderingDistance of the player, FixedUpdate turns distances into brain inputs,
 * steers and moves the rigidbody, updates both state objects and crossfades to the clip mapped
 * from the spinal cord's output. A coroutine waits out each clip, then ends hit reactions,
 * switches to crawling after a fall, starts attacks and eating, and schedules removal after death.
 * Trigger and collision callbacks supply proximity, contact and impact energy, which Hit turns
 * into damage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Zombie : MonoBehaviour {
	
	private Vector3 virtualPurpose = Vector3.zero;
	public GameObject firePrefab;
	public GameObject BloodPrefab;
	public AnimationClip[] arisesAnimation;
	public AnimationClip[] idlesAnimation;
	public AnimationClip[] walksAnimation;
	public AnimationClip[] hitReactionsAnimation;
	public AnimationClip[] attacksAnimation;
	public AnimationClip[] deathsAnimation;	
	public AnimationClip[] rotatesAnimation;
	public AnimationClip[] eatAnimations;
	public AnimationClip[] crawlAnimations;
	public AnimationClip fallAnimation;
	/// <summary>
	/// One clip per spinal-cord output, indexed by the integer value of ZombieSpinalCord.EOutput
	/// and filled in Init. The size must cover every output used as an index.
	/// </summary>
	private AnimationClip[] currentAnimations = new AnimationClip[15];
	public float reloadTime = 1;
	public float minHealth = 50;
	public float maxHealth = 100;
	public float maxRenderingDistance = 60;
	public float destroyDistance = 100;
	public float distanceVisible = 60.0f;
	public float distanceMoving = 1.0f;
	public float turnSpeed = 90;
	public float minHitHealthPlayer = 0.005f;
	public float maxHitHealthPlayer = 0.01f;
	public float minHit = 1.0f;
	public float crawlPartHealth = 3.0f;
	public float deflate = 3.0f;
	/// <summary>
	/// Runs parallel to walksAnimation and holds the distance covered per walk cycle, so speed is
	/// step divided by clip length. The last entry is used for crawling.
	/// </summary>
	public float[] widthSteps;
	/// <summary>
	/// Runs parallel to attacksAnimation and holds the delay from the start of an attack to the
	/// moment damage is checked. The last entry is used for the crawl attack.
	/// </summary>
	public float[] attackPoints;
	public float deviationSpeed = 0.5f;
	public float angleToMove = 45.0f;
	public float bumperHit = 50.0f;
	public float timeDestroy = 5.0f;
	
	private float velocity = 0.0f;
	private static bool dead = false; 
	private Transform thisTransform;
	private Transform playerTransform;
	private Transform eatTransform;
	private Transform spawnTransform;
	private CountObjectsScript eatScript;
	private SkinnedMeshRenderer skinnedMeshRenderer;
	private Animation thisAnimation;
	private float health;
	private float currentMaxHealth;
	private float crawlModeHealth;
	/// <summary>
	/// Converts impact energy into damage: energy 50000 gives a hit of 5.
	/// </summary>
	private float hitConstant = 10000.0f;
	private GameObject player;
	private float energy;
	private float wanderRadius;
	private float attackPoint;
	private string currentAnimationName;
	private bool onBumper;
	private bool eatCounted;
	private ZombieBrain brain;
	private ZombieSpinalCord spinalCord;
	private ZombieAudioPlay audioPlay;
	
	
    /// <summary>
    /// Spawn calls Init right after Instantiate, so Init has already run when Start executes before
    /// the first FixedUpdate.
    /// </summary>
    public void Start() 
	{
		audioPlay = gameObject.GetComponent<ZombieAudioPlay>();
		spinalCord = new ZombieSpinalCord(audioPlay);
		brain = new ZombieBrain(spinalCord, audioPlay);
		currentMaxHealth = health = Random.Range(minHealth, maxHealth);
		// With health 90 and crawlPartHealth 3, the fall is triggered once health drops to 30 or
		// below.
		crawlModeHealth = health / crawlPartHealth;		
		thisTransform = transform;
		player = GameObject.FindWithTag("Player");
		playerTransform = player.transform;
		// Picks the nearest object tagged Eat. If there is none, eatTransform stays null and
		// CheckChange never sets the food inputs.
		GameObject[] eatGameObjects = GameObject.FindGameObjectsWithTag("Eat");
		float minDist = 1000000.0f;
		GameObject resultEat = null;
		foreach (GameObject go in eatGameObjects) {
			float dist = Vector3.Distance(go.transform.position, thisTransform.position);
			if (minDist > dist) {
				minDist = dist;
				resultEat = go;
			}
		}
		if (null != resultEat) {
			eatTransform = resultEat.transform;
			// The food's child named "Eat Trigger" carries the counter shared by every zombie
			// heading for that food.
			eatScript = eatTransform.FindChild("Eat Trigger").GetComponent<CountObjectsScript>();
		}
		thisAnimation = GetComponentInChildren<Animation>();
		if (!thisAnimation)		Debug.Log("The character you would like to control doesn't have animations. Moving her might look weird."); 
			
		skinnedMeshRenderer = GetComponentInChildren<SkinnedMeshRenderer>();
		// Stays hidden until FixedUpdate finds the player within range.
		skinnedMeshRenderer.enabled = false;
		
		StartCoroutine(SpinalCordCoroutine());
	}
	
	
	
	/// <summary>
	/// A single random index picks both the attack clip and its attack point, and another picks
	/// both the walk clip and its step width, keeping the parallel arrays aligned. eatAnimations
	/// needs at least 3 entries and crawlAnimations at least 4.
	/// </summary>
	public void Init(Transform spawnTransform_, float radius){
		
		spawnTransform = spawnTransform_;
		wanderRadius = radius;
		NewVirtualPurpose();
		
		thisAnimation = GetComponentInChildren<Animation>();
		currentAnimations[(int)ZombieSpinalCord.EOutput.IDLE] = idlesAnimation[Random.Range(0, idlesAnimation.Length)];
		int rnd = Random.Range(0, attacksAnimation.Length);
		currentAnimations[(int)ZombieSpinalCord.EOutput.ATTACK] = attacksAnimation[rnd];
		attackPoint = attackPoints[rnd];
		currentAnimations[(int)ZombieSpinalCord.EOutput.HIT_REACTION] = hitReactionsAnimation[Random.Range(0, hitReactionsAnimation.Length)];
		currentAnimations[(int)ZombieSpinalCord.EOutput.DEATH] = deathsAnimation[Random.Range(0, deathsAnimation.Length)];
		currentAnimations[(int)ZombieSpinalCord.EOutput.ROTATE] = rotatesAnimation[Random.Range(0, rotatesAnimation.Length)];
		currentAnimations[(int)ZombieSpinalCord.EOutput.EAT_START] = eatAnimations[0];
		currentAnimations[(int)ZombieSpinalCord.EOutput.EAT_LOOP] = eatAnimations[1];
		currentAnimations[(int)ZombieSpinalCord.EOutput.EAT_END] = eatAnimations[2];
		currentAnimations[(int)ZombieSpinalCord.EOutput.FALL] = fallAnimation;
		currentAnimations[(int)ZombieSpinalCord.EOutput.CRAWL_IDLE] = crawlAnimations[0];
		currentAnimations[(int)ZombieSpinalCord.EOutput.CRAWL_DEATH] = crawlAnimations[1];
		currentAnimations[(int)ZombieSpinalCord.EOutput.CRAWL_MOVE] = crawlAnimations[2];
		currentAnimations[(int)ZombieSpinalCord.EOutput.CRAWL_ATTACK] = crawlAnimations[3];
		currentAnimations[(int)ZombieSpinalCord.EOutput.CRAWL_ROTATE] = crawlAnimations[1];
		rnd = Random.Range(0, walksAnimation.Length);
		currentAnimations[(int)ZombieSpinalCord.EOutput.MOVE] = walksAnimation[rnd];
		// Walking speed matches the clip; for example, a step width of 1.5 over a 1.2 second clip
		// gives 1.25 units per second.
		velocity = widthSteps[rnd] / walksAnimation[rnd].length;

		// Starts on the idle clip until the spinal cord reports another output.
		currentAnimationName = currentAnimations[(int)ZombieSpinalCord.EOutput.IDLE].name;
		
	}
	
	
	
	
	
	static bool IsDead() 
	{      
		return dead;      
	}         
    /// <summary>
    /// Picks a random target inside a square of half-width wanderRadius around the spawn point, at
    /// the spawn point's height. It needs Init to have set spawnTransform.
    /// </summary>
    private void NewVirtualPurpose()
	{
		virtualPurpose = new Vector3(Random.Range(spawnTransform.position.x - wanderRadius, spawnTransform.position.x + wanderRadius), spawnTransform.position.y, Random.Range(spawnTransform.position.z - wanderRadius, spawnTransform.position.z + wanderRadius));
	}
	
	/// <summary>
	/// Locomotion reads the brain output before brain.UpdateReaction runs, so steering uses the
	/// decision from the previous update. Out of range, the zombie is hidden and its rigidbody put
	/// to sleep, and beyond destroyDistance it is removed.
	/// </summary>
	void FixedUpdate()
	{
		float dist = Vector3.Distance(playerTransform.position, thisTransform.position);
		if (dist < maxRenderingDistance) {
			
			skinnedMeshRenderer.enabled = true;
			
			CheckChange(dist);
			
			Locomotion();
			
			brain.UpdateReaction();
			// The clip name changes only when UpdateReaction returns true, but the crossfade is
			// reissued every physics step.
			if (spinalCord.UpdateReaction())
				currentAnimationName = currentAnimations[(int)spinalCord.Output()].name;
			thisAnimation.CrossFade(currentAnimationName);
		}
		else {
			skinnedMeshRenderer.enabled = false;
			rigidbody.Sleep();			

			if (dist > destroyDistance)
				EnemyDestroy();
		}

	}

	/// <summary>
	/// Each input is changed only when its value differs, because every InputChange makes the brain
	/// re-run Reaction, and its final rule rolls a new random wander-or-idle choice. At exactly
	/// distanceVisible, neither branch fires and the previous value stays.
	/// </summary>
	void CheckChange(float distance){
		if (brain.GetInput(ZombieBrain.EInput.DEATH))		return;
		if (eatTransform != null)
		{
			float distanceEat = Vector3.Distance(eatTransform.position, thisTransform.position);
		
			// FREE_EAT is true while the food's counter is zero, meaning no zombie is counted as
			// eating it.
			if ((eatScript.Get() == 0) && !brain.GetInput(ZombieBrain.EInput.FREE_EAT))	
				brain.InputChange(ZombieBrain.EInput.FREE_EAT, true);
		
			if ((eatScript.Get() != 0) && brain.GetInput(ZombieBrain.EInput.FREE_EAT))	
				brain.InputChange(ZombieBrain.EInput.FREE_EAT, false);
		
			if ((distanceEat < distanceVisible) && !brain.GetInput(ZombieBrain.EInput.VISIBLE_EAT))	
				brain.InputChange(ZombieBrain.EInput.VISIBLE_EAT, true);
		
			if ((distanceEat > distanceVisible) && brain.GetInput(ZombieBrain.EInput.VISIBLE_EAT))	
				brain.InputChange(ZombieBrain.EInput.VISIBLE_EAT, false);

		}
		
		if ((distance < distanceVisible) && !brain.GetInput(ZombieBrain.EInput.VISIBLE_PLAYER))
			brain.InputChange(ZombieBrain.EInput.VISIBLE_PLAYER, true); 
		
		if ((distance > distanceVisible) && brain.GetInput(ZombieBrain.EInput.VISIBLE_PLAYER))
			brain.InputChange(ZombieBrain.EInput.VISIBLE_PLAYER, false); 
	}

	/// <summary>
	/// Each wait lasts for the clip of the output current when the wait begins. The checks below
	/// then read the output as it is after the wait.
	/// </summary>
	IEnumerator SpinalCordCoroutine(){

		while (true)
		{
			
			yield return new WaitForSeconds(currentAnimations[(int)spinalCord.Output()].length);
			
			// A hit reaction ends after one clip, unless the zombie is still on the bumper, where
			// it keeps being hit.
			if (spinalCord.Output() == ZombieSpinalCord.EOutput.HIT_REACTION && !onBumper)
				spinalCord.InputChange(ZombieSpinalCord.EInput.HIT, false);
			else if (spinalCord.Output() == ZombieSpinalCord.EOutput.FALL)
			{
				// After the fall clip, both the brain and the spinal cord switch to crawling.
				// Speed and attack point are taken from the last entries of widthSteps and
				// attackPoints.
				brain.InputChange(ZombieBrain.EInput.CRAWL, true);			
				spinalCord.InputChange(ZombieSpinalCord.EInput.CRAWL, true);
				velocity = widthSteps[widthSteps.Length - 1] / crawlAnimations[2].length;
				attackPoint = attackPoints[attackPoints.Length - 1];
			}
			
			
			if (spinalCord.Output() != ZombieSpinalCord.EOutput.DEATH && spinalCord.Output() != ZombieSpinalCord.EOutput.CRAWL_DEATH)
			{
				// While on the bumper, Hit is applied again every clip cycle, reusing the last
				// stored energy plus bumperHit.
				if (onBumper)				Hit();
				
				// Damage is not applied now but after attackPoint seconds, inside PlayerHit.
				if ((spinalCord.Output() == ZombieSpinalCord.EOutput.ATTACK) || (spinalCord.Output() == ZombieSpinalCord.EOutput.CRAWL_ATTACK))
					StartCoroutine(PlayerHit());

				if (spinalCord.Output() == ZombieSpinalCord.EOutput.EAT_START)
				{
					// The counter is raised here and eatCounted remembers it, so OnTriggerExit
					// lowers it only for a zombie that actually counted itself.
					spinalCord.InputChange(ZombieSpinalCord.EInput.EAT_STARTED, true);
					eatScript.Inc();
					eatCounted = true;
				}
				else if(((brain.Output() != ZombieBrain.EOutput.EATER)) && spinalCord.GetInput(ZombieSpinalCord.EInput.EAT_STARTED))
				{
					spinalCord.InputChange(ZombieSpinalCord.EInput.EAT_STARTED, false);
				}
			}
			else {
				// Once in a death output, the zombie stops moving and is removed timeDestroy
				// seconds later.
				velocity = 0.0f;
				StartCoroutine(Dead());
			}
			
		}
	}
	
	IEnumerator Dead(){
		yield return new WaitForSeconds(timeDestroy);
		EnemyDestroy();
	}
	
	/// <summary>
	/// Damage lands only if the player is still near when the attack point is reached. It lowers
	/// CarSS.Health by a random amount between the two limits.
	/// </summary>
	IEnumerator PlayerHit(){
		yield return new WaitForSeconds(attackPoint);
		if (brain.GetInput(ZombieBrain.EInput.NEAR_PLAYER))
		{
			CarSS.Health -= Random.Range(minHitHealthPlayer, maxHitHealthPlayer);
			audioPlay.OnBlow();
		}
	}
	

	
	void EnemyDestroy(){
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Triggers are matched by the other object's name. All of them are ignored once the brain has
	/// the DEATH input.
	/// </summary>
	void OnTriggerEnter(Collider other){
		if (brain.GetInput(ZombieBrain.EInput.DEATH))		return;

		string name = other.gameObject.name;
		if ("Main Trigger" == name)
		{
			brain.InputChange(ZombieBrain.EInput.NEAR_PLAYER, true);
			// Kinetic energy of the relative motion, half of mass times squared speed. For
			// example, mass 1000 at relative speed 10 gives 50000, which is a hit of 5.
			energy = ((player.rigidbody.velocity - rigidbody.velocity).sqrMagnitude * player.rigidbody.mass) / 2;
			Hit();
		}

		if ("Bumper Trigger" == name)
		{
			onBumper = true;
		}
		
		if ("Eat Trigger" == name)
		{
			brain.InputChange(ZombieBrain.EInput.NEAR_EAT, true);
		}
		
	}

	void OnTriggerExit(Collider other){
		string name = other.gameObject.name;
		if ("Main Trigger" == name)
		{		
			brain.InputChange(ZombieBrain.EInput.NEAR_PLAYER, false);			
		}
		
		if ("Bumper Trigger" == name)
			onBumper = false;
		
		if ("Eat Trigger" == name)
		{
			// Lowers the counter only if this zombie raised it, so it is not lowered by zombies
			// that never ate.
			if (eatCounted)		eatScript.Dec();
			eatCounted = false;
			brain.InputChange(ZombieBrain.EInput.NEAR_EAT, false);	
		}
	}
	
	/// <summary>
	/// A hit of minHit or less does nothing. If health was still full before this hit and the hit
	/// kills, the zombie is destroyed at once instead of entering the death state. For example,
	/// full health 60 and a hit of 70 removes it immediately.
	/// </summary>
	private void Hit(){
		bool isFire = false; 
		if (health == currentMaxHealth)		isFire = true;
		float hit = energy / hitConstant;
		if (onBumper)		hit += bumperHit;
		if(hit > minHit)
		{
			health -= hit;
			spinalCord.InputChange(ZombieSpinalCord.EInput.HIT, true);
			// Dropping to crawlModeHealth triggers the fall, which the coroutine later turns into
			// crawling.
			if (health <= crawlModeHealth)
				spinalCord.InputChange(ZombieSpinalCord.EInput.FALL, true);
			
			if (health <= 0)
			{
				if (!isFire)		brain.InputChange(ZombieBrain.EInput.DEATH, true);
				else		EnemyDestroy();
			}
		
			// Blood and sound still play when EnemyDestroy was just called, because Unity removes
			// the object only at the end of the frame.
			Instantiate(BloodPrefab, thisTransform.position, thisTransform.rotation);
			audioPlay.OnHit();
		}
	}


	void OnCollisionEnter(Collision collision) {         
		// Stores the impact energy for a later Hit; the value persists until the next trigger or
		// collision with the player.
		if (collision.gameObject == player)
			energy = (collision.relativeVelocity.magnitude * collision.relativeVelocity.magnitude * player.rigidbody.mass) / 2;		
		// Contact with anything except the object named terrain makes the brain steer away from
		// the collision.
		if (collision.gameObject.name != "terrain")
			brain.InputChange(ZombieBrain.EInput.COLLISION, true);
	}         
	void OnCollisionExit(Collision collision) {         
		if (collision.gameObject.name != "terrain")
			brain.InputChange(ZombieBrain.EInput.COLLISION, false);
	}
	
	
	
	/// <summary>
	/// Returns the unsigned angle, 0 to 180 degrees, between the facing direction and the direction
	/// to the target.
	/// </summary>
	private float AngleTo(Vector3 position)
	{
		Vector3 relativePos = (position - thisTransform.position).normalized;
		return Vector3.Angle(thisTransform.forward, relativePos);
	}
	
	/// <summary>
	/// Turns at most turnSpeed times deltaTime degrees per call by slerping that fraction of the
	/// remaining angle. For example, 90 degrees per second over a 0.02 second step is 1.8 degrees,
	/// a fraction of 0.04 of a 45 degree angle. When the remaining angle is below one step, no turn
	/// is made.
	/// </summary>
	private void RotateTo(Vector3 position, float angle)
	{
		float thisStep = turnSpeed * Time.deltaTime;
		Quaternion targetRotation = Quaternion.LookRotation(position - thisTransform.position); 
		targetRotation.x = 0;
		targetRotation.z = 0;
		if (thisStep < angle)
			thisTransform.rotation = Quaternion.Slerp(thisTransform.rotation, targetRotation, thisStep/angle);
	}
	
	/// <summary>
	/// Steers toward a target chosen by the brain output. Then, in any of the four move or rotate
	/// outputs, it either walks forward or stops and asks the spinal cord to rotate, depending on
	/// how far the target is off-axis.
	/// </summary>
	private void Locomotion(){
		if (brain.GetInput(ZombieBrain.EInput.DEATH))		return;
		
		float angle = 0.0f;
		switch(brain.Output())
		{
		case ZombieBrain.EOutput.RELOCATION_FROM_COLLISION:
			// While avoiding a collision, a fresh random target is chosen on every step the spinal
			// cord is rotating.
			if (spinalCord.Output() == ZombieSpinalCord.EOutput.ROTATE)
				NewVirtualPurpose();
			angle = AngleTo(virtualPurpose);
			RotateTo(virtualPurpose, angle);
			break;
			
		case ZombieBrain.EOutput.WANDER:
			// A wander target counts as reached within 0.5 units, and a new one is then chosen.
			if (Vector3.Distance(virtualPurpose, thisTransform.position) < 0.5)
				NewVirtualPurpose();
			angle = AngleTo(virtualPurpose);
			RotateTo(virtualPurpose, angle);
			break;
		case ZombieBrain.EOutput.RELOCATION_TO_EAT:
		case ZombieBrain.EOutput.EATER:
			if(eatTransform != null)
			{
				angle = AngleTo(eatTransform.position);
				RotateTo(eatTransform.position, angle);
			}
			break;
		case ZombieBrain.EOutput.RELOCATION_TO_PLAYER:
		case ZombieBrain.EOutput.ATTAKER:
			angle = AngleTo(playerTransform.position);
			RotateTo(playerTransform.position, angle);
			break;				
		default:
			break;
		}
		
		
		if (	  (spinalCord.Output() == ZombieSpinalCord.EOutput.MOVE) || 
			      (spinalCord.Output() == ZombieSpinalCord.EOutput.ROTATE) || 
			      (spinalCord.Output() == ZombieSpinalCord.EOutput.CRAWL_MOVE) ||
			      (spinalCord.Output() == ZombieSpinalCord.EOutput.CRAWL_ROTATE))
		{
			// Within angleToMove of the target, the zombie walks straight ahead at the
			// clip-matched speed. Otherwise it stands still and turns. For outputs with no target,
			// the angle stays 0, so it walks forward.
			if (angle < angleToMove)
			{
				rigidbody.velocity = thisTransform.forward * velocity;
				if (spinalCord.GetInput(ZombieSpinalCord.EInput.ROTATE))	spinalCord.InputChange(ZombieSpinalCord.EInput.ROTATE, false);
			}
			else
			{
				rigidbody.velocity = Vector3.zero;
				if (!spinalCord.GetInput(ZombieSpinalCord.EInput.ROTATE))	spinalCord.InputChange(ZombieSpinalCord.EInput.ROTATE, true);
			}
		}
	}

}
