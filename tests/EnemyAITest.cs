/*
 * Moves the player into and out of an EnemyAI's range and checks isChasing after each frame.
 */
using UnityEngine;
using Xunit;

public class EnemyAITest
{
	[Fact]
	public void ChasesWhileThePlayerIsNearerThanSeeDistance()
	{
		EnemyAI enemy = null;
		GameObject player = null;
		Level.Load(() =>
		{
			player = Level.Object("Player", new Vector3(0, 0, 100), "Player");
			enemy = Level.Object("Enemy", Vector3.zero, "Enemy").AddComponent<EnemyAI>();
		});
		Engine.Frame();
		Assert.False(enemy.isChasing);
		player.transform.position = new Vector3(0, 0, 49.9f);
		Engine.Frame();
		Assert.True(enemy.isChasing);
		// A player exactly at seeDistance should stop the chase, while 49.9 was close enough, so
		// the limit is exclusive.
		player.transform.position = new Vector3(0, 0, enemy.seeDistance);
		Engine.Frame();
		Assert.False(enemy.isChasing);
	}
}
