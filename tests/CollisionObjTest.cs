/*
 * Checks that a CollisionObj prop is kinematic after a frame and stays so after a hit of speed 5.
 * A faster hit should free it and play its hit clip on a one-shot audio object.
 */
using UnityEngine;
using Xunit;

public class CollisionObjTest
{
	[Fact]
	public void OnlyAHitAbove5FreesItWithASound()
	{
		CollisionObj prop = null;
		var hit = new AudioClip("hit", 1);
		Level.Load(() =>
		{
			prop = Level.Object("Prop", Vector3.zero).AddComponent<CollisionObj>();
			prop.gameObject.AddComponent<Rigidbody>();
			prop.ahit = hit;
		});
		Engine.Frame();
		Assert.True(prop.rigidbody.isKinematic);
		// (3, 0, 4) has magnitude exactly 5, which the test expects to be too weak; the next hit,
		// at 5.1, is expected to be strong enough.
		prop.SendMessage("OnCollisionEnter", new Collision { relativeVelocity = new Vector3(3, 0, 4) });
		Assert.True(prop.rigidbody.isKinematic);
		Assert.Null(GameObject.Find("One shot audio"));
		prop.SendMessage("OnCollisionEnter", new Collision { relativeVelocity = new Vector3(0, 0, 5.1f) });
		Assert.False(prop.rigidbody.isKinematic);
		var sound = GameObject.Find("One shot audio").GetComponent<AudioSource>();
		Assert.Same(hit, sound.clip);
		Assert.True(sound.isPlaying);
	}
}
