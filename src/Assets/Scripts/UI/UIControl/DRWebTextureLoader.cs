/*
 * Displays an image from a URL on the attached NGUI UITexture in two steps. OnEvent_ShowTexture
 * records the URL and stops any running load, and it shows the default texture at once when the
 * URL is null or empty. ShowTexture then starts the download once per recorded URL.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// NGUI 에 이미지 URL Texture 불러옴.
/// Texture = (Alpha-A8 DXT5)
/// Import Setting - Gamma To Linear = false
/// </summary>
[RequireComponent( typeof( UITexture ) )]
public class DRWebTextureLoader : MonoBehaviour {
	
	private Material mMat;
	private Texture2D mTex;
	private string strTextureUrl;
	private bool isChangePage;
	
	public Texture2D defaultTexture;


	public void OnEvent_ShowTexture(string url)
	{
		this.isChangePage = true;
		
		this.strTextureUrl = url;
		
		StopCoroutine("WebTextureLoad");
		
		if (url == null || url == string.Empty) {
			UITexture ut = this.GetComponent<UITexture>();
			if (ut.material == null) {
				this.mMat = new Material(Shader.Find("Unlit/Transparent Colored (AlphaClip)"));
			} else {
				this.mMat = new Material(ut.material);
			}
			ut.material = this.mMat;
			
			this.mMat.mainTexture = this.defaultTexture;
			ut.MakePixelPerfect();
		}
	}	


	public void ShowTexture()
	{
		if(this.isChangePage == true)
		{
			StartCoroutine("WebTextureLoad");	
			this.isChangePage = false;
		}
		
	}
	IEnumerator WebTextureLoad()
	{
		using(WWW www = new WWW(strTextureUrl)) {
			yield return www;			
			// A successful download replaces the previous texture, which is destroyed first
			// because textures created at runtime are not released by the garbage collector; on
			// error the UITexture keeps what it shows.
			if (www.error == null)
			{
				if (this.mTex != null) Destroy(this.mTex);
				this.mTex = www.texture;
			} else {
				mTex = null;
			}
			
			if(mTex != null)
			{
				UITexture ut = this.GetComponent<UITexture>();
				// A fresh material copied from the current one carries the new texture; when no
				// material is set, an unlit transparent shader is used instead.
				if (ut.material == null) {
					this.mMat = new Material(Shader.Find("Unlit/Transparent Colored (AlphaClip)"));
				} else {
					this.mMat = new Material(ut.material);
				}
				ut.material = this.mMat;
				
				this.mMat.mainTexture = this.mTex;
				ut.MakePixelPerfect();
			}
		}
	}	

	/// <summary>
	/// Frees the material and texture created at runtime by this component.
	/// </summary>
	private void OnDestroy () {
		if (this.mMat != null) Destroy(this.mMat);
		if (this.mTex != null) Destroy(this.mTex);
	}
}
