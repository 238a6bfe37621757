using UnityEngine;

/// <summary>
/// OnRenderImage is only called on camera objects, hence the required Camera.
/// </summary>
[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
public class DRVignetting : MonoBehaviour {
	public Texture vignettingTexture;
	public Shader vignettingShader; // Holds a reference to the vignetting shader

	private Material vignettingMaterial; // Implementation that creates a Material for the shader

	public float brightness = 0.5f;

	void OnDestroy()
	{
		vignettingTexture = null;
		vignettingShader = null;
		vignettingMaterial = null;
	}

	protected void Start()
    {
        // 이미지 효과 지원 확인 및 텍스쳐, 쉐이더 설정 확인
        if (!SystemInfo.supportsImageEffects) {
            // A disabled component gets no OnRenderImage calls, so the effect is skipped.
            enabled = false;
            return;
        }
		// A missing texture only logs, and the effect stays enabled.
		if (vignettingTexture == null) {
			Debug.Log ("vignetting texture are not set up!.");
		}
        // 쉐이더 설정 확인
        if (vignettingShader == null) {
            Debug.Log("Vignetting shaders are not set up! Disabling Vignetting effect.");
            enabled = false;
        }
        else {
            // 쉐이더가 해당 머신을 지원하는지 확인
            if (!vignettingShader.isSupported) {
                enabled = false;
            }
        }
    }
    
    protected Material material {
        get {
            if (vignettingMaterial == null) {
                vignettingMaterial = new Material(vignettingShader);
                // Created once and reused; HideAndDontSave keeps it out of the hierarchy and
                // unsaved.
                vignettingMaterial.hideFlags = HideFlags.HideAndDontSave;
            }
            return vignettingMaterial;
        }
    }
    
  private void OnRenderImage(RenderTexture source, RenderTexture destination)
  {
	  Material material = this.material;
	  material.SetTexture ("_VignettingTex", vignettingTexture);
	  material.SetFloat ("_Brightness", brightness);
	  Graphics.Blit (source, destination, material);
  }

}
