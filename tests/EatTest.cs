/*
 * With the player at the origin, one frame should drop the food at z 80 from height 3 to the
 * ground and remove the food at z 101. The null checks rely on == treating destroyed objects as
 * null.
 */
using UnityEngine;
using Xunit;

public class EatTest
{
	[Fact]
	public void DropsToTheGroundAndGoesWhenFar()
	{
		GameObject near = null, far = null;
		Level.Load(() =>
		{
			Level.Object("Player", Vector3.zero, "Player");
			near = Level.Object("Food", new Vector3(0, 3, 80));
			near.AddComponent<Eat>();
			far = Level.Object("Food", new Vector3(0, 3, 101));
			far.AddComponent<Eat>();
		});
		Engine.Frame();
		Assert.Equal(new Vector3(0, 0, 80), near.transform.position);
		Assert.True(near != null);
		Assert.True(far == null);
	}
}
