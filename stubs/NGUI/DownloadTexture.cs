// Stand-in for NGUI's DownloadTexture example: on start fetches the image at url and shows it on its UITexture.
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(UITexture))]
public class DownloadTexture : MonoBehaviour
{
	public string url;

	void Start ()
	{
		StartCoroutine(Download());
	}

	IEnumerator Download ()
	{
		WWW www = new WWW(url);
		yield return www;

		Texture2D tex = www.texture;
		if (tex != null) GetComponent<UITexture>().mainTexture = tex;
	}
}
