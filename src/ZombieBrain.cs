/*
 * Chooses one high-level behaviour for a zombie from a set of boolean inputs. It recomputes only
 * after an input changes, then passes the result to the spinal cord and the audio player. Reaction
 * checks its rules in a fixed priority order: death, attack, eating, collision avoidance, heading
 * to food, heading to the player, and finally a random choice between wandering and idling.
 */
using UnityEngine;

public class ZombieBrain {
	public enum EInput
	{
		VISIBLE_PLAYER = 0,
		VISIBLE_EAT,
		NEAR_PLAYER,
		NEAR_EAT,
		FREE_EAT,
		CRAWL,
		DEATH,
		COLLISION,
		LENGTH_ENUM
	};
	public enum EOutput
	{
		IDLER = 0,
		WANDER,
		RELOCATION_TO_EAT,
		RELOCATION_TO_PLAYER,
		RELOCATION_FROM_COLLISION,
		EATER,
		ATTAKER,
		DEADER
	};
	
	private EOutput output;
	private ZombieSpinalCord spinalCord;
	private ZombieAudioPlay audioPlay;
	private bool[] inputs = new bool[(int)EInput.LENGTH_ENUM];
	private bool ignoreEat;
	private bool ignorePlayer;
	private bool needUpdate = true;
	
	public ZombieBrain(ZombieSpinalCord spinalCord_, ZombieAudioPlay audioPlay_){
		audioPlay = audioPlay_;
		spinalCord = spinalCord_;
		
		for(int i = 0; i < inputs.Length; i++){
			inputs[i] = false;
		}
		output = EOutput.IDLER;
		// With every input false, this first reaction falls through to the random wander or idle
		// choice. ignoreEat and ignorePlayer are assigned only afterwards.
		UpdateReaction();
		
		// About one zombie in four ignores distant food and one in five ignores a visible player,
		// but they still eat or attack when already near.
		ignoreEat = (Random.Range(0, 4) < 1);
		ignorePlayer = (Random.Range(0, 5) < 1);
	}
	
	public void InputChange(EInput input, bool state){
		inputs[(int)input] = state;
		needUpdate = true;
	}
	
	public void UpdateReaction(){
		if (needUpdate)
		{
			Reaction();
			spinalCord.InputBrainOutputChange(output);
			audioPlay.OnEventBrain(output);
			needUpdate = false;
		}
	}
	
	public bool GetInput(EInput input){
		return inputs[(int)input];
	}
	
	public EOutput Output(){
		return output;
	}
	
	private void Reaction(){
		EOutput oldOutput = output;
		
		if (inputs[(int)EInput.DEATH])
		{
			output = EOutput.DEADER;
			return;
		}
		
		if (inputs[(int)EInput.VISIBLE_PLAYER] && inputs[(int)EInput.NEAR_PLAYER])
		{
			output = EOutput.ATTAKER;
			return;
		}
		
		if (inputs[(int)EInput.VISIBLE_EAT] && inputs[(int)EInput.NEAR_EAT])
		{
			// A zombie that is already eating keeps eating after its own count makes FREE_EAT
			// false. A crawling zombie never eats.
			if (inputs[(int)EInput.FREE_EAT] || (oldOutput == EOutput.EATER))
			{
				if (!inputs[(int)EInput.CRAWL])
				{
					output = EOutput.EATER;
					return;
				}
			}
		}
		
		if (inputs[(int)EInput.COLLISION])
		{
			output = EOutput.RELOCATION_FROM_COLLISION;
			return;
		}
		
		if ((inputs[(int)EInput.VISIBLE_EAT]) &&
			(inputs[(int)EInput.FREE_EAT]) && 
			(!inputs[(int)EInput.CRAWL]) &&
			(!ignoreEat))
		{
			output = EOutput.RELOCATION_TO_EAT;
			return;
		}

		if ((inputs[(int)EInput.VISIBLE_PLAYER]) && (!ignorePlayer))
		{
			output = EOutput.RELOCATION_TO_PLAYER;
			return;
		}
		
		// Random.Range(0, 2) returns 0 or 1, so with no other rule matching, wandering and idling
		// are equally likely on each recompute.
		if (Random.Range(0, 2) == 0)
		{
			output = EOutput.WANDER;
			return;
		}
		
		output = EOutput.IDLER;
		return;
	}
}
