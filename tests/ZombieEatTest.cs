/*
 * Checks a zombie at food built by Level.Food: passing through the Eat Trigger leaves its counter
 * at zero; staying plays eat0, then eat1 once the one-second clip is over, and the counter counts
 * the zombie only from then until it leaves.
 */
using UnityEngine;
using Xunit;

public class ZombieEatTest
{
	[Fact]
	public void AtFreeFoodItEatsFirstThenLoops()
	{
		Zombie zombie = null;
		GameObject food = null;
		Level.Load(() =>
		{
			Level.Object("Player", new Vector3(0, 0, -30), "Player").AddComponent<Rigidbody>();
			food = Level.Food(new Vector3(0, 0, 1));
			zombie = Level.Zombie(Vector3.zero, Level.Object("Spawnpoint", Vector3.zero).transform);
		});
		var trigger = food.transform.FindChild("Eat Trigger");
		var animation = zombie.GetComponentInChildren<Animation>();
		Engine.Frame();
		var count = trigger.GetComponent<CountObjectsScript>();
		// passing through without eating leaves the count alone
		zombie.gameObject.SendMessage("OnTriggerEnter", trigger.collider);
		zombie.gameObject.SendMessage("OnTriggerExit", trigger.collider);
		Assert.Equal(0, count.Get());
		zombie.gameObject.SendMessage("OnTriggerEnter", trigger.collider);
		Engine.Frame();
		Assert.Equal("eat0", animation.playing);
		Assert.Equal(0, count.Get());
		Engine.Run(1.1f);
		Assert.Equal("eat1", animation.playing);
		Assert.Equal(1, count.Get());
		zombie.gameObject.SendMessage("OnTriggerExit", trigger.collider);
		Assert.Equal(0, count.Get());
		Assert.Empty(Engine.errors);
	}
}
