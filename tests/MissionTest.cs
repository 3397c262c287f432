/*
 * Checks Mission and MissionStart in scenes built inside Level.Load. Player fills two static
 * fields, player and mainTrigger, that the tests later pass through SendMessage, so it must run
 * inside the builder before those fields are read. The first test follows one rescue from the
 * points, through picking up four friends, to dropping them at a building; the second checks each
 * point's trigger and that a reload makes the points again.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MissionTest
{
	static GameObject player;
	static Collider mainTrigger;

	// The player's car standing still, with its "Main Trigger".
	static void Player(Vector3 position)
	{
		player = Level.Object("Player", position, "Player");
		player.AddComponent<Rigidbody>();
		mainTrigger = Level.Object("Main Trigger", position).AddComponent<Collider>();
		mainTrigger.transform.parent = player.transform;
	}

	static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);

	static string[] PanelTexts() => Engine.gui.Where(d => d.text != null).Select(d => d.text).ToArray();

	[Fact]
	public void FriendsAreSavedAndTakenToTheDropPoint()
	{
		var spots = new[] { new Vector3(0, 0, 0), new Vector3(100, 0, 0), new Vector3(200, 0, 0), new Vector3(0, 0, 100) };
		GameObject building = null;
		// MissNumber is static and outlives a level, so it is reset before loading.
		Mission.MissNumber = 0;
		Level.Load(() =>
		{
			Player(spots[0]);
			for (int i = 0; i < 4; i++) Level.Object("ReMission1_" + (i + 1), spots[i], "ReMission");
			building = Level.Object("building-scyscrapers_47", new Vector3(50, 0, 100));
			building.AddComponent<Collider>();
			var mission = Level.Object("Missions", Vector3.zero).AddComponent<Mission>();
			mission.MaxnumberMiss = 1;
			mission.MissionPoint = Engine.Prefab("Mission Point");
			mission.MissionPoint.tag = "Mission";
			mission.PeaplePrefab = Engine.Prefab("Friend");
			mission.PeaplePrefab.tag = "Peaple";
			mission.PeaplePrefab.AddComponent<Rigidbody>();
			mission.animationPrefabs = Enumerable.Range(0, 4).Select(i => Engine.Prefab("walker" + i).transform).ToArray();
			var radar = Level.Object("Radar", Vector3.zero).AddComponent<Radar>();
			radar.centerObject = player.transform;
		});
		Engine.Run(0.1f);
		for (int i = 0; i < 3; i++) Assert.Equal(spots[i], GameObject.Find("Mission Point" + (i + 1)).transform.position);
		var friends = Tagged("Peaple");
		Assert.Equal(4, friends.Length);
		Assert.All(friends, f => Assert.NotNull(f.GetComponent<Peapleint>()));

		// Picking up all four friends moves the first point onto the last marker.
		foreach (var friend in friends) friend.SendMessage("OnTriggerEnter", mainTrigger);
		Engine.Run(0.1f);
		Assert.Equal(spots[3], GameObject.Find("Mission Point1").transform.position);
		Assert.Contains("Out freinds", PanelTexts());

		// Parking on the drop spot lets the friends out as two peapleL and two peapleR objects and
		// turns Radar.jobmiss1 on.
		player.transform.position = spots[3];
		Engine.Run(0.1f);
		friends = Tagged("Peaple");
		Assert.Equal(new[] { "peapleL", "peapleL", "peapleR", "peapleR" }, friends.Select(f => f.name).OrderBy(n => n));
		Assert.True(Radar.jobmiss1);
		// Each friend reaching the building ends the job: jobmiss1 clears, the first point goes
		// and no engine error was logged.
		foreach (var friend in friends) friend.SendMessage("OnCollisionEnter", new Collision { gameObject = building, collider = building.GetComponent<Collider>() });
		Engine.Run(0.1f);
		Assert.False(Radar.jobmiss1);
		Assert.Null(GameObject.Find("Mission Point1"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void MissionStartMakesThePointsWithTheirTriggers()
	{
		Level.Load(() =>
		{
			Player(new Vector3(0, 0, -50));
			for (int i = 1; i <= 3; i++) Level.Object("ReMission" + i, new Vector3(i * 10, 0, 0), "ReMission");
			var start = Level.Object("MissionStart", Vector3.zero).AddComponent<MissionStart>();
			start.MissionPoint = Engine.Prefab("Mission Point");
			start.MissionPoint.tag = "Mission";
		});
		Engine.Frame();
		for (int i = 1; i <= 3; i++) Assert.Equal(new Vector3(i * 10, 0, 0), GameObject.Find("Mission Point" + i).transform.position);
		var point = GameObject.Find("Mission Point2");
		Assert.NotNull(point.GetComponent<MissionTrigger1>());
		// jobmiss2_in is static, so it is cleared first to make the true below come from the
		// trigger.
		Radar.jobmiss2_in = false;
		point.SendMessage("OnTriggerEnter", mainTrigger);
		Assert.True(Radar.jobmiss2_in);
		point.SendMessage("OnTriggerExit", mainTrigger);
		Assert.False(Radar.jobmiss2_in);
		// Reloading runs the builder again, which must make all three points anew.
		Application.LoadLevel("test");
		Engine.Frame();
		for (int i = 1; i <= 3; i++) Assert.NotNull(GameObject.Find("Mission Point" + i));
	}
}
