// Stand-in for NGUI 2.x UITexture: a widget showing a whole texture.
using UnityEngine;

public class UITexture : UIWidget
{
	Material mMat;
	Texture mTexture;

	public Material material
	{
		get { return mMat; }
		set { mMat = value; }
	}

	public Texture mainTexture
	{
		get { return (mMat != null) ? mMat.mainTexture : mTexture; }
		set
		{
			mTexture = value;
			if (mMat != null) mMat.mainTexture = value;
		}
	}

	// A widget's size is its scale: one unit per texture pixel.
	public void MakePixelPerfect ()
	{
		Texture tex = mainTexture;

		if (tex != null)
		{
			Vector3 scale = transform.localScale;
			scale.x = tex.width;
			scale.y = tex.height;
			scale.z = 1f;
			transform.localScale = scale;
		}
	}
}
