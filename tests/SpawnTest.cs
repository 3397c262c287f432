/*
 * Checks Spawn's pace, cap and placement. Of three spawn points, at 10, 30 and 80 m from the
 * player, only the one at 30 m lies in the 20 to 50 m band, so every zombie and every Eat object
 * must appear within 0.8 m of it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SpawnTest
{
	[Fact]
	public void SpawnsEachSecondInTheDistanceBandUpToBotsNumber()
	{
		var at = new Vector3(0, 0, 30);
		Level.Load(() =>
		{
			Level.Object("Player", Vector3.zero, "Player");
			foreach (var v in new[] { new Vector3(10, 0, 0), at, new Vector3(0, 0, -80) })
				Level.Object("S", v, "Spawnpoint");
			var z = Level.ZombiePrefab(out var look);
			z.widthSteps = new[] { 0f, 0f };
			var food = Engine.Prefab("F");
			food.tag = "Eat";
			food.AddComponent<Eat>();
			var t = new GameObject("Eat Trigger");
			t.transform.parent = food.transform;
			t.AddComponent<CountObjectsScript>();
			var s = Level.Object("Spawn", Vector3.zero).AddComponent<Spawn>();
			Random.seed = 4; // one with food
			(s.botsNumber, s.minDistance, s.maxDistance, s.createPerSecond) = (4, 20, 50, 2);
			(s.zombiePrefab, s.zombiePrefabs, s.eatPrefab, s.eatAnimationClips) = (z.transform, new[] { look }, food.transform, z.eatAnimations);
			s.eatPrefabs = new[] { Engine.Prefab("A").AddComponent<Animation>().transform };
		});
		// Half a second in, two zombies exist; five more seconds reach only botsNumber, 4.
		Engine.Run(0.5f);
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Enemy").Length);
		Engine.Run(5);
		var made = GameObject.FindGameObjectsWithTag("Enemy");
		Assert.Equal(4, made.Length);
		Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Eat"));
		Assert.All(made.Concat(GameObject.FindGameObjectsWithTag("Eat")), o => Assert.True(Vector3.Distance(o.transform.position, at) < 0.8f));
		Assert.Empty(Engine.errors);
	}
}
