using System;
using UnityEngine;

/// <summary>
/// One waypoint of the enemy cars' route. connected holds the waypoints that a car may drive to
/// next from this one; the scene links them.
/// </summary>
[Serializable]
public class AutoWayPoint:MonoBehaviour
{
	public AutoWayPoint[] connected;

	// The waypoint nearest pos, or null where there is none.
	public static AutoWayPoint FindClosest(Vector3 pos)
	{
		AutoWayPoint closest=null;
		float closestDistance=Mathf.Infinity;
		foreach (AutoWayPoint cur in FindObjectsOfType(typeof(AutoWayPoint)))
		{
			float distance=Vector3.Distance(cur.transform.position,pos);
			if (distance<closestDistance)
			{
				closestDistance=distance;
				closest=cur;
			}
		}
		return closest;
	}

	public virtual void Main () {}
}
