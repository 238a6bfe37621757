using UnityEngine;

public class DRBGScroll : MonoBehaviour {
	
	public float scrollSpeed;
	public Transform playerTransform;
	Vector2 offset;
	DRCamera drCamera;

	// Use this for initialization
	void Start () {
		// The main camera must carry a DRCamera; its Damping sets the easing.
		drCamera = Camera.main.GetComponent<DRCamera>();
	}
	
	// Update is called once per frame
	void LateUpdate () {
		if(playerTransform == null) return;

		Vector2 cameraOffset = renderer.material.GetTextureOffset("_MainTex");
		// playerTransform.position.x - 25.5f : 마을을 벗어나기전에는 고정되어 있어야 한다.
		offset = new Vector2(scrollSpeed * (playerTransform.position.x - 25.5f), cameraOffset.y);
		// Lerp clamps the factor at 1, so a long frame snaps straight to the target.
		cameraOffset = Vector2.Lerp(cameraOffset , offset , drCamera.Damping * Time.deltaTime);
		renderer.material.mainTextureOffset = cameraOffset;
	}
}
