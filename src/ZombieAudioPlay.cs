/*
 * Plays zombie sounds as one-shot audio objects at the zombie's current position. It has fixed
 * clips for being hit and for landing a blow, plus inspector lists that map brain and spinal-cord
 * outputs to clips. Every list entry whose onEvent matches the reported output is played, so
 * matching entries all sound together.
 */
using UnityEngine;

public class ZombieAudioPlay : MonoBehaviour {
	public enum EEvents : int
	{
		HIT = 0,
		DEATH,
		ATTACK,
		LENGTH_ENUM
	};
	
	public AudioClip hitClip;
	public float hitVolume;
	
	public AudioClip blowClip;
	public float blowVolume;
	
	[System.Serializable]
	public class SpinalCordAudio
	{
		public ZombieSpinalCord.EOutput onEvent;
		public AudioClip clip;
		public float volume;
	}
	public SpinalCordAudio[] spinalCordEventsAudio;
	
	[System.Serializable]
	public class BrainAudio
	{
		public ZombieBrain.EOutput onEvent;
		public AudioClip clip;
		public float volume;
	}
	public BrainAudio[] brainEventsAudio;
	
	
	
	public void OnHit()
	{
		PlayAudioClip(hitClip, hitVolume);
	}
	
	public void OnBlow()
	{
		PlayAudioClip(blowClip, blowVolume);
	}
	
	public void OnEventBrain(ZombieBrain.EOutput event_)
	{
		// The brain calls this only after an input change, so the same output can sound again on
		// later changes.
		foreach (BrainAudio ba in brainEventsAudio)
		{
			if (ba.onEvent == event_)
				PlayAudioClip(ba.clip, ba.volume);
		}
	}
	
	public void OnEventSpinalCord(ZombieSpinalCord.EOutput event_)
	{
		foreach (SpinalCordAudio sca in spinalCordEventsAudio)
		{
			if (sca.onEvent == event_)
				PlayAudioClip(sca.clip, sca.volume);
		}
	}
	
	/// <summary>
	/// Each sound gets its own new object, placed once and removed after the clip's length, so it
	/// does not follow the zombie.
	/// </summary>
	private AudioSource PlayAudioClip(AudioClip clip, float volume) {
		var go = new GameObject("One shot audio");
		go.transform.position = gameObject.transform.position;
		var source = go.AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = volume;
		source.rolloffMode = AudioRolloffMode.Linear;
		source.Play();
		Destroy(go, clip.length);

		return source;
	}
	
}
