/*
 * Checks that Quit keeps the engine running until the escape key is down for a frame.
 */
using UnityEngine;
using Xunit;

public class QuitTest
{
	[Fact]
	public void EscapeQuits()
	{
		Level.Load(() => Level.Object("Quit", Vector3.zero).AddComponent<Quit>());
		Engine.Run(0.1f);
		Assert.True(Engine.running);
		Input.SetKey("escape", true);
		Engine.Frame();
		Assert.False(Engine.running);
	}
}
