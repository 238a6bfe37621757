/*
 * Switches the player's face overlay between textures. ChangeFace asks for a face to be held for a
 * set time through the FaceUpdate coroutine, while ChangeFaceForce applies a face at once, from a
 * name or an enum value. Lock stops new changes until UnLock is called. If a player exists and the
 * game is in nitro state, every requested face is replaced by the nitro face. NORMAL hides the
 * overlay, and each other face shows it with its own texture.
 */
using UnityEngine;
using System.Collections;

public class DRPlayerFace : MonoBehaviour {
	public enum DRPLAYERFACE
	{
		DRPLAYERFACE_UNKNOWN	        	= 0,
		DRPLAYERFACE_NORMAL				= 1,
		DRPLAYERFACE_NOTNEWRECORD       	= 2,
		DRPLAYERFACE_USINGNITRO         	= 3,
		DRPLAYERFACE_ENTERMOLE			= 4,
		DRPLAYERFACE_CLOSEDEYE          	= 5,
		DRPLAYERFACE_NOTENOUGHOXY       	= 6,
		DRPLAYERFACE_NEWRECORD          	= 7,
		DRPLAYERFACE_DAMAGE						= 8,
	}

	public GameObject faceObj;
	public Texture closedEyeTex;
	public Texture usingNitroTex;
	public Texture enterMoleTex;
	public Texture notNewRecordTex;
	public Texture notEnoughOxyTex;
	public Texture newRecordTex;
	public Texture damagedTex;

	/// <summary>
	/// True while a timed face is being held; during that time ChangeFace only records the request
	/// and does not restart the coroutine.
	/// </summary>
	private bool bDirty;
	/// <summary>
	/// Starts as UNKNOWN (0), so the first real request is never skipped as a repeat.
	/// </summary>
	private DRPLAYERFACE currentType;
	private bool bFaceLock = false;

	/// <summary>
	/// The pending request that FaceUpdate reads when it starts.
	/// </summary>
	private DRPLAYERFACE coFaceType;
	private float coTime;

	public void Lock()
	{
		bFaceLock = true;
	}

	public void UnLock()
	{
		bFaceLock = false;
	}
	

	/// <summary>
	/// Requests that arrive during the hold overwrite coFaceType and coTime but are not applied
	/// when it ends. For example, ChangeFace(DAMAGE, 1) followed 0.2 s later by
	/// ChangeFace(CLOSEDEYE, 0.5) shows the damage face for 1 s, and the closed-eye face is never
	/// shown.
	/// </summary>
	IEnumerator FaceUpdate()
	{
		if (bFaceLock)
			yield break;

		if (bDirty)
			yield break;

		ChangeFaceForce (coFaceType);

		bDirty = true;
		yield return new WaitForSeconds (coTime);
		bDirty = false;
	}

	public void ChangeFace(DRPLAYERFACE faceType, float time)
	{
		if (bFaceLock)
			return;

		coFaceType = faceType;
		coTime = time;
		
		if (!bDirty) {
			// StopCoroutine with a name only stops coroutines that were started by name, so both
			// calls use the string form.
			StopCoroutine("FaceUpdate");
			StartCoroutine ("FaceUpdate");
		}
	}

	/// <summary>
	/// A name that is not listed, including one for UNKNOWN, changes nothing.
	/// </summary>
	public void ChangeFaceForce(string faceName)
	{
		if (bFaceLock)
			return;

		switch (faceName) {
		case "Normal":
			ChangeFaceForce (DRPLAYERFACE.DRPLAYERFACE_NORMAL);
			break;
		case "NotNewRecord":
			ChangeFaceForce (DRPLAYERFACE.DRPLAYERFACE_NOTNEWRECORD);
			break;
		case "UsingNitro":
			ChangeFaceForce (DRPLAYERFACE.DRPLAYERFACE_USINGNITRO);
			break;
		case "EnterMole":
			ChangeFaceForce (DRPLAYERFACE.DRPLAYERFACE_ENTERMOLE);
			break;
		case "ClosedEye":
			ChangeFaceForce (DRPLAYERFACE.DRPLAYERFACE_CLOSEDEYE);
			break;
		case "NotEnoughOxy":
			ChangeFaceForce (DRPLAYERFACE.DRPLAYERFACE_NOTENOUGHOXY);
			break;
		case "NewRecord":
			ChangeFaceForce (DRPLAYERFACE.DRPLAYERFACE_NEWRECORD);
			break;
		case "Damage":
			ChangeFaceForce (DRPLAYERFACE.DRPLAYERFACE_DAMAGE);
			break;
		}
	}
	
	public void ChangeFaceForce(DRPLAYERFACE faceType)
	{
		if (bFaceLock)
			return;

		if (faceObj == null)
			return;

		// The repeat check uses the requested type, before the nitro override below replaces it.
		if (currentType == faceType)
			return;

		if (DRGameMgr.instance.GetPlayer () != null)
			if (DRGameMgr.instance.IsNitroState ())
				faceType = DRPLAYERFACE.DRPLAYERFACE_USINGNITRO;

		// UNKNOWN has no case and leaves the face as it is. A missing texture returns before
		// currentType is updated, so the previous face stays and a later request for it is not
		// skipped.
		switch(faceType)
		{
		case DRPLAYERFACE.DRPLAYERFACE_NORMAL:
			// NORMAL hides the overlay instead of swapping its texture.
			faceObj.SetActive(false);
			currentType = DRPLAYERFACE.DRPLAYERFACE_NORMAL;
			break;
		case DRPLAYERFACE.DRPLAYERFACE_NOTNEWRECORD:
			if (notNewRecordTex == null)
				return;

			if(faceObj.activeSelf == false)
				faceObj.SetActive(true);
			currentType = DRPLAYERFACE.DRPLAYERFACE_NOTNEWRECORD;
			faceObj.renderer.material.SetTexture("_MainTex", notNewRecordTex);
			break;
		case DRPLAYERFACE.DRPLAYERFACE_USINGNITRO:

			if (usingNitroTex == null)
				return;

			if(faceObj.activeSelf == false)
				faceObj.SetActive(true);
			currentType = DRPLAYERFACE.DRPLAYERFACE_USINGNITRO;
			faceObj.renderer.material.SetTexture("_MainTex", usingNitroTex);
			break;
		case DRPLAYERFACE.DRPLAYERFACE_ENTERMOLE:

			if (enterMoleTex == null)
				return;

			if(faceObj.activeSelf == false)
				faceObj.SetActive(true);
			currentType = DRPLAYERFACE.DRPLAYERFACE_ENTERMOLE;
			faceObj.renderer.material.SetTexture("_MainTex", enterMoleTex);
			break;
		case DRPLAYERFACE.DRPLAYERFACE_CLOSEDEYE:

			if (closedEyeTex == null)
				return;

			if(faceObj.activeSelf == false)
				faceObj.SetActive(true);
			currentType = DRPLAYERFACE.DRPLAYERFACE_CLOSEDEYE;
			faceObj.renderer.material.SetTexture("_MainTex", closedEyeTex);
			break;
		case DRPLAYERFACE.DRPLAYERFACE_NOTENOUGHOXY:

			if (notEnoughOxyTex == null)
				return;

			if(faceObj.activeSelf == false)
				faceObj.SetActive(true);
			currentType = DRPLAYERFACE.DRPLAYERFACE_NOTENOUGHOXY;
			faceObj.renderer.material.SetTexture("_MainTex", notEnoughOxyTex);
			break;
		case DRPLAYERFACE.DRPLAYERFACE_NEWRECORD:

			if (newRecordTex == null)
				return;

			if(faceObj.activeSelf == false)
				faceObj.SetActive(true);
			currentType = DRPLAYERFACE.DRPLAYERFACE_NEWRECORD;
			faceObj.renderer.material.SetTexture("_MainTex", newRecordTex);
			break;
		case DRPLAYERFACE.DRPLAYERFACE_DAMAGE:
			if (damagedTex == null)
				return;

			if(faceObj.activeSelf == false)
				faceObj.SetActive(true);
			currentType = DRPLAYERFACE.DRPLAYERFACE_DAMAGE;
			faceObj.renderer.material.SetTexture("_MainTex", damagedTex);
			break;
		}
	}
}
