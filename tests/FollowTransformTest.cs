/*
 * Two FollowTransform objects track one target, which is turned 90 degrees about y and then moved.
 * Both should end at its position, but only the one with faceForward should also take its forward
 * direction.
 */
using UnityEngine;
using Xunit;

public class FollowTransformTest
{
	[Fact]
	public void CopiesPositionAndForwardOnlyWhenFacingForward()
	{
		Transform target = null;
		FollowTransform facing = null, plain = null;
		Level.Load(() =>
		{
			target = Level.Object("Target", new Vector3(1, 2, 3)).transform;
			facing = Level.Object("Facing", Vector3.zero).AddComponent<FollowTransform>();
			plain = Level.Object("Plain", Vector3.zero).AddComponent<FollowTransform>();
			facing.targetTransform = plain.targetTransform = target;
			facing.faceForward = true;
		});
		target.rotation = Quaternion.Euler(0, 90, 0);
		Engine.Frame();
		target.position = new Vector3(5, 0, -4);
		Engine.Frame();
		foreach (var f in new[] { facing, plain })
			Assert.Equal(target.position, f.transform.position);
		// Turning 90 degrees about y carries forward onto +x. The == operator allows a squared
		// difference below 1e-10, while Assert.Equal uses the exact Equals, which float rounding
		// in the rotation would fail.
		Assert.True(Vector3.right == facing.transform.forward, facing.transform.forward.ToString());
		Assert.Equal(Vector3.forward, plain.transform.forward);
	}
}
