/*
 * Cycles a renderer's main texture through a frame list on a timer, running only while the object
 * is visible to a camera. Frames advance in either a wrapping loop or a back-and-forth sweep.
 * Because the texture is set on the shared material, every renderer using that material shows the
 * same frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DRMineralTileAnim : MonoBehaviour {

    public enum AnimType
    {
        loop,
        pingpong,
    }

    /// <summary>
    /// Chosen in the Inspector; it selects how the frame index advances after each interval.
    /// </summary>
    public AnimType animType;

    public Texture[] SpriteAnim;
    public float AnimInterval = 1f;
   

    void OnBecameInvisible()
    {
        // Stopping by name only works because the coroutine was started by the same string name.
        // On the next start the frame index begins again at 0.
        StopCoroutine("PlayAnim");
    }

    void OnBecameVisible()
    {
        StartCoroutine("PlayAnim");
    }

    /// <summary>
    /// Shows a frame, waits AnimInterval seconds, then computes the next index. With 4 frames,
    /// pingpong shows 0,1,2,3,2,1,0,1,… and never repeats an end frame.
    /// </summary>
    IEnumerator PlayAnim()
    {
        int iCnt = 0;
        bool back = false;
        while (true)
        {
            renderer.sharedMaterial.mainTexture = SpriteAnim[iCnt];
            yield return new WaitForSeconds(AnimInterval);

            if (animType == AnimType.loop)
            {
                iCnt++;
                if (iCnt >= SpriteAnim.Length)
                    iCnt = 0;
            }
            else if (animType == AnimType.pingpong)
            {
                if (!back)
                {
                    iCnt++;
                    if (iCnt >= SpriteAnim.Length)
                    {
                        back = true;
                        // Stepping past the end by one lands on Length, so subtracting 2 gives the
                        // second-to-last frame. For example, 4 becomes 2.
                        iCnt -= 2;
                    }
                }
                else
                {
                    iCnt--;
                    if (iCnt < 0)
                    {
                        back = false;
                        // Stepping below zero lands on -1, so adding 2 gives frame 1 and the sweep
                        // turns forward again.
                        iCnt += 2;
                    }
                }
            }
        }
    }
}
