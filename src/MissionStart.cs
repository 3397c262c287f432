/*
 * Fills up to MissionCol mission points at startup: it sets three Radar timers, counts
 * Mission-tagged objects and, for each missing slot, instantiates the static Mission object at the
 * next ReMission marker. Mission is assigned only in Main, from MissionPoint.
 */
using System;

[Serializable]
public class MissionStart : UnityEngine.MonoBehaviour
{
	[NonSerialized]
	public static int MissionCol = 3;
	public UnityEngine.GameObject MissionPoint;
	
	[NonSerialized]
	public static UnityEngine.GameObject Mission;
	
	[NonSerialized]
	public static int MissionNumber;
	public UnityEngine.GameObject[] Missions;
	public UnityEngine.GameObject[] ReMissions;
	
	public virtual void Start()
	{
		ReMissions = UnityEngine.GameObject.FindGameObjectsWithTag("ReMission");
		Missions = UnityEngine.GameObject.FindGameObjectsWithTag("Mission");
		MissionNumber = 0;
		// The timers sit 3600, 300 and 450 seconds past the current real time.
		Radar.mission_time1 = 60*10*6 + UnityEngine.Time.realtimeSinceStartup;
		Radar.mission_time2 = 60*5 + UnityEngine.Time.realtimeSinceStartup;
		Radar.mission_time3 = 60*7 + 30 + UnityEngine.Time.realtimeSinceStartup;
		if(Missions.Length < MissionCol)
		{
			int i = Missions.Length;
			for (;i < MissionCol; i++)
			{
				// Numbering starts at 1 whatever exists: with one point present the loop runs
				// twice, using ReMission1 and ReMission2.
				MissionNumber++;
				foreach (UnityEngine.GameObject reMission in ReMissions) {
				if( reMission.name == ("ReMission" + MissionNumber))
					{
						var newMission = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(Mission, reMission.transform.position, reMission.transform.rotation);
						newMission.name = "Mission Point"+ MissionNumber;
						newMission.AddComponent("MissionTrigger1");
					}
				}
			}
		}
	}
	
	public virtual void Update()
	{
	
	}
	public virtual void Main()
	{
		Mission = MissionPoint;
	}
}
