/*
 * A pet that eases each frame toward a target position set from outside, and reports the map row
 * and column it stands on; Awake caches its transform and its animation and face components for
 * the getters.
 */
using UnityEngine;

public class DRPet : MonoBehaviour
{
	public Texture2D petCutSceneTex;
	public float MoveSpeed = 5.0f;

	private Transform myTransform;
	private DRPetAnimationSystem animationSystem;
	private DRPlayerFace faces;
	private Vector3 targetPos;

	void Awake()
	{
		myTransform = gameObject.transform;
		animationSystem = GetComponent<DRPetAnimationSystem>();
		faces = GetComponent<DRPlayerFace>();
		targetPos = myTransform.position;
	}

	public DRPetAnimationSystem GetAnimationSystem()
	{
		return animationSystem;
	}

	public DRPlayerFace GetFaces()
	{
		return faces;
	}

	public Transform GetTransform()
	{
		return myTransform;
	}

	// 플레이어가 지나온 자리를 따라간다
	public void SetTargetPos(Vector3 pos)
	{
		targetPos = pos;
	}

	public void SetSpeed(float speed)
	{
		MoveSpeed = speed;
	}

	// SetTargetPos 의 z 는 -row (줄의 윗변) 이므로 가장 가까운 줄로 반올림
	public int GetCurrentRow()
	{
		// For z = -3.6: 3.6 + 0.5 = 4.1, truncated to row 4.
		return (int)(-myTransform.position.z + 0.5f);
	}

	public int GetCurrentColumn()
	{
		if(DRGameMgr.instance.IsFever() == true)
		{
			return (int)(myTransform.position.x - 200);
		}

		return (int)myTransform.position.x;
	}

	void Update()
	{
		// Lerp moves a fraction MoveSpeed × deltaTime of the remaining gap: 5 × 0.02 closes a
		// tenth per frame.
		myTransform.position = Vector3.Lerp(myTransform.position, targetPos, MoveSpeed * Time.deltaTime);
	}
}
