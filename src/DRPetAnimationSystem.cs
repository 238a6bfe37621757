/*
 * Drives a pet's legacy Animation component from a state enum, mapping each state to an
 * inspector-assigned clip and blocking interruptions with a per-state priority table. Awake fills
 * the table, Start sets the move clip to loop, and Update clears the remembered state once nothing
 * is playing. PlayAnimation switches clips at once, but only when the game is not over and the new
 * priority is not lower than the current one. PlayQueueAnimation skips the priority check and
 * queues the clip behind those already running, swapping move for emotion2 during nitro.
 */
using UnityEngine;

public class DRPetAnimationSystem : MonoBehaviour {
	
	public enum DRPET_ANIM_STATE
	{
		DRPET_ANIM_STATE_UNKNOWN = 0,
		DRPET_ANIM_STATE_CREATE,
		DRPET_ANIM_STATE_IDLE,
		DRPET_ANIM_STATE_REST,
		DRPET_ANIM_STATE_MOVE,
		DRPET_ANIM_STATE_DIE,
		DRPET_ANIM_STATE_FUNC1,
		DRPET_ANIM_STATE_FUNC2,
		DRPET_ANIM_STATE_EMOTION1,
		DRPET_ANIM_STATE_EMOTION2,
		DRPET_ANIM_STATE_EMOTION3
	}
	
	public AnimationClip AnimCreate;
	public AnimationClip AnimIdle;
	public AnimationClip AnimRest;
	public AnimationClip AnimMove;
	public AnimationClip AnimDie;
	public AnimationClip AnimFunc1;
	public AnimationClip AnimFunc2;
	public AnimationClip AnimEmotion1;
	public AnimationClip AnimEmotion2;
	public AnimationClip AnimEmotion3;
	
	public GameObject AttachEffect1;
	public GameObject AttachEffectNode1;
	
	/// <summary>
	/// Indexed by the enum's int value and sized to EMOTION3 + 1, so every member has a slot only
	/// while EMOTION3 stays the last member.
	/// </summary>
	int[] animationPriority;
	
	/// <summary>
	/// Starts as UNKNOWN (the enum's zero value), whose priority is 0, so the first PlayAnimation
	/// call always passes the priority check.
	/// </summary>
	DRPET_ANIM_STATE currentAnimState;
	
	void Awake()
	{
		animationPriority = new int[(int)DRPET_ANIM_STATE.DRPET_ANIM_STATE_EMOTION3+1];
		animationPriority[(int)DRPET_ANIM_STATE.DRPET_ANIM_STATE_UNKNOWN] = 0;
		animationPriority[(int)DRPET_ANIM_STATE.DRPET_ANIM_STATE_CREATE] = 0;
		animationPriority[(int)DRPET_ANIM_STATE.DRPET_ANIM_STATE_EMOTION3] = 8;
		animationPriority[(int)DRPET_ANIM_STATE.DRPET_ANIM_STATE_IDLE] = 0;
		animationPriority[(int)DRPET_ANIM_STATE.DRPET_ANIM_STATE_REST] = 0;
		
		// A higher number wins. For example, while FUNC1 (10) is current, EMOTION2 (9) is refused
		// unless forced, but DIE (11) gets through.
		animationPriority[(int)DRPET_ANIM_STATE.DRPET_ANIM_STATE_FUNC1] = 10;
		animationPriority[(int)DRPET_ANIM_STATE.DRPET_ANIM_STATE_FUNC2] = 10;
		animationPriority[(int)DRPET_ANIM_STATE.DRPET_ANIM_STATE_EMOTION1] = 7;
		animationPriority[(int)DRPET_ANIM_STATE.DRPET_ANIM_STATE_EMOTION2] = 9;		
		animationPriority[(int)DRPET_ANIM_STATE.DRPET_ANIM_STATE_MOVE] = 0;
		animationPriority[(int)DRPET_ANIM_STATE.DRPET_ANIM_STATE_DIE] = 11;
	}
	
	public void Reset()
	{
		currentAnimState = DRPET_ANIM_STATE.DRPET_ANIM_STATE_UNKNOWN;
	}
	
	void Update()
	{
		// Once no clip plays, the state drops back to UNKNOWN so lower-priority requests can run
		// again. Without this, a finished high-priority clip would block them indefinitely.
		if (!animation.isPlaying)
		{
			Reset();
		}
		// Also records MOVE when the move clip was started through PlayQueueAnimation, which never
		// updates currentAnimState itself.
		if (AnimMove != null && animation.IsPlaying(AnimMove.name))
		{
			currentAnimState = DRPET_ANIM_STATE.DRPET_ANIM_STATE_MOVE;	
		}
		if (AnimEmotion2 != null)
		{
			// Turns the emotion2 clip back to looping whenever it is not playing. This undoes the
			// Once mode that a non-looping PlayAnimation request sets.
			if (!animation.IsPlaying(AnimEmotion2.name))
			{
				this.gameObject.animation[AnimEmotion2.name].wrapMode = WrapMode.Loop;
			}
		}
	}
	
	void Start()
	{
		if (AnimMove != null)
		{
			// The indexer gives no usable state when the component lacks a clip of that name, and
			// the bool check skips it.
			if (animation[AnimMove.name])
			{
				animation[AnimMove.name].wrapMode = WrapMode.Loop;
			}
		}
	}
	
	public void PlayAnimation(DRPET_ANIM_STATE state, bool bForce = false, bool bNotLoop = false, int heldEffectPetIndex = 0)
	{
		if (DRGameMgr.instance.IsDead() && !bForce)
		{
			return;
		}
		
		// Equal priority passes, so re-requesting EMOTION1 during EMOTION1 restarts it, while
		// EMOTION1 (7) during EMOTION3 (8) is dropped.
		if (animationPriority[(int)state] < animationPriority[(int)currentAnimState] && !bForce)
		{
			return;
		}
		
		// The wrap mode is set before Play, so this single run ends instead of looping. Update
		// restores Loop after it stops.
		if (state == DRPET_ANIM_STATE.DRPET_ANIM_STATE_EMOTION2 && AnimEmotion2 != null && bNotLoop)
		{
			this.gameObject.animation[AnimEmotion2.name].wrapMode = WrapMode.Once;
		}
		
		switch (state)
		{
			case DRPET_ANIM_STATE.DRPET_ANIM_STATE_CREATE:
				if (AnimCreate != null)
				{
					this.gameObject.animation.Play(AnimCreate.name, PlayMode.StopAll);
				}
				break;
			case DRPET_ANIM_STATE.DRPET_ANIM_STATE_IDLE:
				if (AnimIdle != null)
				{
					this.gameObject.animation.Play(AnimIdle.name, PlayMode.StopAll);
				}
				break;
			case DRPET_ANIM_STATE.DRPET_ANIM_STATE_REST:
				if (AnimRest != null)
				{
					this.gameObject.animation.Play(AnimRest.name, PlayMode.StopAll);
				}
				break;
			case DRPET_ANIM_STATE.DRPET_ANIM_STATE_MOVE:
				if (AnimMove != null)
				{
					this.gameObject.animation.Play(AnimMove.name, PlayMode.StopAll);
				}
				break;
			case DRPET_ANIM_STATE.DRPET_ANIM_STATE_DIE:
				if (AnimDie != null)
				{
					this.gameObject.animation.Play(AnimDie.name, PlayMode.StopAll);
				}
				break;
			case DRPET_ANIM_STATE.DRPET_ANIM_STATE_FUNC1:
				// The cut scene starts even when no FUNC1 clip is assigned.
				DREffectMgr.instance.PlayPetFuncCutScene(true, heldEffectPetIndex);
				if (AnimFunc1 != null)
				{
					this.gameObject.animation.Play(AnimFunc1.name, PlayMode.StopAll);
				}
				break;
			case DRPET_ANIM_STATE.DRPET_ANIM_STATE_FUNC2:
				if (AnimFunc2 != null)
				{
					this.gameObject.animation.Play(AnimFunc2.name, PlayMode.StopAll);
				}
				break;
			case DRPET_ANIM_STATE.DRPET_ANIM_STATE_EMOTION1:
				if (AnimEmotion1 != null)
				{
					this.gameObject.animation.Play(AnimEmotion1.name, PlayMode.StopAll);
				}
				break;
			case DRPET_ANIM_STATE.DRPET_ANIM_STATE_EMOTION2:
				if (AnimEmotion2 != null)
				{
					this.gameObject.animation.Play(AnimEmotion2.name, PlayMode.StopAll);
				}
				break;
			case DRPET_ANIM_STATE.DRPET_ANIM_STATE_EMOTION3:
				if (AnimEmotion3 != null)
				{
					this.gameObject.animation.Play(AnimEmotion3.name, PlayMode.StopAll);
				}
				break;
		}
		
		// The state is stored even when the clip is null. A missing high-priority clip therefore
		// still blocks lower requests until Update sees nothing playing.
		currentAnimState = state;
	}
	
	/// <summary>
	/// Applies no priority check and leaves currentAnimState unchanged, so queued clips never block
	/// PlayAnimation.
	/// </summary>
	public void PlayQueueAnimation(DRPET_ANIM_STATE state, bool bForce = false)
	{
		if (DRGameMgr.instance.IsDead() && !bForce)
		{
			return;
		}
		
		// The nitro swap is checked only while a player exists. A queued MOVE then plays the
		// emotion2 clip, in whatever wrap mode it currently has.
		if (DRGameMgr.instance.GetPlayer() != null)
		{
			if (DRGameMgr.instance.IsNitroState())
			{
				if (state == DRPET_ANIM_STATE.DRPET_ANIM_STATE_MOVE)
				{
					state = DRPET_ANIM_STATE.DRPET_ANIM_STATE_EMOTION2;
				}
			}
		}
		
		switch (state)
		{
			case DRPET_ANIM_STATE.DRPET_ANIM_STATE_CREATE:
				if (AnimCreate != null)
				{
					// CompleteOthers holds this clip until the clips now playing finish, then it
					// starts with the given play mode.
					this.gameObject.animation.PlayQueued(AnimCreate.name, QueueMode.CompleteOthers, PlayMode.StopAll);
				}
				break;
			case DRPET_ANIM_STATE.DRPET_ANIM_STATE_IDLE:
				if (AnimIdle != null)
				{
					this.gameObject.animation.PlayQueued(AnimIdle.name, QueueMode.CompleteOthers, PlayMode.StopAll);
				}
				break;
			case DRPET_ANIM_STATE.DRPET_ANIM_STATE_REST:
				if (AnimRest != null)
				{
					this.gameObject.animation.PlayQueued(AnimRest.name, QueueMode.CompleteOthers, PlayMode.StopAll);
				}
				break;
			case DRPET_ANIM_STATE.DRPET_ANIM_STATE_MOVE:
				if (AnimMove != null)
				{
					this.gameObject.animation.PlayQueued(AnimMove.name, QueueMode.CompleteOthers, PlayMode.StopAll);
				}
				break;
			case DRPET_ANIM_STATE.DRPET_ANIM_STATE_DIE:
				if (AnimDie != null)
				{
					this.gameObject.animation.PlayQueued(AnimDie.name, QueueMode.CompleteOthers, PlayMode.StopAll);
				}
				break;
			case DRPET_ANIM_STATE.DRPET_ANIM_STATE_FUNC1:
				if (AnimFunc1 != null)
				{
					this.gameObject.animation.PlayQueued(AnimFunc1.name, QueueMode.CompleteOthers, PlayMode.StopAll);
				}
				break;
			case DRPET_ANIM_STATE.DRPET_ANIM_STATE_FUNC2:
				if (AnimFunc2 != null)
				{
					this.gameObject.animation.PlayQueued(AnimFunc2.name, QueueMode.CompleteOthers, PlayMode.StopAll);
				}
				break;
			case DRPET_ANIM_STATE.DRPET_ANIM_STATE_EMOTION1:
				if (AnimEmotion1 != null)
				{
					this.gameObject.animation.PlayQueued(AnimEmotion1.name, QueueMode.CompleteOthers, PlayMode.StopAll);
				}
				break;
			case DRPET_ANIM_STATE.DRPET_ANIM_STATE_EMOTION2:
				if (AnimEmotion2 != null)
				{
					this.gameObject.animation.PlayQueued(AnimEmotion2.name, QueueMode.CompleteOthers, PlayMode.StopAll);
				}
				break;
			case DRPET_ANIM_STATE.DRPET_ANIM_STATE_EMOTION3:
				if (AnimEmotion3 != null)
				{
					this.gameObject.animation.PlayQueued(AnimEmotion3.name, QueueMode.CompleteOthers, PlayMode.StopAll);
				}
				break;
		}
	}
}
