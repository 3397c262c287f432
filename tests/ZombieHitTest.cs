/*
 * Checks how Zombie takes hits from a 2000 kg car, given by setting the car's velocity and sending
 * its Main Trigger. Both zombies are pinned to health 90: a weak hit leaves no trace, medium hits
 * fell z1 and later end it, and a strong one removes z2.
 */
using UnityEngine;
using Xunit;

public class ZombieHitTest
{
	[Fact]
	public void WeakHitsAreIgnoredStrongOnesFellKillOrRemoveTheZombie()
	{
		GameObject player = null;
		Collider trigger = null;
		Zombie z1 = null, z2 = null;
		Level.Load(() =>
		{
			player = Level.Object("Player", new Vector3(0, 0, 10), "Player");
			player.AddComponent<Rigidbody>().mass = 2000;
			trigger = Level.Object("Main Trigger", player.transform.position).AddComponent<Collider>();
			z1 = Level.Zombie(Vector3.zero, player.transform);
			z2 = Level.Zombie(new Vector3(3, 0, 0), player.transform);
		});
		z1.minHealth = z1.maxHealth = z2.minHealth = z2.maxHealth = 90;
		Engine.Frame();
		// Hit = v^2 * 2000 / 2 / 10000 against health 90, crawling from 30; the car's speed counts as it enters.
		void Hit(Zombie z, float v)
		{
			player.rigidbody.velocity = Vector3.forward * -v;
			z.SendMessage("OnTriggerEnter", trigger);
			player.rigidbody.velocity = Vector3.zero;
		}
		// At v = 1 the hit is 0.1, ignored; at 25 it is 62.5, bringing blood, sound and a fall; at
		// 40 it is 160, above 90.
		Hit(z1, 1);
		Assert.Null(GameObject.Find("Blood(Clone)"));
		Assert.Null(GameObject.Find("One shot audio"));
		Hit(z1, 25);
		Assert.NotNull(GameObject.Find("Blood(Clone)"));
		Assert.Equal("zombie sound", GameObject.Find("One shot audio").GetComponent<AudioSource>().clip.name);
		Hit(z2, 40);
		Engine.Frame();
		Assert.True(z2 == null);
		var anim = z1.GetComponentInChildren<Animation>();
		Assert.Equal("fall", anim.playing);
		Engine.Run(1.1f);
		Assert.StartsWith("crawl", anim.playing);
		Hit(z1, 25);
		Engine.Run(4.8f);
		Assert.Equal("crawl1", anim.playing);
		Assert.True(z1 != null);
		Engine.Run(1.3f);
		Assert.True(z1 == null);
	}
}
