/*
 * Builds a level with a player, one AutoWayPoint and an enemy CarSSAI, gives the car a speed, runs
 * one frame, then checks the exact text that GetStatus and GetControlString write into a GUIText.
 */
using UnityEngine;
using Xunit;

public class CarReadoutsTest
{
	[Fact]
	public void StatusAndControlHelpGoIntoAGUIText()
	{
		CarSSAI car = null;
		GUIText gui = null;
		Level.Load(() =>
		{
			Level.Object("Player", new Vector3(0, 0, 500), "Player");
			Level.Object("Waypoint", new Vector3(0, 0, 300)).AddComponent<AutoWayPoint>();
			car = Level.Car<CarSSAI>("Enemy", Vector3.zero, "Enemy");
			gui = new GameObject("Status").AddComponent<GUIText>();
		});
		CarSSAI.Health = 1;
		car.rigidbody.velocity = new Vector3(0, 0, 10);
		Engine.Frame();
		car.SendMessage("GetStatus", gui);
		// The speed of 10 along z reads as 36.0 km/h, since 10 × 3.6 = 36.
		Assert.Equal("v=36.0 km/h\ngear= 1\nrpm= 700", gui.text);
		car.SendMessage("GetControlString", gui);
		Assert.Equal("Use arrow keys to control the jeep,\nspace for handbrake.", gui.text);
	}
}
