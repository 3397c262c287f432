/*
 * Checks that eight boxes with RandomMaterial each swap their material for one of three
 * alternates; seed 3 is set in the builder before the components are added, so all three
 * alternates turn up.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RandomMaterialTest
{
	[Fact]
	public void AwakePicksOneOfTheAlternates()
	{
		var alternates = new[] { new Material("a"), new Material("b"), new Material("c") };
		var renderers = new Renderer[8];
		Level.Load(() =>
		{
			Random.seed = 3;
			for (int i = 0; i < renderers.Length; i++)
			{
				var go = Level.Object("Box" + i, Vector3.zero);
				renderers[i] = go.AddComponent<Renderer>();
				renderers[i].material = new Material("original");
				go.AddComponent<RandomMaterial>().alternateMaterials = alternates;
			}
		});
		Assert.All(renderers, r => Assert.Contains(r.material, alternates));
		Assert.Equal(3, renderers.Select(r => r.material).Distinct().Count());
	}
}
