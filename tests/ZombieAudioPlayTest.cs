/*
 * Checks that ZombieAudioPlay answers hit, blow, brain and spinal cord messages with one-shot
 * sounds, each on its own One shot audio object. Played lists each live source as name, clip and
 * volume; clips last 0.5 s, so all five sound at 0.4 s and are gone by 0.6 s.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using B = ZombieBrain.EOutput;
using S = ZombieSpinalCord.EOutput;

public class ZombieAudioPlayTest
{
	[Fact]
	public void PlaysEachEventsClipOnItsOwnObject()
	{
		ZombieAudioPlay z = null;
		AudioClip C(string n) => new AudioClip(n, 0.5f);
		Level.Load(() =>
		{
			z = Level.Object("Zombie", Vector3.zero).AddComponent<ZombieAudioPlay>();
			(z.hitClip, z.hitVolume, z.blowClip, z.blowVolume) = (C("h"), 1, C("b"), 2);
			// Both WANDER entries play, in list order, while the IDLER and IDLE entries stay
			// silent.
			z.brainEventsAudio = new[] { (B.WANDER, "x", 3), (B.IDLER, "n", 9), (B.WANDER, "z", 4) }
				.Select(e => new ZombieAudioPlay.BrainAudio { onEvent = e.Item1, clip = C(e.Item2), volume = e.Item3 }).ToArray();
			z.spinalCordEventsAudio = new[] { (S.IDLE, "n", 9), (S.MOVE, "y", 5) }
				.Select(e => new ZombieAudioPlay.SpinalCordAudio { onEvent = e.Item1, clip = C(e.Item2), volume = e.Item3 }).ToArray();
		});
		z.gameObject.SendMessage("OnHit", null);
		z.gameObject.SendMessage("OnBlow", null);
		z.gameObject.SendMessage("OnEventBrain", B.WANDER);
		z.gameObject.SendMessage("OnEventSpinalCord", S.MOVE);
		string Played() => string.Join(" ", Object.FindObjectsOfType(typeof(AudioSource)).Select(o => (AudioSource)o).Select(s => s.name + ":" + s.clip.name + s.volume));
		Engine.Run(0.4f);
		Assert.Equal(string.Join(" ", "h1 b2 x3 z4 y5".Split(' ').Select(p => "One shot audio:" + p)), Played());
		Engine.Run(0.2f);
		Assert.Equal("", Played());
	}
}
