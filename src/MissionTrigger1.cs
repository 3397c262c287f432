using System;
using UnityEngine;

/// <summary>
/// A mission point's trigger: while the player's car ("Main Trigger") is inside it, the radar shows
/// that point's mission as entered. The point's name ("Mission Point" + N) says which mission.
/// </summary>
[Serializable]
public class MissionTrigger1:MonoBehaviour
{
	public virtual void OnTriggerEnter(Collider other) {
		if ("Main Trigger"==other.gameObject.name) SetMissionIn(true);
	}

	public virtual void OnTriggerExit(Collider other) {
		if ("Main Trigger"==other.gameObject.name) SetMissionIn(false);
	}

	public virtual void SetMissionIn(bool entered) {
		switch(gameObject.name)
		{
		  case "Mission Point1" :
			Radar.jobmiss1_in = entered;
			break;
		  case "Mission Point2" :
			Radar.jobmiss2_in = entered;
			break;
		  case "Mission Point3" :
			Radar.jobmiss3_in = entered;
			break;
		}
	}

	public virtual void Main(){}
}
