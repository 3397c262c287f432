/*
 * Loads a Roads level under nine seeds, checking that each start copies exactly one of three road
 * prefabs, found by its (Clone) name, and that the seeds do not all pick the same road.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RoadsTest
{
	[Fact]
	public void CopiesOneRandomRoadAtStart()
	{
		var picked = new HashSet<string>();
		for (int seed = 0; seed < 9; seed++)
		{
			Level.Load(() =>
			{
				Random.seed = seed;
				Level.Object("Roads", Vector3.zero).AddComponent<Roads>().roads = new[] { "a", "b", "c" }.Select(n => Engine.Prefab(n).transform).ToArray();
			});
			Engine.Frame();
			var copies = new[] { "a", "b", "c" }.Where(n => GameObject.Find(n + "(Clone)") != null).ToList();
			Assert.Single(copies);
			picked.Add(copies[0]);
		}
		Assert.True(picked.Count > 1);
	}
}
