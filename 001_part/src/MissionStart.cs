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
		Radar.mission_time1 = 60*10*6 + UnityEngine.Time.realtimeSinceStartup;
		Radar.mission_time2 = 60*5 + UnityEngine.Time.realtimeSinceStartup;
		Radar.mission_time3 = 60*7 + 30 + UnityEngine.Time.realtimeSinceStartup;
		if(Missions.Length < MissionCol)
		{
			int i = Missions.Length;
			for (;i < MissionCol; i++)
			{
				MissionNumber++;
				foreach (UnityEngine.GameObject MissonRe in ReMissions) {
				if( MissonRe.name == ("ReMission" + MissionNumber))
					{
						var NewNission = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(Mission, MissonRe.transform.position, MissonRe.transform.rotation);
						NewNission.name = "Mission Point"+ MissionNumber;
						NewNission.AddComponent("MissionTrigger1");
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
