/*
 * Animates a tile's texture through a frame list while the tile is visible, and can be paused
 * through Active. Each frame also carries an index that is written into the sibling DRStone
 * component. Only the pingpong mode copies that index on every step. The once mode advances to the
 * last frame and then holds it. Start must run before pingpong steps, because ChangeIndex needs
 * stoneData.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DRChangeTile : MonoBehaviour 
{
    /// <summary>
    /// Pairs a frame texture with the stone index it stands for. It is serializable so the array
    /// can be edited in the Inspector.
    /// </summary>
    [System.Serializable]
    public class SpriteAttribute
    {
        public Texture sprite;
        public int index;
    }

    public enum AnimType
    {
        loop,
        pingpong,
        once,
    }

    public AnimType animType;

    public SpriteAttribute[] SpriteAnim; 

    public float AnimInterval = 1f;

    private bool bActive = true;
    private int restoreIndex;
    private DRStone stoneData;
    

	// Use this for initialization
	void Start () 
    {
        // Assumes a DRStone sits on the same GameObject; ChangeIndex writes through this
        // reference.
        stoneData = gameObject.GetComponent<DRStone>();
        restoreIndex = stoneData.Index;
	}

    /// <summary>
    /// While inactive, the coroutine keeps waiting and redrawing the current frame but does not
    /// advance.
    /// </summary>
    public void Active(bool bOn)
    {
        bActive = bOn;
    }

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
        while (true)
        {
            // Using renderer.material gives this renderer its own material instance, so tiles
            // animate independently.
            renderer.material.mainTexture = SpriteAnim[iCnt].sprite;
            yield return new WaitForSeconds(AnimInterval);

            // The check comes after the wait, so pausing takes effect at the next interval rather
            // than mid-frame.
            if (!bActive)
                continue;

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
                        iCnt = iCnt - 2;
                    }
                }
                else
                {
                    iCnt--;
                    if (iCnt < 0)
                    {
                        back = false;
                        iCnt = iCnt + 2;
                    }
                }

                // Runs on every pingpong step, including turn-around steps, so the stone's index
                // always matches the frame about to be drawn.
                ChangeIndex(iCnt);
            }
            else if (animType == AnimType.once)
            {                
                iCnt ++;
                if (iCnt >= SpriteAnim.Length)
                    iCnt = SpriteAnim.Length-1;                
            }
        }
    }

    /// <summary>
    /// Maps a frame position to its stored stone index, then replays the attached Animation, if
    /// any.
    /// </summary>
    private void ChangeIndex(int index)
    {
        stoneData.Index = SpriteAnim[index].index;

        if (animation != null)
            animation.Play();
    }
}
