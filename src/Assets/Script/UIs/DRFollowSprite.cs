/*
 * Moves a sprite each frame to sit over a target picked by flags and game state. It copies the
 * target's x and z, fixes y at 15, and adds the width and height offsets. While a Get_Exp clip
 * plays, the height offset climbs; it returns to the Awake value when the clip stops or the object
 * is re-enabled.
 */
using UnityEngine;

public class DRFollowSprite : MonoBehaviour {
	// The world position offset we should use
	public float heightoffset = 1.5f;
	/// <summary>
	/// Copy of the inspector height taken in Awake, used to undo the growth from Get_Exp.
	/// </summary>
	private float tempHeightOffset = 1.5f;
	public float widthoffset;
	
	// Cached transform component
	private Transform myTransform;
	private Camera worldCam;
	private Camera guiCam;

	private Transform targetTransform;

	private Animation myAnimation;
	
	public bool OnlyPlayer = false;
	public bool OnlyPet = false;
	
	void Awake()
	{
		tempHeightOffset = heightoffset;
		myAnimation = animation;
	}
	
	// Use this for initialization
	void Start()
	{
		// Cache the transform for quick use later
		myTransform = transform;
		if(null != DRGameMgr.instance.GetPlayer())
		{
			targetTransform = DRGameMgr.instance.GetPlayer().GetTransform();
		}
	}
	
	void OnEnable()
	{
		heightoffset = tempHeightOffset;
	}

	public void SetTargetTransform(Transform target)
	{
		targetTransform = target;
	}
	
	// Update is called once per frame
	void Update()
	{
		if(myAnimation && myAnimation.GetClip("Get_Exp"))
		{
			if(myAnimation.IsPlaying("Get_Exp"))
			{
				// Adds 2 units per second, so after half a second of the clip the sprite sits 1
				// unit further along z.
				heightoffset += Time.deltaTime * 2.0f;
			}
			else
			{
				heightoffset = tempHeightOffset;
			}
		}

		if(gameObject.activeSelf){
			if(null != DRGameMgr.instance.GetPlayer()){
				if(OnlyPet){
					targetTransform = DRGameMgr.instance.GetPet().GetTransform();
				}else{
					// Checks run in order, so transformation state beats friend play, which beats
					// OnlyPlayer; when none match, the target set in Start or by
					// SetTargetTransform stays.
					if(DRGameMgr.instance.IsCharTransformationState()){
						targetTransform = DRGameMgr.instance.GetPlayer().GetTransform();
					}else if(DRGameMgr.instance.IsFriendPlay()){
						targetTransform = DRTagPlayMgr.instance.GetFriendPlayer().GetTransform();
					}else if(OnlyPlayer){
						targetTransform = DRGameMgr.instance.GetPlayer().GetTransform();
					}						
				}

				Vector3 spritePos = Camera.mainCamera.ViewportToWorldPoint(Camera.mainCamera.WorldToViewportPoint(targetTransform.position)); // Get the screen position of the target
				spritePos.y = 15;
				spritePos.z += heightoffset;
				spritePos.x += widthoffset;
				
				myTransform.position = spritePos;
			}		
		}
	}
}
