using System;
using UnityEngine;

/// <summary>
/// What CarSSAI keeps for each wheel.
/// </summary>
[Serializable]
public class WheelData
{
	public Transform graphic;          //  the wheel's visual
	public WheelCollider coll;         //  its collider
	public float maxSteerAngle=0.0f;   //  steering angle at full steer
	public bool powered=false;         //  driven by the engine
	public bool handbraked=false;      //  held by the handbrake
	public Quaternion originalRotation;
	public float rotation=0.0f;        //  spin angle of the visual
	public int lastSkidMark=-1;        //  index of the last skid mark, -1 for none yet
}
