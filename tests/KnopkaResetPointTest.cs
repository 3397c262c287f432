/*
 * Loads a player holding KnopkaResetPoint among three ResetPoint objects and drives it by pointer:
 * one press moves the player onto the nearest point with that point's rotation, and each of three
 * other spots raises its own CarSS flag only while held.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class KnopkaResetPointTest
{
	[Fact]
	public void RResetsToTheNearestPointAndTVNHoldTheFlags()
	{
		GameObject p = null;
		Level.Load(() =>
		{
			p = Level.Object("Player", Vector3.zero, "Player");
			// From the origin, (-3, 0, 4) is nearest at 5 m, against about 12 m and 20 m, so the
			// expected yaw is 4 * 9 = 36 degrees.
			foreach (var v in new[] { new Vector3(9, 0, 8), new Vector3(-3, 0, 4), new Vector3(20, 0, 0) })
				Level.Object("R", v, "ResetPoint").transform.rotation = Quaternion.Euler(0, v.z * 9, 0);
			p.AddComponent<KnopkaResetPoint>();
		});
		Input.SetPointer(new Vector2(540, 190), true);
		Engine.Frame();
		Assert.Equal(new Vector3(-3, 0, 4), p.transform.position);
		Assert.True(p.transform.rotation == Quaternion.Euler(0, 36, 0));
		Func<bool>[] flags = { () => CarSS.knjmpvj, () => CarSS.knvervj, () => CarSS.knnazvj };
		Vector2[] at = { new Vector2(540, 290), new Vector2(540, 390), new Vector2(440, 390) };
		for (int i = 0; i < 3; i++)
		{
			Input.SetPointer(at[i], true);
			Engine.Run(0.1f);
			Assert.Equal(new[] { i == 0, i == 1, i == 2 }, flags.Select(f => f()));
			Input.SetPointer(at[i], false);
			Engine.Frame();
			Assert.DoesNotContain(true, flags.Select(f => f()));
		}
	}
}
