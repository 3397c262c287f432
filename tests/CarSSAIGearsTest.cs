/*
 * A CarSSAI subclass records each CalcEngine result in torque, and when back is set it forces
 * motor 0 and brake 1 before the base Drive runs. Gear sets minRPM, runs 0.2 seconds and reads the
 * gear back from the status text.
 */
using UnityEngine;
using Xunit;

public class CarSSAIGearsTest
{
	class Car : CarSSAI
	{
		public float torque;
		public bool back;
		public override float CalcEngine() => torque = base.CalcEngine();
		public override void Drive()
		{
			if (back)
			{
				motor = 0;
				brake = 1;
			}
			base.Drive();
		}
	}

	// minRPM holds the engine's rpm while the car is slow, which sets the gearbox's input.
	[Fact]
	public void ShiftsWithinTheForwardGearsAndGivesTorqueOnlyOnTheGroundBelowMaxRPM()
	{
		Car c = null;
		Level.Load(() =>
		{
			Level.Object("Player", new Vector3(0, 0, -500), "Player");
			Level.Object("Way", new Vector3(0, 0, 1000)).AddComponent<AutoWayPoint>();
			c = Level.Car<Car>("Enemy", Vector3.zero, "Enemy");
		});
		var text = new GameObject("Status").AddComponent<GUIText>();
		int Gear(int rpm)
		{
			c.minRPM = rpm;
			Engine.Run(0.2f);
			c.GetStatus(text);
			// For "v=36.0 km/h\ngear= 1\nrpm= 700" the split gives v, 36.0 km/h, gear, " 1", rpm,
			// " 700", so index 3 holds the gear, and int.Parse accepts its leading space.
			return int.Parse(text.text.Split('=', '\n')[3]);
		}
		Assert.Equal(1, Gear(c.shiftUpRPM));
		Assert.True(c.torque > 0);
		Assert.Equal(4, Gear(c.maxRPM));
		Assert.Equal(0, c.torque);
		Assert.Equal(4, Gear(c.shiftDownRPM));
		Assert.Equal(1, Gear(700));
		c.transform.position += Vector3.up * 5;
		Assert.Equal(1, Gear(700));
		Assert.Equal(0, c.torque);
		c.transform.position -= Vector3.up * 5;
		c.back = true;
		Engine.Run(1);
		Assert.Equal(0, Gear(c.maxRPM));
	}
}
