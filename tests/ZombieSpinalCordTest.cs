/*
 * Checks ZombieSpinalCord's choice of state. Is sets the brain's output and toggles the listed
 * inputs, so inputs carry over from call to call.
 */
using UnityEngine;
using Xunit;
using B = ZombieBrain.EOutput;
using I = ZombieSpinalCord.EInput;
using S = ZombieSpinalCord.EOutput;

public class ZombieSpinalCordTest
{
	[Fact]
	public void PicksTheStateByPriority()
	{
		ZombieAudioPlay audio = null;
		Level.Load(() => audio = Level.Object("Zombie", Vector3.zero).AddComponent<ZombieAudioPlay>());
		var c = new ZombieSpinalCord(audio);
		// The brain sends b and the inputs listed flip, then the state must be s.
		void Is(S s, B b, params I[] flip)
		{
			c.InputBrainOutputChange(b);
			foreach (var i in flip) c.InputChange(i, !c.GetInput(i));
			c.UpdateReaction();
			Assert.Equal(s, c.Output());
		}
		Is(S.ATTACK, B.ATTAKER);
		Is(S.MOVE, B.RELOCATION_TO_PLAYER);
		Is(S.ROTATE, B.WANDER, I.ROTATE);
		Is(S.IDLE, B.IDLER);
		Is(S.EAT_START, B.EATER);
		Is(S.EAT_LOOP, B.EATER, I.EAT_STARTED);
		Is(S.DEATH, B.DEADER);
		// EAT_STARTED is still on, so EATER after DEATH resumes EAT_LOOP rather than EAT_START.
		Is(S.EAT_LOOP, B.EATER);
		Is(S.EAT_END, B.IDLER, I.FALL, I.HIT);
		// Inputs and brain output match the call before, yet EAT_END gives way to FALL, so the
		// state depends on more than the inputs.
		Is(S.FALL, B.IDLER);
		Is(S.HIT_REACTION, B.IDLER, I.FALL);
		Is(S.CRAWL_IDLE, B.IDLER, I.CRAWL);
		Is(S.CRAWL_ATTACK, B.ATTAKER, I.FALL);
		Is(S.CRAWL_ROTATE, B.RELOCATION_FROM_COLLISION);
		Is(S.CRAWL_MOVE, B.RELOCATION_TO_EAT, I.ROTATE);
		Is(S.CRAWL_MOVE, B.EATER);
		Is(S.CRAWL_DEATH, B.DEADER);
	}
}
