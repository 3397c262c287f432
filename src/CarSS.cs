using System;
using UnityEngine;

/// <summary>
/// The player's car: CarSSAI's wheels, engine, gears, forces, skid marks and sounds, driven by the
/// user instead of the waypoints. Its own Health takes the player's damage; below 0 it no longer
/// drives.
/// </summary>
[Serializable]
public class CarSS:CarSSAI
{
	[NonSerialized]
	public static new float Health=1;

	//   fixed update: arrow keys or the on-screen buttons, space or T for the handbrake
	public override void FixedUpdate()
	{
		if(Health<0) return;

		steer=0.0f;
		motor=0.0f;
		brake=0.0f;
		handbrake=0.0f;
		if(queryUserInput)
		{
			horvj=Input.GetAxis("Horizontal");
			vervj=Input.GetAxis("Vertical");
			jmpvj=Input.GetButton("Jump");

			steer=horvj;
			motor=knvervj ? 1.0f : Mathf.Clamp(vervj,0.0f,1.0f);
			brake=knnazvj ? 1.0f : -Mathf.Clamp(vervj,-1.0f,0.0f);
			handbrake=(jmpvj || knjmpvj) ? 1.0f : 0.0f;
		}

		Drive();
	}

	public override void OnHit(float hit) {
		Health-=hit;
	}
}
