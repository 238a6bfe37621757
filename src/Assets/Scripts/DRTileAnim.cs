/*
 * Cycles the renderer's main texture through SpriteAnim while the object is visible to a camera,
 * one frame every AnimInterval seconds. Becoming visible starts the PlayAnim coroutine by name and
 * becoming invisible stops it by that same name, so each restart begins again at frame 0.
 */
using System.Collections;
using UnityEngine;

public class DRTileAnim : MonoBehaviour
{
	/// <summary>
	/// Needs at least one texture, since the first frame is read before any step.
	/// </summary>
	public Texture[] SpriteAnim;

	public enum AnimType
	{
		loop,
		pingpong,
	}

	public AnimType animType = AnimType.loop;
		
	public float AnimInterval = 1.0f;

    void OnBecameInvisible() 
    {
        StopCoroutine("PlayAnim");
    }

	void OnBecameVisible() 
    {
        StartCoroutine("PlayAnim");
	}

	IEnumerator PlayAnim()
	{
        int iCnt = 0;
        bool back = false;

		while( true ) 
		{
            renderer.material.mainTexture = SpriteAnim[iCnt];
			yield return new WaitForSeconds( AnimInterval );

			if( animType == AnimType.loop )
			{
                iCnt++;
                if (iCnt >= SpriteAnim.Length)
                {
                    iCnt = 0;
                }
            }
            else if (animType == AnimType.pingpong)
            {
                // With three frames the order runs 0,1,2,1,0,1,2: stepping past either end
                // reverses direction and moves two back, so the end frame is not shown twice in a
                // row.
                if (!back)
                {
                    iCnt++;
                    if (iCnt >= SpriteAnim.Length)
                    {
                        back = true;
                        iCnt -= 2;
                    }
                }
                else
                {
                    iCnt--;
                    if (iCnt < 0)
                    {
                        back = false;
                        iCnt += 2;
                    }
                }
            }
		}
	}

}
