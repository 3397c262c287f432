/*
 * Turns a set of boolean body inputs and the latest ZombieBrain output into one output state for
 * the zombie. Callers change inputs through InputChange and InputBrainOutputChange, which only
 * mark the state dirty. UpdateReaction then recomputes once, passes the result to ZombieAudioPlay
 * and reports whether it ran; Output returns the last result. Death ranks first, then ending a
 * meal, falling, being hit and finally the brain's current behaviour, most with a crawling
 * variant.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class ZombieSpinalCord
{
    public enum EInput
    {
        ROTATE,
        HIT,
        FALL,
        CRAWL,
        DEATH,
        EAT_STARTED,

        /// <summary>
        /// This value sizes the inputs array, so new inputs belong above it.
        /// </summary>
        LENGTH_ENUM
    }

    public enum EOutput
    {

        EAT_START,
        EAT_LOOP,
        EAT_END,

        CRAWL_ATTACK,
        CRAWL_MOVE,
        CRAWL_IDLE,
        CRAWL_DEATH,
        CRAWL_ROTATE,
            
        ATTACK,
        MOVE,
        
        IDLE,
        DEATH,
        
        ROTATE,
        HIT_REACTION,
        FALL,
        
        LENGTH_ENUM
    };


    private ZombieSpinalCord.EOutput output;

    private ZombieBrain.EOutput brainOutput;

    private ZombieAudioPlay audioPlay;

    /// <summary>
    /// Starts true so that the constructor's UpdateReaction computes IDLE from all-false inputs and
    /// an IDLER brain, and notifies the audio.
    /// </summary>
    private bool needUpdate = true;
    private bool[] inputs;

    public ZombieSpinalCord(ZombieAudioPlay audioPlay_)
    {
        this.audioPlay = audioPlay_;
        this.inputs = new bool[(int)ZombieSpinalCord.EInput.LENGTH_ENUM];
        for (int i = 0; i < inputs.Length; i++)
        {
            this.inputs[i] = false;
        }
        this.output = ZombieSpinalCord.EOutput.IDLE;
        this.brainOutput = ZombieBrain.EOutput.IDLER;
        this.UpdateReaction();
    }


    public void InputChange(ZombieSpinalCord.EInput input, bool state)
    {
        // Any call marks the state dirty, even when the value is unchanged.
        inputs[(int)input] = state;
        needUpdate = true;
    }
    public void InputBrainOutputChange(ZombieBrain.EOutput output_)
    {
        brainOutput = output_;
        needUpdate = true;
    }

    public bool GetInput(EInput input)
    {
        return inputs[(int)input];
    }

    public bool UpdateReaction()
    {
        if(needUpdate)
        {
            Reaction();

            // The audio hears every recompute, whether or not the output changed.
            this.audioPlay.OnEventSpinalCord(output);
            needUpdate = false;

            return true;
        }

        return false;
    }

    public ZombieSpinalCord.EOutput Output()
    {
        return this.output;
    }

    private void Reaction()
    {
        ZombieSpinalCord.EOutput oldOutput = this.output;


        // Death overrides every input and only chooses between standing and crawling death.
        if( brainOutput == ZombieBrain.EOutput.DEADER )
        {
            if (!inputs[(int)EInput.CRAWL]) output = ZombieSpinalCord.EOutput.DEATH;
            else output = ZombieSpinalCord.EOutput.CRAWL_DEATH;
        }
        else if ((oldOutput == ZombieSpinalCord.EOutput.EAT_LOOP || oldOutput == ZombieSpinalCord.EOutput.EAT_START)
            && brainOutput != ZombieBrain.EOutput.EATER)
        {
            // This runs for one recompute only: next time, oldOutput is EAT_END, so the later
            // rules choose the output.
            output = ZombieSpinalCord.EOutput.EAT_END;
        }
        else if(inputs[(int)EInput.FALL] && !inputs[(int)EInput.CRAWL])
        {
            // Falling is ignored while crawling, and a hit is ignored while crawling or falling.
            output = ZombieSpinalCord.EOutput.FALL;
        }
        else if(inputs[(int)EInput.HIT] && !inputs[(int)EInput.CRAWL] && !inputs[(int)EInput.FALL])
        {
            output = ZombieSpinalCord.EOutput.HIT_REACTION;
        }
        else
        {
            switch(brainOutput)
            {
                case ZombieBrain.EOutput.ATTAKER:
                    if (!inputs[(int)EInput.CRAWL]) output = ZombieSpinalCord.EOutput.ATTACK;
                    else output = ZombieSpinalCord.EOutput.CRAWL_ATTACK;
                    break;
                case ZombieBrain.EOutput.EATER:
                    // A crawling eater keeps its previous output; EAT_STARTED picks the loop over
                    // the start.
                    if(!inputs[(int)EInput.CRAWL])
                    {
                        if (!inputs[(int)EInput.EAT_STARTED]) output = ZombieSpinalCord.EOutput.EAT_START;
                        else output = ZombieSpinalCord.EOutput.EAT_LOOP;
                    }
                    break;
                case ZombieBrain.EOutput.WANDER:
                case ZombieBrain.EOutput.RELOCATION_TO_EAT:
                case ZombieBrain.EOutput.RELOCATION_TO_PLAYER:
                case ZombieBrain.EOutput.RELOCATION_FROM_COLLISION:
                    if (!inputs[(int)EInput.ROTATE])
                    {
                        if (!inputs[(int)EInput.CRAWL]) output = ZombieSpinalCord.EOutput.MOVE;
                        else output = ZombieSpinalCord.EOutput.CRAWL_MOVE;
                    }
                    else
                    {
                        if (!inputs[(int)EInput.CRAWL]) output = ZombieSpinalCord.EOutput.ROTATE;
                        else output = ZombieSpinalCord.EOutput.CRAWL_ROTATE;
                    }
                    break;
                case ZombieBrain.EOutput.IDLER:
                    if (!inputs[(int)EInput.CRAWL]) output = ZombieSpinalCord.EOutput.IDLE;
                    else output = ZombieSpinalCord.EOutput.CRAWL_IDLE;
                    break;
                // Any other brain output also keeps the previous output.
                default:
                    break;
            }
        }

    }
}
