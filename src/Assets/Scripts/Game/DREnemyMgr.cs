/*
 * Tracks enemies spawned from the "Enemy_Pool" pool behind a lazily found or created singleton, so
 * gameplay code can spawn, despawn and push state changes to live enemies. CreateEnemy adds each
 * spawned object to a list and DeleteEnemy removes it, and SetEnemyState only acts on objects in
 * that list. The list is created in Start, so Start must run before any spawn.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;

public class DREnemyMgr : MonoBehaviour
{
	private List<GameObject> enemyContainer;
	private bool enableEnemyCreate = true;

	private static DREnemyMgr s_Instance = null;
	/// <summary>
	/// Returns the scene's existing instance, or creates a new GameObject carrying this component
	/// if none is found; Start then reassigns the field to itself.
	/// </summary>
	public static DREnemyMgr instance
	{
		get
		{
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(DREnemyMgr)) as DREnemyMgr;
			}
			if(s_Instance == null)
			{
				GameObject obj = new GameObject("DREnemyMgr");
				s_Instance = obj.AddComponent(typeof(DREnemyMgr)) as DREnemyMgr;
			}

			return s_Instance;
		}
	}

	void OnDestroy()
	{
		if(enemyContainer != null)
		{
			enemyContainer.Clear();
			enemyContainer = null;
		}
		s_Instance = null;
	}

	// Use this for initialization
	void Start()
	{
		s_Instance = this;
	
		enemyContainer = new List<GameObject>();
	}

	public void SetEnableEnemyCreation(bool bFlag)
	{
		enableEnemyCreate = bFlag;
	}

	// generation
	public GameObject CreateEnemy(GameObject enemy)
	{
		if(enemy == null)
			return null;

		if(enableEnemyCreate == false)
			return null;
		
		// Spawns by the prefab's transform name, so the pool must hold a prefab registered under
		// that name; pooled objects are reused, hence the collider re-enable below.
		Transform trans = PoolManager.Pools["Enemy_Pool"].Spawn(enemy.transform.name);
		enemyContainer.Add(trans.gameObject);

		if(trans.collider.enabled == false)
			trans.collider.enabled = true;

		return trans.gameObject;
	}

	// destroy
	public void DeleteEnemy(GameObject enemy)
	{
		if(enemy == null)
			return;
		
		// The iTween component is removed before despawning so a running tween stops driving the
		// pooled object.
		iTween _itween = enemy.GetComponent<iTween>();
		if(_itween != null)
			Destroy(_itween);

		PoolManager.Pools["Enemy_Pool"].Despawn(enemy.transform);
		
		enemyContainer.Remove(enemy);
	}

	// 특정 enemy에 대한 상태 지정
	public void SetEnemyState(GameObject enemy, DREnemy.DRENEMY_STATE state)
	{
		// Enemies not spawned through CreateEnemy are ignored.
		if(enemyContainer.Contains(enemy) == false)
			return;

		DREnemy dr_enemy = enemy.GetComponent<DREnemy>();
		dr_enemy.SetCurrentState(state);
	}

	// 현재 모든 enemy의 상태 지정
	public void SetAllEnemyState(DREnemy.DRENEMY_STATE state)
	{
		foreach(GameObject enemy in enemyContainer)
		{
			if(enemy != null)
			{
				DREnemy dr_enemy = enemy.GetComponent<DREnemy>();
				dr_enemy.SetCurrentState(state);							
			}
		}
	}

	// 모든 적을 뒤로 물러나게함
	public void ReverseMove()
	{
		foreach(GameObject enemy in enemyContainer)
		{
			if(enemy != null)
			{
				DREnemy dr_enemy = enemy.GetComponent<DREnemy>();
				dr_enemy.SetCurrentState(DREnemy.DRENEMY_STATE.DRENEMY_STATE_REVERSEMOVE);
			}
		}
	}
}
