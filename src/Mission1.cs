/*
 * Spawns mission points at ReMission markers, then each frame, while no Enemy-tagged object is
 * within distEn_max of the player, checks the player against every Mission-tagged point. Stopping
 * within maxdist of a point spawns four figures with Peapleint. Once no Peaple-tagged objects
 * remain, that point is replaced at the ReMission1_4 marker and its Radar _out flag is set. At the
 * replacement a timed stop spawns figures with Peapleout, and when they are gone the point is
 * destroyed and its Radar jobmiss flag cleared. State is shared through Radar and CarSS static
 * fields, curmiss and maxdist.
 */
using System;
using UnityEngine;

[Serializable]
public class Mission1 : MonoBehaviour
{
	/// <summary>
	/// Countdown length in seconds for a drop-off, and the upper bound curmisstime must not exceed
	/// for figures to spawn.
	/// </summary>
	public int TimeMiss = 5;
	public int misstime;
	public int curmisstime;
	public bool curmiss;
	public bool curmiss_in;
	public bool curmiss_out;
	/// <summary>
	/// Entry radius: widened to 4 once the player is counted inside a point and reset to 2 when
	/// that point completes, so drifting past 2 units but staying under 4 keeps them inside.
	/// </summary>
	public int maxdist = 2;
	public Vector3 pos;
	public Quaternion rot;
	public GameObject NewNission;
	public GameObject PeaplePrefab;
	public Transform[] animationPrefabs;
	public GameObject[] Missions;
	public GameObject[] ReMissions;
	public GameObject MissPoint;
	public GameObject[] Peaples;
	public GameObject[] ReEnemy;
	public bool distEn_if = false;
	public int distEn_max = 50;
	
	public virtual void Start()
	{
		// Mission adds this component while the game runs: the prefabs come from it.
		MissPoint = Mission.MissPoint;
		PeaplePrefab = Mission.MissPeaple;
		animationPrefabs = GetComponent<Mission>().animationPrefabs;
		ReMissions = GameObject.FindGameObjectsWithTag("ReMission");
		// Each timer is set 3600 seconds (60*60) past the current real time.
		Radar.mission_time1 = 60*60 + Time.realtimeSinceStartup;
		Radar.mission_time2 = 60*60 + Time.realtimeSinceStartup;
		Radar.mission_time3 = 60*60 + Time.realtimeSinceStartup;
		Radar.jobmiss1 = true;
		Radar.jobmiss2 = true;
		Radar.jobmiss3 = true;
		Radar.jobmiss1_in = false;
		Radar.jobmiss2_in = false;
		Radar.jobmiss3_in = false;
		Radar.jobmiss1_out = false;
		Radar.jobmiss2_out = false;
		Radar.jobmiss3_out = false;
		int i = 0;
		int j;
		// j counts three passes while i runs 1 to 3, so markers ReMission1_1 to ReMission1_3 get
		// points Mission Point1 to Mission Point3; every marker with a matching name spawns one.
		for( j=0; j<3; j++)
		{
			i ++;
			foreach (GameObject reMission in ReMissions) {
				if( reMission.name == ("ReMission1_" + i))
				{
					pos = reMission.transform.position;
					rot = reMission.transform.rotation;
					NewNission = (GameObject)Instantiate(MissPoint, pos, rot);
					NewNission.name = "Mission Point" + i; 
				}
			}
		}
	}
	
	public virtual void Update()
	{
		// Cleared every frame and set true again only by a branch below that finds the player
		// stopped inside a point.
		CarSS.knjmpvj = false;
		distEn_if = false;
		int distEn = 0;
		int missLimit = 0;
		ReEnemy = GameObject.FindGameObjectsWithTag("Enemy");
		GameObject player = GameObject.FindWithTag("Player");
		foreach( GameObject enemy in ReEnemy)
	 	{
			// The int cast truncates: 49.9 becomes 49 and counts as near, 50.2 becomes 50 and does
			// not.
			distEn = (int) Vector3.Distance(player.transform.position, enemy.transform.position);
			distEn_if = (distEn < distEn_max);
			if(distEn_if)
			{
				// Stops at the first near enemy so distEn_if stays true; with no Enemy-tagged
				// objects it stays false and the mission logic runs.
				break;
			}
		}
		if (!distEn_if)
		{
			Missions = GameObject.FindGameObjectsWithTag("Mission");
			curmiss_in = CarSS.knjmpvj;
			int i = 0;
			curmiss_out = Radar.jobmiss1_out;
			GameObject go;
			foreach (GameObject point in Missions)
			{
				Peaples = GameObject.FindGameObjectsWithTag("Peaple");
				float dist = Vector3.Distance(player.transform.position, point.transform.position);
				// A point is a drop-off target when its number's Radar _out flag is set; while any
				// _out flag is set, non-matching points fall through both branches and are
				// skipped.
				if( (Radar.jobmiss1_out && point.name.Equals("Mission Point1")) || (Radar.jobmiss2_out && point.name.Equals("Mission Point2")) || (Radar.jobmiss3_out && point.name.Equals("Mission Point3")))
				{
					// Speed under 3 on the player's Rigidbody counts as stopped.
					if (dist < maxdist && player.rigidbody.velocity.magnitude < 3)
					{
						maxdist = 4;
						if(!curmiss)
						{
							// missLimit is a local reset to 0 every frame, so it equals TimeMiss
							// only on the frame the countdown starts, and the spawn test below
							// passes only on that frame.
							missLimit = TimeMiss;
							// Example: TimeMiss 5 at real time 100.3 gives misstime 105, then
							// curmisstime (int)(105 - 100.3) = 4, which lies in 1..5.
							misstime = (int)(TimeMiss + Time.realtimeSinceStartup);
							curmiss = true;
						}
						curmisstime = (int)(misstime - Time.realtimeSinceStartup);
						CarSS.knjmpvj = true;
						if(Peaples.Length < 4 && curmisstime > 0 && curmisstime <= missLimit )
						{
							// Peaples is fixed before the loop, so it runs twice: with one figure
							// present i takes 1 and 2, spawning a right and a left figure each
							// time, four in all.
							for ( i=Peaples.Length; i < (Peaples.Length + 2); i++)
							{
								Vector3 rightPos = player.transform.position+player.transform.right * 1.35f + player.transform.up * 0.3f;
								Vector3 leftPos = player.transform.position-player.transform.right * 1.35f + player.transform.up * 0.3f;
								
								go = (GameObject)Instantiate(PeaplePrefab, rightPos, player.transform.rotation);
								var model = (Transform)Instantiate(animationPrefabs[i]);
								model.parent = go.transform;
								model.localPosition = new Vector3(0,-1,0);
								model.localRotation = new		Quaternion(0, 180, 0, 1);
								go.AddComponent("Peapleout");
								go.name = "peapleR";
								
								go = (GameObject)Instantiate(PeaplePrefab, leftPos, player.transform.rotation);
								model = (Transform)Instantiate(animationPrefabs[i]);
								model.parent = go.transform;
								model.localPosition = new Vector3(0,-1,0);
								model.localRotation = new	Quaternion(0, 180, 0, 1);
								go.AddComponent("Peapleout");
								go.name = "peapleL";
							}
						}
						// Re-queried so the emptiness test counts the figures just spawned.
						Peaples = GameObject.FindGameObjectsWithTag("Peaple");
						if( curmiss && Peaples.Length == 0)
						{
							switch(point.name)
							{
							  case "Mission Point1" :
								Radar.jobmiss1 = false;
								break;
							  case "Mission Point2" : 
								Radar.jobmiss2 = false;
								break;
							  case "Mission Point3" : 
								Radar.jobmiss3 = false;
								break;
							}
							Destroy (point);
							curmiss = false;
							maxdist = 2;
							// Clearing all three _out flags returns every point to the pick-up
							// branch.
							Radar.jobmiss1_out = false;
							Radar.jobmiss2_out = false;
							Radar.jobmiss3_out = false;
						}
					}
				}
				else if( !Radar.jobmiss1_out && !Radar.jobmiss2_out && !Radar.jobmiss3_out)
				{
				switch(point.name)
				{
				  case "Mission Point1" : 
					// Refreshed every frame for this point: true within 50 units.
					Radar.jobmiss1_in = (dist < 50);
					if (dist < maxdist && player.rigidbody.velocity.magnitude < 3)
					{
						CarSS.knjmpvj = true;
						maxdist = 4;
						// Checked before the spawn block: setting jobmiss1_out here keeps that
						// block from firing in the same frame.
						if(curmiss && Peaples.Length == 0)
						{
							Destroy (point);
							curmiss = false;
							maxdist = 2;
							// Each case rebuilds its point at the ReMission1_4 marker under the
							// old name, so the drop-off branch can match it.
							foreach (GameObject reMission in ReMissions) {
							if( reMission.name == ("ReMission1_" + 4))
								{
									pos = reMission.transform.position;
									rot = reMission.transform.rotation;
									NewNission = (GameObject)Instantiate(MissPoint, pos, rot);
									NewNission.name = "Mission Point1";
								}
							}
							Radar.jobmiss1_out = true;
						}
						if(!curmiss && !Radar.jobmiss1_out)
						{
							// Four figures use animationPrefabs[0] to [3], placed at x offset -7
							// to -5, z offset 2 to 4 and 0.4 up from the point.
							for (i=0; i < 4; i++)
							{
								pos = new Vector3(UnityEngine.Random.Range(point.transform.position.x-7,point.transform.position.x-5), point.transform.position.y+0.4f, UnityEngine.Random.Range(point.transform.position.z+2,point.transform.position.z+4));
								go = (GameObject)Instantiate(PeaplePrefab, pos, point.transform.rotation);
								var model = (Transform)Instantiate(animationPrefabs[i]);
								model.parent = go.transform;
								model.localPosition = new Vector3(0,-1,0);
								model.localRotation = new		Quaternion(0, 180, 0, 1);
								go.AddComponent("Peapleint");
							}
							curmiss = true;
						}
					}
					break;

				// Same steps as Mission Point1, using the jobmiss2 flags.
				case "Mission Point2" : 
					Radar.jobmiss2_in = (dist < 50);
					if (dist < maxdist && player.rigidbody.velocity.magnitude < 3)
					{
						CarSS.knjmpvj = true;
						maxdist = 4;
						if(curmiss && Peaples.Length == 0)
						{
							Destroy (point);
							curmiss = false;
							maxdist = 2;
							foreach (GameObject reMission in ReMissions) {
							if( reMission.name == ("ReMission1_" + 4))
								{
									pos = reMission.transform.position;
									rot = reMission.transform.rotation;
									NewNission = (GameObject)Instantiate(MissPoint, pos, rot);
									NewNission.name = "Mission Point2";
								}
							}
							Radar.jobmiss2_out = true;
						}
						if(!curmiss && !Radar.jobmiss2_out)
						{
							for (i=0; i < 4; i++)
							{
								pos = new Vector3(UnityEngine.Random.Range(point.transform.position.x-7,point.transform.position.x-5), point.transform.position.y+0.4f, UnityEngine.Random.Range(point.transform.position.z+2,point.transform.position.z+4));
								go = (GameObject)Instantiate(PeaplePrefab, pos, point.transform.rotation);
								var model = (Transform)Instantiate(animationPrefabs[i]);
								model.parent = go.transform;
								model.localPosition = new Vector3(0,-1,0);
								model.localRotation = new		Quaternion(0, 180, 0, 1);
								go.AddComponent("Peapleint");
							}
							curmiss = true;
						}
					}
					break;

				case "Mission Point3" : 
					Radar.jobmiss3_in = (dist < 50);
					if (dist < maxdist && player.rigidbody.velocity.magnitude < 3)
					{
						CarSS.knjmpvj = true;
						maxdist = 4;
						if(curmiss && Peaples.Length == 0)
						{
							Destroy (point);
							curmiss = false;
							maxdist = 2;
							foreach (GameObject reMission in ReMissions) {
							if( reMission.name == ("ReMission1_" + 4))
								{
									pos = reMission.transform.position;
									rot = reMission.transform.rotation;
									NewNission = (GameObject)Instantiate(MissPoint, pos, rot);
									NewNission.name = "Mission Point3";
								}
							}
							Radar.jobmiss3_out = true;
						}
						if(!curmiss && !Radar.jobmiss3_out)
						{
							for (i=0; i < 4; i++)
							{
								pos = new Vector3(UnityEngine.Random.Range(point.transform.position.x-7,point.transform.position.x-5), point.transform.position.y+0.4f, UnityEngine.Random.Range(point.transform.position.z+2,point.transform.position.z+4));
								go = (GameObject)Instantiate(PeaplePrefab, pos, point.transform.rotation);
								var model = (Transform)Instantiate(animationPrefabs[i]);
								model.parent = go.transform;
								model.localPosition = new Vector3(0,-1,0);
								model.localRotation = new		Quaternion(0, 180, 0, 1);
								go.AddComponent("Peapleint");
							}
							curmiss = true;
						}
					}
					break;
				}
				}
			}
		}
	}
	public virtual void Main(){}
}
