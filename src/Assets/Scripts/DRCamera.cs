/*
 * Makes the camera follow the player on x and z while keeping its own height, easing toward the
 * target each LateUpdate. Shake adds a random sideways jitter that fades to nothing over the time
 * given.
 */
using UnityEngine;

public class DRCamera : MonoBehaviour {

	public float Damping = 3.0f;
	public float HeightOffset = 1.0f;

	Transform myTransform;
	Vector3 shakeOffset = Vector3.zero;
	float shakeTime = 0.0f;
	float shakeLifeTime = 0.0f;
	float shakeAmount = 0.0f;

	void Awake()
	{
		myTransform = transform;
	}

	// 일정 시간 동안 카메라를 흔든다 (점점 약해짐)
	public void Shake(float time, float amount)
	{
		shakeTime = time;
		shakeLifeTime = time;
		shakeAmount = amount;
	}

	void LateUpdate()
	{
		DRPlayer player = DRGameMgr.instance.GetPlayer();
		if(player == null)
			return;

		// The last frame's shake is taken off first, so the easing works on the unshaken position
		// and the jitter never builds into drift.
		Vector3 currentPos = myTransform.position - shakeOffset;
		Vector3 targetPos = player.GetTransform().position;
		// 아래로 파고 들어가므로 플레이어보다 HeightOffset 만큼 아래를 비춘다
		Vector3 wantedPos = new Vector3(targetPos.x, currentPos.y, targetPos.z - HeightOffset);

		currentPos = Vector3.Lerp(currentPos, wantedPos, Damping * Time.deltaTime);

		shakeOffset = Vector3.zero;
		if(shakeTime > 0.0f)
		{
			shakeTime -= Time.deltaTime;
			// The jitter shrinks linearly with the time left: Shake(0.5, 0.2) gives up to 0.1
			// after 0.25 seconds.
			float amount = shakeAmount * Mathf.Clamp(shakeTime / shakeLifeTime, 0.0f, 1.0f);
			shakeOffset = new Vector3(Random.Range(-amount, amount), 0.0f, Random.Range(-amount, amount));
		}

		myTransform.position = currentPos + shakeOffset;
	}
}
