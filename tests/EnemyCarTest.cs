/*
 * Puts an enemy CarSSAI on a ring of AutoWayPoints, with a Skidmarks object beside it. The tests
 * check that it drives to each waypoint in turn and switches to a nearby player. They also check
 * that a hard turn at speed lays linked skid marks, and that bumper hits or a hard crash lower
 * CarSSAI.Health until the car smokes and stops. LoadRoute leaves the car and route in static
 * fields for the test that follows.
 */
using UnityEngine;
using Xunit;

public class EnemyCarTest
{
	static CarSSAI car;
	static GameObject player;
	static AutoWayPoint[] points;
	static Skidmarks skidmarks;

	// Three linked waypoints ahead and to the right, a player far away, an enemy car at the origin.
	static void LoadRoute(params Vector3[] positions)
	{
		Level.Load(() =>
		{
			player = Level.Object("Player", new Vector3(1000, 0, 0), "Player");
			points = new AutoWayPoint[positions.Length];
			for (int i = 0; i < points.Length; i++) points[i] = Level.Object("waypoint" + i, positions[i]).AddComponent<AutoWayPoint>();
			// Each point links to the next two, wrapping round. With three points, 0 links to 1
			// and 2, 1 to 2 and 0, and 2 to 0 and 1. A single point links twice to itself.
			for (int i = 0; i < points.Length; i++) points[i].connected = new[] { points[(i + 1) % points.Length], points[(i + 2) % points.Length] };
			skidmarks = new GameObject("Skidmarks").AddComponent<Skidmarks>();
			car = Level.Car<CarSSAI>("Enemy", Vector3.zero, "Enemy");
		});
		CarSSAI.Health = 1;
	}

	[Fact]
	public void FollowsTheWaypointsAndChasesThePlayerInSight()
	{
		LoadRoute(new Vector3(0, 0, 80), new Vector3(60, 0, 160), new Vector3(0, 0, 240));
		Engine.Run(3);
		Assert.Same(points[0], car.curWayPoint);
		Assert.True(car.transform.position.z > 5);
		while (car.curWayPoint == points[0] && Engine.frameCount < 1000) Engine.Frame();
		Assert.Same(points[1], car.curWayPoint);
		Assert.True(Vector3.Distance(car.transform.position, points[0].transform.position) < 20);

		// The player goes 50 to the car's left along -x and 50 ahead along z.
		player.transform.position = car.transform.position + new Vector3(-50, 0, 50);
		Engine.Run(3);
		Assert.Same(player.transform, car.waypointPosition);
		// Euler angles wrap into the range 0 to 360, so a turn toward -x shows as a yaw just under
		// 360, such as 315 for a heading of 45 degrees left.
		Assert.True(car.transform.eulerAngles.y > 270, "turned left to the player: " + car.transform.eulerAngles);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void ASlidingCarLaysLinkedSkidMarks()
	{
		LoadRoute(new Vector3(80, 0, 0), new Vector3(80, 0, 80), new Vector3(0, 0, 80));
		// The first waypoint lies 80 along x while the car moves at 25 along z, so reaching it
		// takes a sharp turn at speed.
		car.rigidbody.velocity = new Vector3(0, 0, 25);
		Engine.Run(0.5f);
		var marks = skidmarks.skidmarks;
		Assert.NotNull(marks[8]);
		// The first four marks start chains, with lastIndex -1. Each of the next four points back
		// to the mark four slots earlier and lies within 1 unit of it; for example, mark 5 links
		// to mark 1.
		for (int i = 0; i < 4; i++) Assert.Equal(-1, marks[i].lastIndex);
		for (int i = 4; i < 8; i++)
		{
			Assert.Equal(i - 4, marks[i].lastIndex);
			Assert.True(Vector3.Distance(marks[i].pos, marks[i - 4].pos) < 1);
		}
	}

	[Fact]
	public void HitsLowerItsHealthAndItSmokesWhenItDies()
	{
		LoadRoute(new Vector3(0, 0, 80));
		car.smokePrefab = Engine.Prefab("smoke");
		var bumper = Level.Object("Bumper Trigger", Vector3.zero);
		bumper.transform.parent = player.transform;
		var other = Level.Object("Bumper Trigger", Vector3.zero);
		other.transform.parent = car.transform;
		// A bumper trigger under the car's own transform should leave health at 1; only the one
		// under the player should cost bumberHit.
		car.SendMessage("OnTriggerEnter", other.AddComponent<Collider>());
		Assert.Equal(1f, CarSSAI.Health);
		car.SendMessage("OnTriggerEnter", bumper.AddComponent<Collider>());
		Assert.Equal(1 - car.bumberHit, CarSSAI.Health, 5);
		car.SendMessage("OnCollisionEnter", new Collision { relativeVelocity = new Vector3(0, 0, 20) });
		Assert.Equal(1 - car.bumberHit, CarSSAI.Health, 5);
		Assert.Null(GameObject.Find("smoke(Clone)"));
		// At 0.001 health, the speed-30 crash is expected to push health below zero, though the
		// speed-20 crash before it changed nothing. Death should put a smoke clone under the car.
		CarSSAI.Health = 0.001f;
		car.SendMessage("OnCollisionEnter", new Collision { relativeVelocity = new Vector3(0, 0, 30) });
		Assert.True(CarSSAI.Health < 0);
		Assert.Same(car.transform, GameObject.Find("smoke(Clone)").transform.parent);
		var stopped = car.transform.position;
		Engine.Run(1);
		Assert.Equal(stopped, car.transform.position);
	}
}
