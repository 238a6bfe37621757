/*
 * Runs an enemy's state machine. SetCurrentState switches the tween, the collider and the frozen
 * effect on each change. EnemyAction deals contact damage, and Update drives the retreat. Enabling
 * the object resets it to normal, and hiding, dying or a finished retreat hand it to
 * DREnemyMgr.DeleteEnemy.
 */
using UnityEngine;

public class DREnemy : MonoBehaviour
{
	public enum DRENEMY_TYPE
	{
		DRENEMY_TYPE_NONE = 0,
		DRENEMY_TYPE_MOLE,
	}

	public enum DRENEMY_STATE
	{
		DRENEMY_STATE_NORMAL = 0,
		DRENEMY_STATE_FROZEN,		// 얼음폭탄: 멈춤, 부딪히면 죽음
		DRENEMY_STATE_REVERSEMOVE,	// 뒤로 물러남
		DRENEMY_STATE_EAT,			// 펫에게 먹히는 중
		DRENEMY_STATE_HIDEDESTROY,	// 사라짐
		DRENEMY_STATE_DIE,
	}

	public DRENEMY_TYPE enemyType = DRENEMY_TYPE.DRENEMY_TYPE_MOLE;
	public int Damage = 10;
	public Transform FrozenEffect;
	public float ReverseMoveSpeed = 10.0f;
	public float ReverseMoveTime = 1.0f;

	private DRENEMY_STATE currentState = DRENEMY_STATE.DRENEMY_STATE_NORMAL;
	private Transform frozenEffectObj = null;
	private float reverseMoveTime = 0.0f;

	// 풀에서 다시 꺼내질 때
	void OnEnable()
	{
		currentState = DRENEMY_STATE.DRENEMY_STATE_NORMAL;
	}

	public DRENEMY_STATE GetCurrentState()
	{
		return currentState;
	}

	public void SetCurrentState(DRENEMY_STATE state)
	{
		// Leaving the frozen state stops its effect and clears the handle, so a later freeze plays
		// a new one.
		if(currentState == DRENEMY_STATE.DRENEMY_STATE_FROZEN && state != DRENEMY_STATE.DRENEMY_STATE_FROZEN)
		{
			DREffectMgr.instance.StopMoleFrozenEffect(frozenEffectObj);
			frozenEffectObj = null;
		}

		currentState = state;

		iTween tween = GetComponent<iTween>();

		switch(state)
		{
		case DRENEMY_STATE.DRENEMY_STATE_NORMAL:
			if(tween != null)
				tween.enabled = true;
			break;
		case DRENEMY_STATE.DRENEMY_STATE_FROZEN:
			if(tween != null)
				tween.enabled = false;
			// The null check keeps a repeated freeze from stacking a second effect.
			if(frozenEffectObj == null)
				frozenEffectObj = DREffectMgr.instance.PlayMoleFrozenEffect(FrozenEffect, transform);
			break;
		case DRENEMY_STATE.DRENEMY_STATE_EAT:
			if(tween != null)
				tween.enabled = false;
			collider.enabled = false;
			break;
		case DRENEMY_STATE.DRENEMY_STATE_REVERSEMOVE:
			// The tween is destroyed rather than paused, and the collider is turned off, so that
			// Update alone moves the retreating enemy and it can't hit again.
			if(tween != null)
				Destroy(tween);
			collider.enabled = false;
			reverseMoveTime = ReverseMoveTime;
			break;
		case DRENEMY_STATE.DRENEMY_STATE_HIDEDESTROY:
		case DRENEMY_STATE.DRENEMY_STATE_DIE:
			DREnemyMgr.instance.DeleteEnemy(gameObject);
			break;
		}
	}

	// 플레이어와 부딪혔을 때
	public void EnemyAction()
	{
		// Frozen, eaten or retreating enemies do no harm.
		if(currentState != DRENEMY_STATE.DRENEMY_STATE_NORMAL)
			return;

		float damage = Damage;
		// The relic cut always applies. The ratio cut, voices and effect apply only without god
		// mode or a shield. For example, 10 minus a relic cut of 2 is 8, and a ratio of 0.25 then
		// leaves 6, which DecrHP gets truncated to an int.
		damage -= DRGameMgr.instance.GetReduceDmgNPCFromRelic(damage);

		if(damage > 0f && DRGameMgr.instance.IsGod() == false && DRGameMgr.instance.GetPlayer().GetShieldCount() <= 0)
		{
			damage -= DRGameMgr.instance.GetDamageReduceRatio() * damage;
			DRPlayVoiceMgr.instance.PlayVoice(DRGameMgr.instance.characterTableData[DRGameMgr.instance.GetCurrentPlayCharacterIndex()].Audio_link, DRPlayVoiceMgr.eStatusVoice.MoleDamage, false);
			DRPlayVoiceMgr.instance.PlayVoice(DRGameMgr.instance.petTableData[DRGameMgr.instance.GetEquipPet().index].Audio_link, DRPlayVoiceMgr.eStatusVoice.MoleDamage, true);
			DRDamageEffect.instance.OnDamageEffect();
		}

		DRGameMgr.instance.GetPlayer().DecrHP((int)damage);

		if(damage > 0f)
		{
			DRGameMgr.instance.InstanceGod();
		}
	}

	void Update()
	{
		if(currentState != DRENEMY_STATE.DRENEMY_STATE_REVERSEMOVE || DRGameMgr.instance.IsGamePause())
			return;

		// 플레이어 반대 방향으로 물러난다
		Vector3 dir = transform.position - DRGameMgr.instance.GetPlayer().GetTransform().position;
		dir.y = 0;
		// Dividing by the horizontal length moves the enemy ReverseMoveSpeed units per second
		// straight away from the player. A zero length skips the step.
		float length = Mathf.Sqrt(dir.x * dir.x + dir.z * dir.z);
		if(length > 0f)
		{
			transform.position += dir * (ReverseMoveSpeed * Time.deltaTime / length);
		}

		// The countdown sits after the pause check, so a paused game holds the retreat.
		reverseMoveTime -= Time.deltaTime;
		if(reverseMoveTime <= 0f)
		{
			DREnemyMgr.instance.DeleteEnemy(gameObject);
		}
	}
}
