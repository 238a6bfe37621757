using UnityEngine;

/// <summary>
/// The offset is applied before it advances, so the first frame renders at zero offset.
/// </summary>
public class ScrollingBackGround : MonoBehaviour
{
	private float _offset_x;
	private float _offset_y;
	public float m_fScrollingSpeedx = 0.2f;
	public float m_fScrollingSpeedy = 0.2f;
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void LateUpdate ()
	{
		if(renderer.material){
			renderer.material.mainTextureOffset = new Vector2(_offset_x, _offset_y);
			_offset_x += Time.deltaTime * m_fScrollingSpeedx;
			_offset_y += Time.deltaTime * m_fScrollingSpeedy;
		}
	}
}
