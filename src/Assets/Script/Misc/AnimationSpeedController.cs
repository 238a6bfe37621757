using UnityEngine;

public class AnimationSpeedController : MonoBehaviour {

	public float AnimationSpeed = 1.0f;
	
	// Use this for initialization
	void Start () 
	{
		// Applied once at start; later changes to AnimationSpeed do not reach the states.
		foreach( AnimationState state in animation )
		{
			state.speed = AnimationSpeed;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
