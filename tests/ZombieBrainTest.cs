/*
 * Checks ZombieBrain's output as inputs switch one at a time on a single brain, so each expected
 * output depends on every input set before it. On sets one input, updates and reads the output.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using I = ZombieBrain.EInput;
using O = ZombieBrain.EOutput;

public class ZombieBrainTest
{
	[Fact]
	public void ReactsToTheFirstRuleThatHolds()
	{
		ZombieAudioPlay audio = null;
		Level.Load(() => audio = Level.Object("Zombie", Vector3.zero).AddComponent<ZombieAudioPlay>());
		Random.seed = 3; // neither ignoreEat nor ignorePlayer
		var b = new ZombieBrain(new ZombieSpinalCord(audio), audio);
		O On(I i, bool s)
		{
			b.InputChange(i, s);
			b.UpdateReaction();
			return b.Output();
		}
		// With nothing set, twenty updates must give both IDLER and WANDER.
		Assert.Equal(new[] { O.IDLER, O.WANDER }, Enumerable.Range(0, 20).Select(n => On(I.COLLISION, false)).Distinct().OrderBy(o => o));
		Assert.Equal(O.RELOCATION_TO_PLAYER, On(I.VISIBLE_PLAYER, true));
		Assert.Equal(O.RELOCATION_TO_PLAYER, On(I.VISIBLE_EAT, true));
		Assert.Equal(O.RELOCATION_TO_PLAYER, On(I.CRAWL, true));
		Assert.Equal(O.RELOCATION_TO_PLAYER, On(I.FREE_EAT, true));
		Assert.Equal(O.RELOCATION_TO_EAT, On(I.CRAWL, false));
		Assert.Equal(O.RELOCATION_FROM_COLLISION, On(I.COLLISION, true));
		Assert.Equal(O.EATER, On(I.NEAR_EAT, true));
		Assert.Equal(O.EATER, On(I.FREE_EAT, false));
		Assert.Equal(O.RELOCATION_FROM_COLLISION, On(I.CRAWL, true));
		Assert.Equal(O.RELOCATION_FROM_COLLISION, On(I.CRAWL, false));
		Assert.Equal(O.EATER, On(I.FREE_EAT, true));
		Assert.Equal(O.ATTAKER, On(I.NEAR_PLAYER, true));
		// VISIBLE_EAT, FREE_EAT, COLLISION, NEAR_EAT and NEAR_PLAYER are still on, so losing
		// VISIBLE_PLAYER turns ATTAKER back into EATER.
		Assert.Equal(O.EATER, On(I.VISIBLE_PLAYER, false));
		Assert.Equal(O.DEADER, On(I.DEATH, true));
	}
}
