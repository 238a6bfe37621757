/*
 * Plays and stops the dig game's visual effects through a single shared instance. Some effects are
 * spawned from the "Effect_Pool" pool and despawned back under EffectPool. Others are instantiated
 * from prefab fields and parented to a given transform. Several world-space placements shift x by
 * 200 while DRGameMgr reports fever. The magnet, drill missile, shield and nitro instances are
 * cached in fields so the matching Stop calls can find them, and Play methods that return a
 * Transform expect the caller to hand it back to the matching Stop. The HP and oxygen recovery
 * effects find UI objects by name relative to Damage_O2_Fx's parent and swap gauge sprites in
 * coroutines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DREffectMgr: MonoBehaviour {
	
	/// <summary>
	/// Parent that the Stop methods despawn pooled effects under, so it must be assigned before any
	/// of them run.
	/// </summary>
	public GameObject 			EffectPool                      = null;
	public GameObject 			shieldEffect                    = null;
	public UISprite  			shieldIcon                      = null;
	public GameObject 			sonarEffect  			        = null;
	public GameObject 			targetRelicEffect               = null;
	public GameObject  			DynamiteEffect					= null;
	public GameObject  			IcebombEffect					= null;
	/// <summary>
	/// Indexed by the index passed to PlayGettingMineral; an empty slot there plays nothing.
	/// </summary>
	public Transform[] 			gettingMineral 			        = null;
	public Transform 			breakAvatarEffect               = null;
	public Transform 			destroyStone                    = null;
	public Transform 			ImmortalEffect                  = null;
	public Transform 			magnetEffect                    = null;
	public Transform 			MagnetStormEffect               = null;
	public GameObject 			nitroEffect1                    = null;
	public GameObject 			nitroEffect2                    = null;
	public GameObject 			feverTimeDestroyStone           = null;
	public GameObject			Damage_O2_Fx					= null;
	public GameObject			RevivalEffect					= null;
	public GameObject			DodgeEffect1					= null;
	public GameObject			DodgeEffect2					= null;
	public Transform 			LightiDrillMissile				= null;
	public GameObject			HP_FinishTime_01				= null;
	public GameObject			HP_FinishTime_02				= null;
	public GameObject			HP_FinishTime_Cover				= null;
	public GameObject			HP_FinishTime_03				= null;
	public GameObject			HP_FinishTime_04				= null;
	public GameObject			CheFuncEffect1					= null;
	
	
	public GameObject			PetFuncCutScene					= null;
	public GameObject			PetFuncCutScene_HeldFx			= null;
	
	public GameObject			SpeedUpEffectBottom				= null;
	public GameObject			StartFeverEffect				= null;
	
	public Transform			MoomoosunEffect					= null;
	
	public float				FlashInterval					= 0.3f;    // 컬러링 시작시간을 결정함
	public float				FlashTime						= 0.2f;    // 컬러링되는 시간을 결정함
	

	/// <summary>
	/// Set in Start from the player's transform and head node; until both are set PlayDodgeEffect
	/// returns without doing anything.
	/// </summary>
	private Transform			DodgeEffect1AttachNode			= null;
	private Transform			DodgeEffect2AttachNode			= null;
	
	/// <summary>
	/// Holds the one live shield instance; while it is non-null PlayShieldEffect will not create
	/// another.
	/// </summary>
	private GameObject			shieldEffectObj			        = null;
	/// <summary>
	/// Only the most recent missile is kept, so a second PlayDrillMissile call replaces the
	/// reference and StopDrillMissile then despawns only the newer one.
	/// </summary>
	private Transform 			drillMissileEffectObj			= null;
	/// <summary>
	/// Only the most recent magnet instance is kept; StopMagnetEffect despawns this one.
	/// </summary>
	private Transform 			magnetEffectObj					= null;
	
	
	
	/// <summary>
	/// Filled in Start from the current pet's cut scene texture and used when PlayPetFuncCutScene
	/// gets petIndex 0.
	/// </summary>
	private		Texture2D				cutSceneFuncTexture			= null;
	public		Texture2D				TempCutSceneFucnTexture		= null;
	public Transform 			MariTransformationEffectIn		= null;
	public Transform 			MariTransformationEffectOut		= null;
	
	/// <summary>
	/// Cached on the first PlayNitro call so later calls replay the same instances instead of
	/// instantiating again; StopNitro acts only when both are set.
	/// </summary>
	private ParticleSystem			nitroParticle1				= null;
	private ParticleSystem			nitroParticle2				= null;
	
	private static DREffectMgr s_Instance  = null;
	/// <summary>
	/// Returns the cached instance, else the first DREffectMgr found in the scene, else a new
	/// GameObject carrying a fresh component whose inspector fields are all unassigned.
	/// </summary>
	public static DREffectMgr instance
	{
		get {
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(DREffectMgr)) as DREffectMgr;
			}
			
			if(s_Instance == null)
			{
				GameObject go = new GameObject("DREffectMgr");
				s_Instance = go.AddComponent(typeof(DREffectMgr)) as DREffectMgr;				
			}
			return s_Instance;
		}
	}
	
	void OnDestroy()
	{
		// Clearing the static makes the next access search the scene again instead of returning a
		// destroyed component.
		s_Instance = null;
	}
	
	// Use this for initialization
	void Start () {
		// Start claims the static slot even if the getter cached another instance earlier. It
		// reads the player and pet from DRGameMgr, so that manager must already have them when
		// this runs.
		s_Instance				= this;
		DodgeEffect1AttachNode	= DRGameMgr.instance.GetPlayer().GetTransform();
		DodgeEffect2AttachNode	= DRGameMgr.instance.GetPlayer().headNode;
		cutSceneFuncTexture		= DRGameMgr.instance.GetPet().petCutSceneTex;
	}
	
	public void StopMoleFrozenEffect(Transform effect)
	{
		if(null != effect)
		{		
			// Returns the instance to the pool and reparents it under EffectPool.
			PathologicalGames.PoolManager.Pools["Effect_Pool"].Despawn(effect, EffectPool.transform);
		}
	}
	
	/// <summary>
	/// Spawns the given prefab under parent and gives it the local position, rotation and scale of
	/// the ImmortalEffect prefab, the same placement PlayImmortalEffect uses; the returned instance
	/// is what StopMoleFrozenEffect expects back.
	/// </summary>
	public Transform PlayMoleFrozenEffect(Transform frozenEffect, Transform parent)
	{
		if(null != frozenEffect)
		{		
			Transform effectObejct = PathologicalGames.PoolManager.Pools["Effect_Pool"].Spawn(frozenEffect, parent);
			
			Vector3 pos 		= ImmortalEffect.transform.localPosition; 
			Vector3 euler 		= ImmortalEffect.transform.localEulerAngles; 
			Vector3 scale 		= ImmortalEffect.transform.localScale;
			// Setting parent keeps the world placement and rewrites the local values, so the saved
			// locals are written after it to place the effect relative to the new parent.
			effectObejct.transform.parent 		= parent;
			effectObejct.transform.localScale 	= scale;
			effectObejct.transform.localEulerAngles = euler;
			effectObejct.transform.localPosition = pos;
			
			return effectObejct;
		}
		
		return null;
	}
	
	public void PlayBreakAvatarEffect(Vector3 pos)
	{
		if(null != breakAvatarEffect)
		{	
			// Placed in world space with unit scale and no rotation rather than under a parent.
			Transform effectObejct = PathologicalGames.PoolManager.Pools["Effect_Pool"].Spawn(breakAvatarEffect);
			effectObejct.transform.localScale 	= new Vector3(1f, 1f, 1f);
			effectObejct.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
			// Vector3 is a value type, so the shift changes only this copy, not the caller's; e.g.
			// x 50 becomes 250 during fever.
			if(DRGameMgr.instance.IsFever())
			{
				pos.x += 200f;
			}
			effectObejct.transform.position = pos;
		}
	}
	
	public void PlayMagnetStormEffect(Vector3 pos)
	{
		if(null != MagnetStormEffect)
		{	
			Transform effectObejct = PathologicalGames.PoolManager.Pools["Effect_Pool"].Spawn(MagnetStormEffect);
			// Unlike the other world-space effects, this one is set to scale 2 on every axis.
			effectObejct.transform.localScale 	= new Vector3(2f, 2f, 2f);
			effectObejct.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
			
			if(DRGameMgr.instance.IsFever())
			{
				pos.x += 200f;
			}
			
			effectObejct.transform.position = pos;
		}
	}
	
	public void StopImmortalEffect(Transform effect)
	{
		if(null != effect)
		{		
			PathologicalGames.PoolManager.Pools["Effect_Pool"].Despawn(effect, EffectPool.transform);
		}
	}
	
	/// <summary>
	/// Returns the spawned instance; keep it and pass it to StopImmortalEffect to despawn it.
	/// </summary>
	public Transform PlayImmortalEffect(Transform parent)
	{
		if(null != ImmortalEffect)
		{		
			Transform effectObejct = PathologicalGames.PoolManager.Pools["Effect_Pool"].Spawn(ImmortalEffect, parent);
			
			Vector3 pos 		= ImmortalEffect.transform.localPosition; 
			Vector3 euler 		= ImmortalEffect.transform.localEulerAngles; 
			Vector3 scale 		= ImmortalEffect.transform.localScale;
			effectObejct.transform.parent 		= parent;
			effectObejct.transform.localScale 	= scale;
			effectObejct.transform.localEulerAngles = euler;
			effectObejct.transform.localPosition = pos;
			return effectObejct;
		}
		return null;
	}
	
	/// <summary>
	/// The spawned instance is neither returned nor stored here.
	/// </summary>
	public void PlayMariTransformationOut(Transform parent)	//미르 변신 이펙트
	{
		if(null != MariTransformationEffectOut)
		{		
			Transform effectObejct = PathologicalGames.PoolManager.Pools["Effect_Pool"].Spawn(MariTransformationEffectOut, parent);
			
			Vector3 pos 		= MariTransformationEffectOut.transform.localPosition; 
			Vector3 euler 		= MariTransformationEffectOut.transform.localEulerAngles; 
			Vector3 scale 		= MariTransformationEffectOut.transform.localScale;
			effectObejct.transform.parent 		= parent;
			effectObejct.transform.localScale 	= scale;
			effectObejct.transform.localEulerAngles = euler;
			effectObejct.transform.localPosition = pos;
		}
	}
	
	public void PlayMariTransformationIn(Transform parent)	//미르 해제 이펙트
	{
		if(null != MariTransformationEffectIn)
		{		
			Transform effectObejct = PathologicalGames.PoolManager.Pools["Effect_Pool"].Spawn(MariTransformationEffectIn, parent);
			
			Vector3 pos 		= MariTransformationEffectIn.transform.localPosition; 
			Vector3 euler 		= MariTransformationEffectIn.transform.localEulerAngles; 
			Vector3 scale 		= MariTransformationEffectIn.transform.localScale;
			effectObejct.transform.parent 		= parent;
			effectObejct.transform.localScale 	= scale;
			effectObejct.transform.localEulerAngles = euler;
			effectObejct.transform.localPosition = pos;
		}
	}
	
	public void StopMoomoosunFunc(Transform effect)
	{
		if(null != effect)
		{		
			PathologicalGames.PoolManager.Pools["Effect_Pool"].Despawn(effect, EffectPool.transform);
		}
	}
	
	/// <summary>
	/// Returns the spawned instance for StopMoomoosunFunc.
	/// </summary>
	public Transform PlayMoomoosunFunc(Transform parent)
	{
		if(null != MoomoosunEffect)
		{		
			Transform effectObejct = PathologicalGames.PoolManager.Pools["Effect_Pool"].Spawn(MoomoosunEffect, parent);
			
			Vector3 pos 		= MoomoosunEffect.transform.localPosition; 
			Vector3 euler 		= MoomoosunEffect.transform.localEulerAngles; 
			Vector3 scale 		= MoomoosunEffect.transform.localScale;
			effectObejct.transform.parent 		= parent;
			effectObejct.transform.localScale 	= scale;
			effectObejct.transform.localEulerAngles = euler;
			effectObejct.transform.localPosition = pos;
			return effectObejct;
		}
		return null;
	}
	
	
	public void StopDrillMissile()
	{
		// Skips the despawn when there is no cached missile or it is inactive.
		if((null != drillMissileEffectObj) && drillMissileEffectObj.gameObject.activeSelf)
		{
			PathologicalGames.PoolManager.Pools["Effect_Pool"].Despawn(drillMissileEffectObj);
		}
	}
	
	public void StopMagnetEffect()
	{
		if((null != magnetEffectObj) && magnetEffectObj.gameObject.activeSelf)
		{
			PathologicalGames.PoolManager.Pools["Effect_Pool"].Despawn(magnetEffectObj, EffectPool.transform);
		}
	}
	
	public void PlayMagnetEffect(Transform parent)
	{
		if(null != magnetEffect)
		{
			// The instance's own local values are read right after spawning and reapplied under
			// parent, with y raised by 0.3; e.g. a local position of (0, 1, 0) ends at (0, 1.3,
			// 0).
			magnetEffectObj = PathologicalGames.PoolManager.Pools["Effect_Pool"].Spawn(magnetEffect);
			Vector3 pos 		= magnetEffectObj.transform.localPosition; 
			Vector3 euler 		= magnetEffectObj.transform.localEulerAngles; 
			Vector3 scale 		= magnetEffectObj.transform.localScale;
			magnetEffectObj.transform.parent 		= parent;
			magnetEffectObj.transform.localScale 	= scale;
			magnetEffectObj.transform.localEulerAngles = euler;
			magnetEffectObj.transform.localPosition = pos  + new Vector3(0f, 0.3f, 0f);
		}
	}	
	
	
	public void PlayDrillMissile(Vector3 pos, float length)
	{
		if(null != LightiDrillMissile)
		{			
			drillMissileEffectObj = PathologicalGames.PoolManager.Pools["Effect_Pool"].Spawn(LightiDrillMissile);
			
			// Rotation and scale are read and written back unchanged; only the world position
			// comes from pos.
			Vector3 euler 		= drillMissileEffectObj.transform.localEulerAngles; 
			Vector3 scale 		= drillMissileEffectObj.transform.localScale;
			drillMissileEffectObj.transform.localScale 	     = scale;
			drillMissileEffectObj.transform.localEulerAngles = euler;
			drillMissileEffectObj.transform.position = pos;
			
			// The missile is given the material the player's render node draws with.
			Material mater = DRGameMgr.instance.GetPlayer().renderNode.gameObject.renderer.material;
			drillMissileEffectObj.renderer.material = mater ;
			
			// Only z is tweened, at constant speed: e.g. pos.z 10 and length 4 move it to z 6,
			// over 1 s during fever and 2 s otherwise.
			Vector3 finalPos = pos;
			finalPos += new Vector3(0f, 0f,  -length);
			
			if (DRGameMgr.instance.IsFever())
			{
				iTween.MoveTo(drillMissileEffectObj.gameObject, iTween.Hash("id", "drillMissile", "z", finalPos.z, "easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.none, "time", 1f));
			}
			else
			{
				iTween.MoveTo(drillMissileEffectObj.gameObject, iTween.Hash("id", "drillMissile", "z", finalPos.z, "easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.none, "time", 2f));
			}
		}
	}	
	public void PlayTargetRelicEffect(Transform parent)
	{
		if (null != targetRelicEffect && null != parent)
		{
			// Instantiated rather than pooled, and no reference is kept in this class.
			GameObject effectObejct = Instantiate(targetRelicEffect) as GameObject;
			
			Vector3 pos 		= effectObejct.transform.localPosition; 
			Vector3 euler 		= effectObejct.transform.localEulerAngles; 
			Vector3 scale 		= effectObejct.transform.localScale;
			effectObejct.transform.parent 		= parent;
			effectObejct.transform.localScale 	= scale;
			effectObejct.transform.localEulerAngles = euler;
			effectObejct.transform.localPosition = pos;
		}
	}	
	
	public void StopShieldEffect()
	{
		// Destroys the instance, clears the field so a new shield can be played, and hides the
		// icon; does nothing when no shield is up.
		if(null != shieldEffectObj)
		{
			Destroy(shieldEffectObj);
			shieldEffectObj = null;
			shieldIcon.gameObject.SetActive(false);
		}
	}
	
	public void PlayShieldEffect(Transform parent)
	{
		// Needs the prefab, a parent and no live shield, so repeated calls while shielded change
		// nothing.
		if (null != shieldEffect && null != parent && null == shieldEffectObj)
		{
			shieldEffectObj = Instantiate(shieldEffect) as GameObject;
			
			Vector3 pos 		= shieldEffectObj.transform.localPosition; 
			Vector3 euler 		= shieldEffectObj.transform.localEulerAngles; 
			Vector3 scale 		= shieldEffectObj.transform.localScale;
			shieldEffectObj.transform.parent 		= parent;
			shieldEffectObj.transform.localScale 	= scale;
			shieldEffectObj.transform.localEulerAngles = euler;
			shieldEffectObj.transform.localPosition = pos;
			
			shieldIcon.gameObject.SetActive(true);
			// The icon shows whatever sprite the main item slot has at the moment of the call.
			shieldIcon.spriteName = DRItemMgr.instance.mainItemSlot.spriteName;
		}
		
		
	}
	
	
	
	public void PlayStartFeverEffect()
	{
		if(null != StartFeverEffect)
		{
			// Activated first so the particle system plays on an active object.
			StartFeverEffect.SetActive(true);
			
			StartFeverEffect.particleSystem.Play();
		}
	}
	
	
	public void PlaySpeedUpEffectBottom(Transform parent)
	{
		if (null != SpeedUpEffectBottom && null != parent)
		{
			// Instantiated under parent with prefab-local placement; no reference is kept.
			GameObject effectObejct = Instantiate(SpeedUpEffectBottom) as GameObject;
			
			Vector3 pos 		= effectObejct.transform.localPosition; 
			Vector3 euler 		= effectObejct.transform.localEulerAngles; 
			Vector3 scale 		= effectObejct.transform.localScale;
			effectObejct.transform.parent 		= parent;
			effectObejct.transform.localScale 	= scale;
			effectObejct.transform.localEulerAngles = euler;
			effectObejct.transform.localPosition = pos;
		}
	}
	
	
	/// <summary>
	/// Shows or hides the effect object to match bOn.
	/// </summary>
	public void PlayCheFuncEffect(bool bOn)
	{
		if(null != CheFuncEffect1)
		{
			CheFuncEffect1.SetActive(bOn);
		}
	}
	
	/// <summary>
	/// With bOn false this only hides the cut scene. With petIndex 0 it uses the pet texture read
	/// in Start and hides the held effect; any other index uses TempCutSceneFucnTexture and shows
	/// it. If the chosen texture is null the object is shown but the animation is not started.
	/// </summary>
	public void PlayPetFuncCutScene(bool bOn, int petIndex = 0)
	{
		if (null != PetFuncCutScene)
		{
			PetFuncCutScene.SetActive(bOn);
			
			if (bOn)
			{
				if (petIndex == 0)
				{
					if (null != cutSceneFuncTexture)
					{	
						PetFuncCutScene.renderer.material.mainTexture = cutSceneFuncTexture;
						PetFuncCutScene_HeldFx.SetActive(false);	
						PetFuncCutScene.animation.Play();
					}
				}
				else
				{
					if (null != TempCutSceneFucnTexture)
					{	
						PetFuncCutScene.renderer.material.mainTexture = TempCutSceneFucnTexture;
						PetFuncCutScene_HeldFx.SetActive(true);	
						PetFuncCutScene.animation.Play();
					}
				}
			}
		}
	}
	
	public Dictionary<int, Texture2D> cutSceneTempHeldEffectFuncTextureList = new Dictionary<int, Texture2D>();
	
	public void PlayDodgeEffect()
	{
		// Both nodes come from Start, so before it runs, or if the player has no head node, no
		// dodge effect plays.
		if(DodgeEffect1AttachNode == null || DodgeEffect2AttachNode == null)
		{
			return;	
		}
		
		if (null != DodgeEffect1)
		{
			// The body effect goes under the player's transform and the head effect under the head
			// node, each keeping its prefab-local placement.
			GameObject effectObejct = Instantiate(DodgeEffect1) as GameObject;
			
			Vector3 pos 		= effectObejct.transform.localPosition; 
			Vector3 euler 		= effectObejct.transform.localEulerAngles; 
			Vector3 scale 		= effectObejct.transform.localScale;
			effectObejct.transform.parent 		= DodgeEffect1AttachNode;
			effectObejct.transform.localScale 	= scale;
			effectObejct.transform.localEulerAngles = euler;
			effectObejct.transform.localPosition = pos;
		}
		
		if (null != DodgeEffect2)
		{
			GameObject effectObejct = Instantiate(DodgeEffect2) as GameObject;
			
			Vector3 pos 		= effectObejct.transform.localPosition; 
			Vector3 euler 		= effectObejct.transform.localEulerAngles; 
			Vector3 scale 		= effectObejct.transform.localScale;
			effectObejct.transform.parent 		= DodgeEffect2AttachNode;
			effectObejct.transform.localScale 	= scale;
			effectObejct.transform.localEulerAngles = euler;
			effectObejct.transform.localPosition = pos;
		}
	}
	
	public void PlayRevivalEffect(Transform parent)
	{
		if (null != RevivalEffect)
		{
			// No null check on parent here, unlike PlaySonar and PlayTargetRelicEffect.
			GameObject effectObejct = Instantiate(RevivalEffect) as GameObject;
			
			Vector3 pos 		= effectObejct.transform.localPosition; 
			Vector3 euler 		= effectObejct.transform.localEulerAngles; 
			Vector3 scale 		= effectObejct.transform.localScale;
			effectObejct.transform.parent 		= parent;
			effectObejct.transform.localScale 	= scale;
			effectObejct.transform.localEulerAngles = euler;
			effectObejct.transform.localPosition = pos;
		}
	}
	
	public void PlayFeverTime(Vector3 pos)
	{
		if(null != feverTimeDestroyStone)
		{	
			// Instantiated rather than pooled, unlike PlayDestroyStone, with the same fever shift.
			GameObject effectObejct = Instantiate(feverTimeDestroyStone) as GameObject;
			effectObejct.transform.localScale 	= new Vector3(1f, 1f, 1f);
			effectObejct.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
			if(DRGameMgr.instance.IsFever())
			{
				pos.x += 200f;
			}
			effectObejct.transform.position = pos;
		}
	}
	
	
	public void PlayDestroyStone(Vector3 pos)
	{
		if(null != destroyStone)
		{	
			Transform effectObejct = PathologicalGames.PoolManager.Pools["Effect_Pool"].Spawn(destroyStone);
			effectObejct.transform.localScale 	= new Vector3(1f, 1f, 1f);
			effectObejct.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
			if(DRGameMgr.instance.IsFever())
			{
				pos.x += 200f;
			}
			effectObejct.transform.position = pos;
			
			// Only an object with a legacy particleEmitter gets a manual Emit; other effects rely
			// on their own playback.
			if(null != effectObejct.particleEmitter)
			{	
				effectObejct.particleEmitter.Emit();
			}
		}
	}
	
	
	
	public void PlaySonar(Transform parent)
	{
		if (null != sonarEffect && null != parent)
		{
			GameObject effectObejct = Instantiate(sonarEffect) as GameObject;
			
			Vector3 pos 		= effectObejct.transform.localPosition; 
			Vector3 euler 		= effectObejct.transform.localEulerAngles; 
			Vector3 scale 		= effectObejct.transform.localScale;
			effectObejct.transform.parent 		= parent;
			effectObejct.transform.localScale 	= scale;
			effectObejct.transform.localEulerAngles = euler;
			effectObejct.transform.localPosition = pos;
		}
		
	}

	public void PlayDynimate(Vector3 pos)
	{
		if (null != DynamiteEffect)
		{
			// Placed in world space at pos, shifted in fever like the other world-space effects.
			GameObject effectObejct = Instantiate(DynamiteEffect) as GameObject;

			effectObejct.transform.localScale 	= new Vector3(1f, 1f, 1f);
			effectObejct.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
			if(DRGameMgr.instance.IsFever())
			{
				pos.x += 200f;
			}
			effectObejct.transform.position = pos;
		}
		
	}
	
	public void PlayIceBomb(Transform parent)
	{
		if (null != IcebombEffect)
		{
			// Placed under parent with prefab-local placement.
			GameObject effectObejct = Instantiate(IcebombEffect) as GameObject;
			
			Vector3 pos 		= effectObejct.transform.localPosition; 
			Vector3 euler 		= effectObejct.transform.localEulerAngles; 
			Vector3 scale 		= effectObejct.transform.localScale;
			effectObejct.transform.parent 		= parent;
			effectObejct.transform.localScale 	= scale;
			effectObejct.transform.localEulerAngles = euler;
			effectObejct.transform.localPosition = pos;
		}
		
	}
	
	public void PlayGettingMineral(Vector3 pos, int index)
	{
		// An index of -1 means no mineral effect; any other value must be a valid index into
		// gettingMineral.
		if(-1 == index)
		{
			return;
		}
		
		if(null != gettingMineral[index])
		{
			Transform effectObejct = PathologicalGames.PoolManager.Pools["Effect_Pool"].Spawn(gettingMineral[index]);
			effectObejct.transform.localScale 		= new Vector3(1f, 1f, 1f);
			effectObejct.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
			if(DRGameMgr.instance.IsFever())
			{
				pos.x += 200f;
			}
			effectObejct.transform.position 		= pos;
			
			if(null != effectObejct.particleEmitter)
			{	
				effectObejct.particleEmitter.Emit();
			}
		}
	}
	
	public void PlayNitro()
	{
		// The first call instantiates nitroEffect1 at the player's origin with no rotation and
		// unit scale; later calls reactivate and replay the cached particle system.
		if(null != nitroEffect1 && null == nitroParticle1)
		{
			GameObject effectObejct = Instantiate(nitroEffect1) as GameObject;
			
			nitroParticle1 = effectObejct.GetComponent<ParticleSystem>();
			
			effectObejct.transform.parent 			= DRGameMgr.instance.GetPlayer().GetTransform();
			effectObejct.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
			effectObejct.transform.localPosition 	= new Vector3(0f, 0f, 0f);			
			effectObejct.transform.localScale 		= new Vector3(1f, 1f, 1f);
		}
		else
		{
			nitroParticle1.gameObject.SetActive(true);
			
			nitroParticle1.Play();
		}
		
		if (null != nitroEffect2 && null == nitroParticle2)
		{
			GameObject effectObejct 				= Instantiate(nitroEffect2) as GameObject;
			
			nitroParticle2 = effectObejct.GetComponent<ParticleSystem>();
			
			// The second nitro effect keeps its prefab-local placement under the pelvis node.
			Vector3 euler 	                        = effectObejct.transform.localEulerAngles; 
			Vector3 pos 	                        = effectObejct.transform.localPosition; 
			Vector3 scale 	                        = effectObejct.transform.localScale;
			effectObejct.transform.parent 			= DRGameMgr.instance.GetPlayer().pelvisNode;
			effectObejct.transform.localEulerAngles = euler;
			effectObejct.transform.localPosition 	= pos;	
			effectObejct.transform.localScale 		= scale;
		}
		else
		{
			nitroParticle2.gameObject.SetActive(true);
			nitroParticle2.Play();
		}
	}
	
	
	public void StopNitro()
	{
		// Acts only once both particle systems exist, stopping and hiding both until the next
		// PlayNitro.
		if(null != nitroParticle1 && null != nitroParticle2)
		{
			nitroParticle1.Stop();
			nitroParticle2.Stop();
			nitroParticle1.gameObject.SetActive(false);
			nitroParticle2.gameObject.SetActive(false);
		}
	} 
	
	/// <summary>
	/// Shows or hides the oxygen damage object to match Damage; Damage_O2_Fx must be assigned.
	/// </summary>
	public void PlayDamageO2Fx(bool Damage)
	{

		Debug.Log("PlayDamageO2Fx===Damage==="+Damage);
		if(Damage==true){
			Damage_O2_Fx.SetActive(true);
		}
		else{
			Damage_O2_Fx.SetActive(false);
		}
	}
	
	public void PlayDamageHPFx(bool Damage)
	{
		
		Debug.Log("PlayDamageHPFx===Damage==="+Damage);
		if(Damage==true){
			
			// The circle is found by name under a "Damage_HP_FX" sibling of Damage_O2_Fx, so
			// renaming or moving those objects breaks this lookup.
			Damage_O2_Fx.transform.parent.FindChild("Damage_HP_FX").FindChild("HP_FinishTime_Circle").gameObject.SetActive(true);
			Debug.Log("HP_FinishTime_Circle===001===");
			
			HP_FinishTime_01.SetActive(true);
			HP_FinishTime_02.SetActive(true);
			HP_FinishTime_Cover.SetActive(true);
			HP_FinishTime_03.SetActive(true);
			HP_FinishTime_04.SetActive(true);
			
		}
		else{
			
			Damage_O2_Fx.transform.parent.FindChild("Damage_HP_FX").FindChild("HP_FinishTime_Circle").gameObject.SetActive(false);
			
			HP_FinishTime_01.SetActive(false);
			HP_FinishTime_02.SetActive(false);
			HP_FinishTime_Cover.SetActive(false);
			HP_FinishTime_03.SetActive(false);
			HP_FinishTime_04.SetActive(false);
		}
		
		
	}
	
	
	public void PlayRecoveryHP()
	{
		// Turning Get_HP_FX off and back on in one call sends its components through disable and
		// enable again, and stopping FlashHP by name ends a flash already running so it restarts
		// from the beginning.
		Damage_O2_Fx.transform.parent.FindChild("Get_HP_FX").gameObject.SetActive(false);
		
		// The gauge sprite is found through Damage_O2_Fx's grandparent, under
		// HP_Oxygen/HPbar/HPbar_Sprite.
		Damage_O2_Fx.transform.parent.parent.FindChild("HP_Oxygen").FindChild("HPbar").FindChild("HPbar_Sprite").GetComponent<UISprite>().spriteName			= "Img_gague_HP_01";
		
		StopCoroutine("FlashHP");
		Damage_O2_Fx.transform.parent.FindChild("Get_HP_FX").gameObject.SetActive(true);
		Debug.Log("Get_HP_FX===001===");
		StartCoroutine("FlashHP");
	}
	
	/// <summary>
	/// Shows the normal HP sprite, waits FlashInterval, sets the flash sprite once (isFlash keeps
	/// it from being set again), then waits in FlashTime steps until more than 0.5 s have passed
	/// since the start. With the defaults 0.3 and 0.2 the flash appears about 0.3 s in and the
	/// first check comes about 0.5 s in; if that is not yet past 0.5 it waits another 0.2 s.
	/// </summary>
	IEnumerator FlashHP()
	{
		float InitTime = Time.time;
		bool isFlash = false;
		
		
		Damage_O2_Fx.transform.parent.parent.FindChild("HP_Oxygen").FindChild("HPbar").FindChild("HPbar_Sprite").GetComponent<UISprite>().spriteName			= "Img_gague_HP_01";
		
		yield return new WaitForSeconds(FlashInterval);
		
		while(true) 
		{
			if(!isFlash) 
			{
				Damage_O2_Fx.transform.parent.parent.FindChild("HP_Oxygen").FindChild("HPbar").FindChild("HPbar_Sprite").GetComponent<UISprite>().spriteName			= "Img_ef_gague_01";
				isFlash = true;
			}
			yield return new WaitForSeconds(FlashTime);
		
			// The 0.5 s limit counts from the coroutine's start, FlashInterval included, so a
			// FlashInterval above 0.5 still shows the flash for one FlashTime before the loop
			// ends.
			if(( Time.time - InitTime ) > 0.5f ) 
				break;
			
		} 
		
		// Restores the normal HP sprite and hides Get_HP_FX, leaving the bar as PlayRecoveryHP set
		// it.
		Damage_O2_Fx.transform.parent.parent.FindChild("HP_Oxygen").FindChild("HPbar").FindChild("HPbar_Sprite").GetComponent<UISprite>().spriteName			= "Img_gague_HP_01";
		
		    Damage_O2_Fx.transform.parent.FindChild("Get_HP_FX").gameObject.SetActive(false);
		
	}
	
	/// <summary>
	/// Same restart sequence as PlayRecoveryHP, for the oxygen gauge and Get_O2_FX.
	/// </summary>
	public void PlayRecoveryOxygen()
	{
		Damage_O2_Fx.transform.parent.FindChild("Get_O2_FX").gameObject.SetActive(false);
		
		Damage_O2_Fx.transform.parent.parent.FindChild("HP_Oxygen").FindChild("OXbar").FindChild("OXbar_Sprite").GetComponent<UISprite>().spriteName			= "Img_gague_O2_00";
		
		StopCoroutine("FlashOxygen");
		Damage_O2_Fx.transform.parent.FindChild("Get_O2_FX").gameObject.SetActive(true);
		Debug.Log("Get_O2_FX===001===");
		StartCoroutine("FlashOxygen");
	}
	
	/// <summary>
	/// Mirrors FlashHP for OXbar_Sprite, with the same timing and the same 0.5 s limit.
	/// </summary>
	IEnumerator FlashOxygen()
	{
		float InitTime = Time.time;
		bool isFlash = false;
		
		Damage_O2_Fx.transform.parent.parent.FindChild("HP_Oxygen").FindChild("OXbar").FindChild("OXbar_Sprite").GetComponent<UISprite>().spriteName			= "Img_gague_O2_00";
		
		
		yield return new WaitForSeconds(FlashInterval);
		
		while(true) 
		{
			if(!isFlash) 
			{
				Damage_O2_Fx.transform.parent.parent.FindChild("HP_Oxygen").FindChild("OXbar").FindChild("OXbar_Sprite").GetComponent<UISprite>().spriteName			= "Img_ef_gague_01";
				isFlash = true;
			}
			yield return new WaitForSeconds(FlashTime);

			if(( Time.time - InitTime ) > 0.5f ) 
				break;
			
		} 
		
		// Restores the normal oxygen sprite and hides Get_O2_FX.
		Damage_O2_Fx.transform.parent.parent.FindChild("HP_Oxygen").FindChild("OXbar").FindChild("OXbar_Sprite").GetComponent<UISprite>().spriteName			= "Img_gague_O2_00";
		Damage_O2_Fx.transform.parent.FindChild("Get_O2_FX").gameObject.SetActive(false);
	}
	
	
	
	
	
}
