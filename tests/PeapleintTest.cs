/*
 * Checks that a friend with Peapleint walks toward the player, closing from 20 m to under 16 m in
 * two seconds, survives entering a collider not named Main Trigger and is destroyed by the frame
 * after entering Main Trigger.
 */
using UnityEngine;
using Xunit;

public class PeapleintTest
{
	[Fact]
	public void WalksToThePlayerAndGoesInTheMainTrigger()
	{
		GameObject f = null;
		var p = new Vector3(20, 0, 0);
		Collider main = null, other = null;
		Level.Load(() =>
		{
			Level.Object("Player", p, "Player");
			f = Level.Object("Friend", Vector3.zero);
			f.AddComponent<Rigidbody>();
			f.AddComponent<Peapleint>();
			main = Level.Object("Main Trigger", Vector3.zero).AddComponent<Collider>();
			other = Level.Object("Trigger", Vector3.zero).AddComponent<Collider>();
		});
		Engine.Run(2);
		Assert.True(Vector3.Distance(f.transform.position, p) < 16);
		f.SendMessage("OnTriggerEnter", other);
		Engine.Frame();
		Assert.True(f != null);
		f.SendMessage("OnTriggerEnter", main);
		Engine.Frame();
		Assert.True(f == null);
	}
}
