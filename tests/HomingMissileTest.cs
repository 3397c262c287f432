/*
 * Two HomingMissiles start with the player at (10, 0, 20): M near the origin, and F 1000 away with
 * a one-second fuse. M should turn toward the player, F should explode when its fuse runs out, and
 * M should explode on reaching the player. Each explosion costs CarSS.Health 0.03 and plays the
 * boom clip at its spot.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HomingMissileTest
{
	[Fact]
	public void TurnsToThePlayerAndExplodesOnReachingItOrAtItsFuse()
	{
		Transform p = null, m = null, far = null;
		Level.Load(() =>
		{
			p = Level.Object("Player", new Vector3(10, 0, 20), "Player").transform;
			var h = Level.Object("M", Vector3.zero).AddComponent<HomingMissile>();
			m = h.transform;
			h.aExplode = new AudioClip("boom", 9);
			h = Level.Object("F", new Vector3(1000, 0, 0)).AddComponent<HomingMissile>();
			far = h.transform;
			h.explosionTime = 1;
			h.aExplode = m.GetComponent<HomingMissile>().aExplode;
		});
		CarSS.Health = 1;
		// Boom takes the last AudioSource the search returns, which the test treats as the newest
		// explosion's sound.
		AudioSource Boom() => ((AudioSource)Object.FindObjectsOfType(typeof(AudioSource)).Last());
		Engine.Run(0.9f);
		Assert.True(Vector3.Angle(m.forward, p.position - m.position) < 1);
		Assert.True(far != null && CarSS.Health == 1);
		// The extra 0.2 seconds carries past F's one-second fuse, so F is gone while M still
		// flies. Health still drops from 1 to 0.97, though F was about 1000 units from the player.
		Engine.Run(0.2f);
		Assert.True(far == null && m != null);
		Assert.Equal(0.97, CarSS.Health, 4);
		Assert.True(Boom().transform.position.x > 990);
		Engine.Run(3);
		Assert.True(m == null);
		Assert.Equal(0.94, CarSS.Health, 4);
		Assert.True(Vector3.Distance(Boom().transform.position, p.position) < 0.2f);
		Assert.Equal("boom/One shot audio", Boom().clip.name + "/" + Boom().name);
	}
}
